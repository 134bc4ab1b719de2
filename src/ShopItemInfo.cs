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

    public float cost => default(float);

    public ShopItemCostType costType => default(ShopItemCostType);

    public ShopItemType ShopItemType => default(ShopItemType);
    public string IconUrl => default(string);
    public string Name => default(string);
    public string ProductId => default(string);
    public string ProductID_b => default(string);

    public List<PropInfo> Props => default(List<PropInfo>);

    public string CostStr => default(string);

    public float Discount => default(float);

    public int BuyTime => default(int);

    public int RefreshTime => default(int);

    public bool ShowShine => default(bool);

    public int ShopId => default(int);

    public void UpdataCost(float cost, string costStr)
    {
    }

    public void SetShowShine(bool showShine)
    {
    }
}
