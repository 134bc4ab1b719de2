using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain class rather than a MonoBehaviour, so instances are made with new and are not tied to a
/// scene object.
/// </summary>
public class ShopItemInfo
{
    private ShopItemData _data;
    private float _cost;
    /// <summary>
    /// Starts as an empty list, so a newly built item holds a non-null props list.
    /// </summary>
    private List<PropInfo> _props = new List<PropInfo>();
    private ShopItemType _shopItemType;
    private string _costStr;
    private ShopItemCostType _costType;
    private bool _showShine;

    /// <summary>
    /// An item of the shop: one ShopItemData row. Its price is the row's, in dollars when the store
    /// sells it, until the store tells another (UpdataCost).
    /// </summary>
    public ShopItemInfo(ShopItemData data)
    {
        _data = data;
        _cost = data.Cost;
        _costType = (ShopItemCostType)data.CostType;
        _shopItemType = (ShopItemType)data.Type;
        _costStr = _costType == ShopItemCostType.Iap ? "USD" : _costType.ToString();
        _props = ParseProps(data.Props);
    }

    public float cost => _cost;

    public ShopItemCostType costType => _costType;

    public ShopItemType ShopItemType => _shopItemType;
    public string IconUrl => _data.Icon;
    public string Name => _data.Name;
    public string ProductId => _data.ProductId;
    public string ProductID_b => _data.ProductId;

    public List<PropInfo> Props => _props;

    /// <summary>
    /// The unit the price is written in, after its value.
    /// </summary>
    public string CostStr => _costStr;

    public float Discount => _data.Discount;

    public int GiftbagClass => _data.GiftbagClass;

    public string EndTime => _data.EndTime;

    public int BuyTime => default(int);

    public int RefreshTime => _data.RefreshTime;

    public bool ShowShine => _showShine;

    public int ShopId => _data.Id;

    /// <summary>
    /// What the item holds, as written: prop names, each with "x" and its number when more than
    /// one ("Gemx3,Money").
    /// </summary>
    public string Content => _data.Props;

    /// <summary>
    /// The count of the item's first prop and that prop's item id, as text.
    /// </summary>
    public string amount => _props[0].PropNum.ToString();

    public string cfg => _props[0].PropId.ToString();

    /// <summary>
    /// The shop page the item shows on: the VIP offer, the coins, coupons and gems on theirs, the
    /// rest (gift bags, chests, the offline manager ...) on the special page.
    /// </summary>
    public int Page
    {
        get
        {
            switch (_shopItemType)
            {
                case ShopItemType.VipNoAD: return (int)ShopPageType.VIP;
                case ShopItemType.Money: return (int)ShopPageType.COIN;
                case ShopItemType.Coupon: return (int)ShopPageType.COUPON;
                case ShopItemType.Gem: return (int)ShopPageType.GEM;
                default: return (int)ShopPageType.MEMBER;
            }
        }
    }

    private static List<PropInfo> ParseProps(string content)
    {
        var props = new List<PropInfo>();
        foreach (var item in (content ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = item.Split('x');
            PropInfo prop = GamePropsManager.GetCurrentPropInfo(parts[0]);
            if (prop != null)
            {
                // A count of its own: the player's prop stays as it is.
                prop = PropInfo.GetNew((ePropId)prop.PropId, parts.Length > 1 ? int.Parse(parts[1]) : 1);
                props.Add(prop);
            }
        }
        return props;
    }

    public void UpdataCost(float cost, string costStr)
    {
        _cost = cost;
        _costStr = costStr;
    }

    public void SetShowShine(bool showShine)
    {
        _showShine = showShine;
    }
}
