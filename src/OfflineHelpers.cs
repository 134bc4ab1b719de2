using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's count of an item by its id. The only one counted here is the offline manager
/// (ePropId.OfflineMan): one when the shop save has it, else none. Setting it keeps it in the save
/// and tells the screens that follow it.
/// </summary>
public static class PlayerDataHelper
{
    public static int GetItemNum(int id)
    {
        return id == (int)ePropId.OfflineMan && DataStatic.shop.shopInfo.hasOfflineManager ? 1 : 0;
    }

    public static void SetItemNum(int id, int num)
    {
        if (id != (int)ePropId.OfflineMan)
        {
            return;
        }
        DataStatic.shop.shopInfo.hasOfflineManager = num > 0;
        DataStatic.shop.Save();
        AppEntry.Evt.FireEvent(Events.OnHasOfflineManagerChange);
    }
}

/// <summary>
/// An offer's buy button: its title shows the item and its amount, its cost text the price, and a
/// tap calls the callback set.
/// </summary>
public class ScaleBtn : MonoBehaviour
{
    public Button BuyBtn;
    public Text BtnTitleTxt;
    public Text CostTxt;

    public void SetInfo(string name, string amount, float price)
    {
        BtnTitleTxt.text = Mgr.localizationMgr.GetStr(name) + " x" + amount;
        CostTxt.text = price.ToString();
    }

    public void SetBtnCB(Action cb)
    {
        BuyBtn.onClick.AddListener(() => cb());
    }

    public void DestroyEvent()
    {
        BuyBtn.onClick.RemoveAllListeners();
    }
}
