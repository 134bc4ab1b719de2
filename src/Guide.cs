/// <summary>
/// Gives each guide step a named int id, held in public static readonly fields from Begin to
/// Finish, so code can refer to steps by name instead of by number.
/// </summary>
public static class Guide
{
    /// <summary>
    /// An explicit static constructor, even an empty one, makes the runtime initialize the type
    /// exactly when one of its members is first used, not at an earlier point of its choosing.
    /// </summary>
    static Guide()
    {
    }

    /// <summary>
    /// A static readonly field can be assigned only in an initializer or in the static constructor,
    /// so once type initialization ends, each step id stays fixed for the rest of the run.
    /// </summary>
    public static readonly int Begin;

    public static readonly int BuyField;

    public static readonly int OpenTransportTruckUI;

    public static readonly int BuyTransportTruck;

    public static readonly int OpenMachineBtn;

    public static readonly int ChangeVechicle;

    public static readonly int BuyForklift;

    public static readonly int ForkliftMove;

    public static readonly int OpenMachinePanel;

    public static readonly int UpgradeMachine;

    public static readonly int BuildMachine;

    public static readonly int ShowCenterMachine;

    public static readonly int UpgradeCenterMachineCaseNumLv;

    public static readonly int Vip;

    public static readonly int OpenVipPanel;

    public static readonly int GetVipReward;

    public static readonly int OpenOrderPanel;

    public static readonly int CompleterOrder;

    public static readonly int OpenManagerPanel;

    public static readonly int OpenUnlockManager;

    public static readonly int UnlockManager;

    public static readonly int OpenMapPanel;

    public static readonly int UnlockMap;

    public static readonly int OrderGuideStar;

    public static readonly int FollowForklift;

    public static readonly int ShowShopDesc;

    public static readonly int GetShopChest;

    public static readonly int NewChapter;

    public static readonly int ShowManagerBtn;

    public static readonly int ShowTopItem;

    public static readonly int NewChapterEnd;

    public static readonly int ShowTopItemFinish;

    public static readonly int UnlockSupermarket;

    public static readonly int BuildSupermarket;

    public static readonly int OpenSupermarket;

    public static readonly int SupermarketCapacity;

    public static readonly int SupermarketBonus;

    public static readonly int SupermarketStock;

    public static readonly int AcceptBonus;

    public static readonly int CompleterBonus;

    public static readonly int StartBuildingWS;

    public static readonly int BuildingWS;

    public static readonly int BuildFinish;

    public static readonly int ShowItems;

    public static readonly int ShowItemsEnd;

    public static readonly int ShowDiscountItem;

    public static readonly int OpenSpecialBox;

    public static readonly int CheckRecommende;

    public static readonly int ShowWSItemDetails;

    public static readonly int WorkShopOpen;

    public static readonly int Forklift1Guide;

    public static readonly int GuideOrderComp;

    public static readonly int GetGuideCard;

    public static readonly int canUnlockMap;

    public static readonly int MachineBtnOpen;

    public static readonly int ManagerBtnOpen;

    public static readonly int OrderBtnOpen;

    /// <summary>
    /// Unlike enum members, these fields take no value from their place in the list, so the order
    /// from Begin to Finish sets neither their numbers nor any sequence among them.
    /// </summary>
    public static readonly int Finish;
}
