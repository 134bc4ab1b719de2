/*
 * A popup opened with shop info. OpenByShopInfo adds the panel and stores the info, and Init, run
 * once the view loads, wires the buttons and passes that info to InitView. The mask, close, cancel
 * and buy buttons all end in CloseUI, which calls RemoveEvent before RealClose.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PririTo;

public class RecommendedPanel : UIObject
{
    public RecommendedPanelCom m_panel;
    private ShopItemInfo _shopItemInfo;
    private float _time;
    private double _endTime;

    public RecommendedPanel() : base()
    {

    }

    public override void Init()
    {
        // _rectTransform is assigned before base.Init, so it is already set while the base
        // initialisation runs.
        _rectTransform = _myGameObject.GetComponent<RectTransform>();
        base.Init();
        m_panel = _myGameObject.GetComponent<RecommendedPanelCom>();

        m_panel.MaskBtn.onClick.AddListener(() => { CloseUI(); });
        m_panel.CloseBtn.onClick.AddListener(() => { CloseUI(); });
        m_panel.CancelBtn.onClick.AddListener(() => { CloseUI(); });
        m_panel.CheckBtn.onClick.AddListener(() => { Check(); });
        m_panel.BuyBtn.onClick.AddListener(() => { Buy(); });
        InitView(_shopItemInfo);
    }

    /// <summary>
    /// Every call opens a new popup instance; its view loads on a later frame and Init shows the
    /// info then.
    /// </summary>
    public static void OpenByShopInfo(ShopItemInfo info)
    {
        RecommendedPanel inst = Mgr.uiMgr.Add<RecommendedPanel>();
        inst._shopItemInfo = info;
    }

    public void InitView(ShopItemInfo shopItemInfo)
    {
    }

    private void InitEvent()
    {
    }
    private void UpdateTime()
    {
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void Cancel()
    {
        CloseUI();
    }

    private void Buy()
    {
        CloseUI();
    }

    private void Check()
    {
    }

    private void Update()
    {
    }

    private void CloseUI()
    {
        // RemoveEvent runs before RealClose on every close path, since each button goes through
        // this method.
        RemoveEvent();
        RealClose();
    }

    private void RemoveEvent()
    {
    }

    public override void Close()
    {
        base.Close();
    }
}
