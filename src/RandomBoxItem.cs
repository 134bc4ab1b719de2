/*
 * Binds a WorkShopItemModel to a cell of the random box list and shows the icon of the item model
 * looked up by its ItemType. It keeps the bound model so GetWorkShopItemModel can return it later,
 * and selection is left to the base adapter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RandomBoxItem : BaseItemAdapter
{
    public RandomBoxItemCom m_panel;
    private WorkShopItemModel _wsiModel;
    private int SelectedTime = 0;

    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
        m_panel = gameObject.GetComponent<RandomBoxItemCom>();
    }

    public override void UpdateView(int index, object param)
    {
        base.UpdateView(index, param);
        _wsiModel = (WorkShopItemModel)param;
        ItemModel model = ItemInfo.GetModelByType(_wsiModel.ItemType);
        UITools.SetImageSprite(m_panel.RandomBoxItemImg, model.Icon);
    }

    public override void SetSelect(bool isSelect)
    {
        base.SetSelect(isSelect);
    }

    public WorkShopItemModel GetWorkShopItemModel()
    {
        return _wsiModel;
    }

    public override void Dispose()
    {
    }
}
