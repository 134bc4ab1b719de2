/// <summary>
/// A raw file load's result: its bytes and where they came from.
/// </summary>
public class EURLResponse
{
    public byte[] bytes;
    public string url;
}
