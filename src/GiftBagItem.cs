/*
 * Drives one shop gift-bag entry in a list. UpdateView fills the texts, icon and reward list from
 * a ShopItemInfo. Buy hands TipsBtnCB to the purchase call, and TipsBtnCB expands the bag's
 * Content string into props for GetPropsPanel. When the entry is selected in the first slot and
 * the bag has a refresh time, the per-frame Update counts down and hides TipsBtn when time runs
 * out. DestroyEvent, reached from Dispose or the GiftBagPanelDestroy event, stops the countdown
 * and unhooks the item.
 */
using System;
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GiftBagItem : BaseItemAdapter
{
    public GiftBagItemCom m_panel;
    private ShopItemInfo itemInfo;
    private double refreshTime;
    /// <summary>
    /// Seconds counted in unscaled time since the countdown started; Update compares it with
    /// refreshTime.
    /// </summary>
    private float _time;
    private bool timeUpdate;

    public override void Init(GameObject gameObject)
    {
        // Init must run before UpdateView, which writes through m_panel.
        m_panel = gameObject.GetComponent<GiftBagItemCom>();
        InitEvent();
    }

    private void InitEvent()
    {
        m_panel.TipsBtn.onClick.AddListener(TipsBtnCB);
        m_panel.GetBtn.onClick.AddListener(Buy);
        // Clears this item's registration for this event before adding its handler again.
        AppEntry.Evt.RemoveListener(Events.GiftBagPanelDestroy, DestroyEvent);
        AppEntry.Evt.AddListener(Events.GiftBagPanelDestroy, DestroyEvent);
        // Update then runs every frame through SupportBehavior until DestroyEvent removes it.
        SupportBehavior.AddUpdateAction(Update);
    }

    /// <summary>
    /// Content is comma-separated. "Gemx3,Money" adds gem three times, then money. Unknown keys are
    /// skipped, and int.Parse throws on a non-numeric count.
    /// </summary>
    private void TipsBtnCB()
    {
        var list = itemInfo.Content.Split(',');
        List<PropInfo> infos = new List<PropInfo>();
        foreach (var item in list)
        {
            var parts = item.Split('x');
            if (parts.Length > 1)
            {
                PropInfo propInfo = GamePropsManager.GetCurrentPropInfo(parts[0]);
                if (propInfo != null)
                {
                    // int.Parse runs on every pass, and a count of zero or less adds nothing.
                    for (int i = 0; i < int.Parse(parts[1]); i++)
                    {
                        infos.Add(propInfo);
                    }
                }
            }
            else
            {
                PropInfo propInfo = GamePropsManager.GetCurrentPropInfo(item);
                if (propInfo != null)
                {
                    infos.Add(propInfo);
                }
            }
        }

        // infos is never null here; a Content with no known keys opens nothing. ControlFrame is
        // fired before the panel opens.
        if (infos != null && infos.Count > 0)
        {
            AppEntry.Evt.FireEvent(Events.ControlFrame, true);
            GetPropsPanel.OpenUI(infos, false, "");
        }
    }

    public override void UpdateView(int index, object param)
    {
        base.UpdateView(index, param);
        itemInfo = param as ShopItemInfo;
        m_panel.ItemNumTxt.text = itemInfo.cost + itemInfo.CostStr;
        m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr(itemInfo.Name);
        if (itemInfo.Discount > 0)
        {
            m_panel.HotImg.gameObject.SetActive(true);
        }
        else
        {
            m_panel.HotImg.gameObject.SetActive(false);
        }
        m_panel.HotTitleTxt.text = "50% 閫€璐?";
        // Releases whatever was instantiated under the icon before this bag's sprite loads.
        AddressableUtil.ReleaseInstantiateObj(m_panel.IconImg.gameObject);
        var icon = Resources.Load<Sprite>(Const.AssetDir.PROP_DIR + itemInfo.IconUrl);
        AddressableManager.LoadAsset(icon, (spr) =>
        {
            m_panel.IconImg.sprite = spr;
        });
        m_panel.PropItem2Lygp.gameObject.SetActive(false);
        m_panel.RewardContent.SetData(itemInfo.Props);
        if (itemInfo.ProductId.EndsWith("IAPNoAds") || itemInfo.ProductId.Contains("Store"))
        {
            m_panel.BtntextTxt.gameObject.SetActive(false);
        }
        else
        {
            m_panel.BtntextTxt.gameObject.SetActive(false);
        }
        // The countdown restarts from zero and stays off until selected.
        refreshTime = itemInfo.RefreshTime;
        _time = 0;
        timeUpdate = false;
    }

    private void Buy()
    {
        // Once paid, the bag's contents show.
        IAPData.BuyIAP(itemInfo.ProductId, TipsBtnCB);

    }

    private void Update()
    {
        // _time starts at 0 and only grows, so timeUpdate is what stops the loop. Minutes left are
        // rounded up: with refreshTime 120, after 61 s ceil(59/60) gives 1; at 120 s it gives 0,
        // so TipsBtn hides and counting stops.
        if (timeUpdate && _time >= 0)
        {
            _time += Time.unscaledDeltaTime;
            long ts = (long)Mathf.CeilToInt((float)(refreshTime - _time) / 60);
            if (ts <= 0 && refreshTime > 0)
            {
                timeUpdate = false;
                m_panel.TipsBtn.gameObject.SetActive(false);
                return;
            }
                
            m_panel.TipsBtn.gameObject.SetActive(true);

        }
    }

    public override void SetSelect(bool isSelect)
    {

        // In banner mode a selection change does nothing, not even the base selection state.
        if (!GiftbagManager.Instance.IsBanner)
        { 
        base.SetSelect(isSelect);
        // Only the first slot counts down, and only when the bag has a refresh time.
        if (SelectIndex == 0)
        {
            if (refreshTime > 0)
            {
                timeUpdate = true;
                m_panel.TipsBtn.gameObject.SetActive(true);
            }
            else
            {
                m_panel.TipsBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            timeUpdate = false;
            m_panel.TipsBtn.gameObject.SetActive(false);
        }
        }
    }

    private void DestroyEvent()
    {
        // Runs from Dispose or from the GiftBagPanelDestroy event; either way the countdown stops
        // and the frame hook and event handler are removed.
        timeUpdate = false;
        AppEntry.Evt.RemoveListener(Events.GiftBagPanelDestroy, DestroyEvent);
        SupportBehavior.RemoveUpdateAction(Update);
    }

    public override void Dispose()
    {
        DestroyEvent();
        // Disposes the reward list that UpdateView filled.
        m_panel.RewardContent.Dispose();
    }
}
