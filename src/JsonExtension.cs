/*
 * Lets LitJson import JSON int and uint numbers into long members.
 */
using LitJson;
 
public static class JsonExtension
{
    public static void RegisterImporters()
    {
        JsonMapper.RegisterImporter<int, long>((value) => value);
        JsonMapper.RegisterImporter<uint, long>((value) => value);
    }
}
