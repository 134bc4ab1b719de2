/// <summary>
/// Holds shared integer tables as public static readonly arrays.
/// </summary>
public static class ConstInt
{
    static ConstInt()
    {
    }

    public static readonly int[] EvoLveLv;

    public static readonly int[] Classifications;
}
