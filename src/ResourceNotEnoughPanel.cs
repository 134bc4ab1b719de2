using System.CodeDom;
using PririTo;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Dialog shown when cards or coins run short. It is built from the ManagerModel passed in as UI
/// data.
/// </summary>
public class ResourceNotEnoughPanel : UIObject
{

    public ResourceNotEnoughPanelCom m_panel;

    private ManagerModel manager;

    public ManagerModel Manager
    {
        get { return manager; }
        set { manager = value; }
    }

    private int GapCard;
    private int CoinGap;
    private int needGem;

    public override void Init()
    {
        m_panel = m_Pro as ResourceNotEnoughPanelCom;
        if (m_panel == null)
        {
            Debug.LogError("Init Data Error MainUiPanelCom EMPTY");
            return;
        }
        // Without a ManagerModel in m_UiData, no listeners are hooked and no screen is registered.
        if (m_UiData != null)
        {
            InitData(m_UiData as ManagerModel);
        }
    }

    private void InitData(ManagerModel value)
    {
        manager = value;
        AddEvents();
        RefreshUi();
        IosSco.ios_addscreen("CardNotEnough");
        IosSco.plat_addscreen("CardNotEnough");
    }

    private void AddEvents()
    {
        NotificationCenter.AddListener(NotificationName.ADD_TARGET_UI_REFRESH_CALLBACK, RefreshUi);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        var index = 0;
        // Maps card grade to the index passed to JumpBtn.Init. Grades 4 to 6 share index 19, and
        // any other grade leaves 0.
        switch (Manager.cardGrade)
        {
            case 0:
                index = 3;
                break;
            case 1:
                index = 5;
                break;
            case 2:
                index = 7;
                break;
            case 3:
                index = 9;
                break;
            case 4:
                index = 19;
                break;
            case 5:
                index = 19;
                break;
            case 6:
                index = 19;
                break;
        }
        
        m_panel.JumpBtn.Init(-1, index, "Shop", "Button_ClickShop_InBillboard", "Button_ClickShop_InBillboard");
        m_panel.JumpBtn.AddClicklistener(JumpBtnCb);
        m_panel.BuyBtn.AddClicklistener(OnClickBuyBtn);
    }

    private void RemoveEvents()
    {
        // Mirrors the listener added in AddEvents, so RefreshUi stops firing once the panel
        // closes.
        NotificationCenter.RemoveListener(NotificationName.ADD_TARGET_UI_REFRESH_CALLBACK, RefreshUi);
    }

    public override void Close()
    {
        RemoveEvents();
        // These names must match the ones registered in InitData.
        IosSco.ios_removescreen("CardNotEnough");
        IosSco.plat_removescreen("CardNotEnough");
        base.Close();
    }

    private void JumpToShop(int index)
    {
    }


    // 点击关闭
    private void OnClickCloseBtn()
    {
        // Closing credits needGem gems and starts the floating gem animation at the buy button
        // before the panel goes away.
        GameDataMgr.Instance.PlayerDataAttr.AddGem(needGem);
        NotificationCenter.DefaultCenter.PostNotification(NotificationName.SHOW_FLOATING_ANIMATION, "Gem", m_panel.BuyBtn.transform.position, needGem);
        Close();
    }

    private void JumpBtnCb()
    {
    }

    private void OnClickBuyBtn()
    {
    }

    private void RefreshUi(object[] args = null)
    {
    }
}
