/// <summary>
/// Holds red-point event keys as public static readonly strings, so code can name an event through
/// a field instead of repeating its text.
/// </summary>
public static class RedPointEvent
{
    static RedPointEvent()
    {
    }

    public static readonly string Shop;

    public static readonly string Shop_FreeBox;

    public static readonly string Shop_FreeGem;

    public static readonly string Shop_FreeGem1;

    public static readonly string Order;

    public static readonly string Manager_Left;

    public static readonly string Manager_Right;

    public static readonly string Map_Chapter;

    public static readonly string Supermarket_Bonus;
}
