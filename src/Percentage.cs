/// <summary>
/// Pairs a text label with a float percent value as plain data.
/// </summary>
public class Percentage
{
    public string txt;
    public float percent;
}
