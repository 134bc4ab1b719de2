/*
 * A BaseItemAdapter for one shop box entry. It keeps the entry's ShopItemInfo, its list index and
 * countdown values, and it has methods named for the tips, get and reward buttons of its
 * BoxItemCom panel.
 */
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoxItem : BaseItemAdapter
{
    public BoxItemCom m_panel;
    
    private ShopItemInfo _itemInfo;
    private int idx ;
    
    // 倒计时
    private double _cd;
    /// <summary>
    /// The countdown is held in two types: _cd is a double and _time is a float.
    /// </summary>
    private float _time;


    public override void Init(GameObject gameObject)
    {

    }

    public override void UpdateView(int index, object param)
    {

    }

    #region 监听事件

    private void InitEvent()
    {

    }
    ///点击查看提示面板
    private void TipsBtnCB()
    {

    }
    private void GetBtnCB()
    {

    }

    /// <summary>
    /// 点击免费按钮，看完激励视屏后领取免费宝箱
    /// </summary>
    void GetReward()
    {

    }

    private void Update()
    {

    }

    #endregion


    public override void SetSelect(bool isSelect)
    {
 
    }

    public override void Dispose()
    {

    }
}
