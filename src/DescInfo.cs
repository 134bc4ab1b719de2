/// <summary>
/// Pairs an icon URL string with a description string.
/// </summary>
public class DescInfo
{
    public string IconUrl;

    public string Desc;
}
