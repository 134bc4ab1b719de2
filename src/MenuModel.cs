/// <summary>
/// 菜单页签标签
/// </summary>
public class MenuModel
{
    /// <summary>
    /// Only the tab type is stored here, with no other tab state.
    /// </summary>
    public eSupermarketMenueType supermarketMenueType;
}
