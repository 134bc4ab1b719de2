/// <summary>
/// Whether the game is in the background, as S1 last heard from the system.
/// </summary>
public static class ActionUtils
{
    public static bool IsHide;
}
