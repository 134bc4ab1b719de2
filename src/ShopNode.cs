/*
 * Adapts one row of a shop list and toggles a tips pop-up under its Tips button. Init looks up the
 * ShopNodeCom view and wires the Tips click. UpdateView reloads the coupon-page products, and
 * TipsCb searches them when it opens the tips. SetSelect recolours the title, swaps its background
 * sprite and, on selection, also runs the tips toggle.
 */
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using UnityEngine.UI;


public class ShopNode : BaseItemAdapter
{
    public ShopNodeCom m_panel;
    private List<ShopItemInfo> shopItemInfos;

    public override void Init(GameObject gameObject)
    {
        m_panel = gameObject.GetComponent<ShopNodeCom>();
        if (m_panel == null)
        {
            Debug.LogError("ShopNode EnterEntryCom is Empty");
        }

        InitEvent();
    }


    private void InitEvent()
    {
        m_panel.Tips.onClick.AddListener(TipsCb);
    }

    private void TipsCb()
    {
        if (m_panel.Tips.gameObject.transform.Find("tips").gameObject.activeSelf)
        {
            m_panel.Tips.gameObject.transform.Find("tips").gameObject.SetActive(false);
        }
        else
        {
            m_panel.Tips.gameObject.transform.Find("tips").gameObject.SetActive(true);
            // Takes the first product whose id lies in the inclusive BUY_COUPON4 to BUY_COUPON6
            // range. The label shows its cost followed by its CostStr.
            var info = shopItemInfos.Find(e =>
                e.ShopId >= (int)ProductIdType.BUY_COUPON4 &&
                e.ShopId <= (int)ProductIdType.BUY_COUPON6);
            m_panel.Tips.gameObject.transform.Find("tips/Text").GetComponent<Text>().text =
                info.cost + info.CostStr;
        }
    }

    public override void UpdateView(int index, object param)
    {
        this.shopItemInfos = ShopDataConvert.ToProduct((int)ShopPageType.COUPON, 0);
    }

    public override void SetSelect(bool isSelect)
    {
        if (isSelect)
        {
            m_panel.TitleTxt.color = new Color32(255, 237, 1, 255);
            m_panel.TitleBgImg.sprite = Resources.Load<Sprite>("Textures/UI/Shop/Coin_Right_Title_0");
            // This toggles rather than opens, so selecting a row whose tips are already shown
            // hides them.
            TipsCb();
        }
        else
        {
            m_panel.TitleTxt.color = new Color32(190, 178, 254, 255);
            m_panel.TitleBgImg.sprite = Resources.Load<Sprite>("Textures/UI/Shop/Coin_Right_Title_1");
        }
    }

    public override void Dispose()
    {
        this.m_panel = null;
    }
}
