/*
 * A pop-up that works out what a ManagerModel still lacks for its next upgrade and prices the
 * missing money in gems. Manager must be set before Init. Init takes the view from its own
 * transform, then InitData stores the manager, hooks the listeners, computes the gaps and
 * registers the "CardNotEnough" analytics screen. Each refresh event runs the calculation again.
 * The close button adds the computed gems to the player, saves and plays a floating gem animation.
 * Close unhooks the refresh listener and removes the analytics screen.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;


public class ResourceNotEnoughPanel : UIObject
{

    public ResourceNotEnoughPanelCom m_panel;

    private ManagerModel manager;

    public ManagerModel Manager
    {
        get { return manager; }
        set { manager = value; }
    }

    /// <summary>
    /// Set by RefreshUi. needGem is also the amount the close button adds to the player's gems.
    /// </summary>
    private int GapCard;
    private int CoinGap;
    private int needGem;

    public ResourceNotEnoughPanel()
    {
        // Set in the constructor, so the panel sits on the pop-up layer before Init runs.
        uiLayer = eUILayer.Pop;
    }

    public override void Init()
    {
        m_panel = transform.GetComponent<ResourceNotEnoughPanelCom>();
        if (m_panel == null)
        {
            Debug.LogError("Init Data Error MainUiPanelCom EMPTY");
            return;
        }
        // Without a ManagerModel given in Manager, no listeners are hooked and no screen is
        // registered.
        if (Manager != null)
        {
            InitData(Manager);
        }
    }

    private void InitData(ManagerModel value)
    {
        manager = value;
        AddEvents();
        RefreshUi();
        Mgr.analyMgr.AddScreen("CardNotEnough");
    }

    private void AddEvents()
    {
        AppEntry.Evt.AddListener(Events.AddTargetUiRefreshCallback, RefreshUi);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        var index = 0;
        // Star levels 0 to 3 map to indexes 3, 5, 7 and 9, and levels 4 to 6 all map to 19. Any
        // other value leaves the index at 0. For example, a manager at star 2 passes 7 to
        // JumpBtn.Init.
        switch (Manager.GetStar())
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
        AppEntry.Evt.RemoveListener(Events.AddTargetUiRefreshCallback, RefreshUi);
    }

    public override void Close()
    {
        RemoveEvents();
        Mgr.analyMgr.RemoveScreen("CardNotEnough");
        base.Close();
    }

    private void JumpToShop(int index)
    {
    }


    // 点击关闭
    private void OnClickCloseBtn()
    {
        // Adds the gem figure from the last RefreshUi to the stored total and saves before the
        // animation and close.
        DataStatic.player.playerInfo.SetGem(DataStatic.player.playerInfo.GetGem() + needGem);
        DataStatic.player.Save();
        AppEntry.Evt.FireEvent(Events.ShowFloatingAnimation, "Gem", m_panel.BuyBtn.transform.position, needGem);
        RealClose();
    }

    private void JumpBtnCb()
    {
    }

    private void OnClickBuyBtn()
    {
    }

    private void RefreshUi(object[] args = null)
    {
        // What the next level lacks: its cards, and the money its cost goes beyond the chapter's.
        // The gems are what that money costs at the shop: its coin pack against its gem pack.
        CostRes cost = manager.GetCurrentUpgradeCost();
        GapCard = Mathf.Max(0, manager.GetCurrentUpgradeCard() - manager.GetUnusedCardNum());
        // BigInteger.Max clamps a surplus to zero before the int cast. With a cost of 500 and 800
        // money the gap is 0; with a cost of 1200 and 800 money it is 400.
        CoinGap = (int)System.Numerics.BigInteger.Max(0, cost.num - DataStatic.player.CurrentChapter().GetMoney());
        ShopItemInfo coins = ShopDataMgr.Instance.shopItems.Find(i => i.ShopItemType == ShopItemType.Money);
        ShopItemInfo gems = ShopDataMgr.Instance.shopItems.Find(i => i.ShopItemType == ShopItemType.Gem);
        // Coin gap times gems per gem-pack price, times the coin pack's price, over coins per coin
        // pack times the gem pack's price. For example, a gap of 1000, a gem pack of 100 costing
        // 10, and a coin pack of 5000 costing 5 give 1000*100*5 / (5000*10) = 10.
        needGem = Mathf.CeilToInt(CoinGap * gems.Props[0].PropNum * coins.cost / (coins.Props[0].PropNum * gems.cost));
    }
}
