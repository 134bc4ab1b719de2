/*
 * Holds the game's shared state in static fields: player, play record, tutorial and shop models,
 * plus a flat list of machine models. Init pairs each model with a fresh info object, then loads
 * saved data or sets up a new player. The machine list is built last, from the player's chapters,
 * so the player must be loaded before it. Dispose removes the update listener that Init registers
 * and then calls ResetData.
 */
using System.Collections.Generic;

public class DataStatic
{
    static float lastSaveTime;
    static float saveGap = 20;
    public static PlayerModel player;
    static PlayerInfo playerInfo;

    public static TutorialModel tutorial;
    static TutorialInfo tutorialInfo;

    public static PlayerRecordModel playerRecord;
    static PlayerRecordInfo playerRecordInfo;

    public static ShopModel shop;
    static ShopInfo shopInfo;

    public static float lastGerFreeMoneyTime = 0;

    public static bool FirstLoadFinish;
    public static bool ShowGiftBag;
    public static bool ShowLogView;
    public static double InsterCD;
    public static string InsterLastOpenTime;
    public static double AdjustRevenuePer;
    public static double FireBaseRevenuePer;
    public static string AppKeyMD5;
    public static long AB_TEST_IAP;
    public static string Adid;
    public static int SuperMarketUnlockTime;
    public static int WorkShopUnlockTime;
    public static bool clickCouponBubble = false;

    /// <summary>
    /// The machines of the saved chapters, the day's task and day, and the pile machine's level.
    /// </summary>
    public static List<MachineModel> machines = new List<MachineModel>();
    public static eGameTaskType currentTaskType;
    public static int currentDay;
    public static int pileMachineLevel = 1;

    /// <summary>
    /// Linear search with List.Find: returns the first machine whose id matches, or the type's
    /// default when none does.
    /// </summary>
    public static MachineModel FindMachineById(int id)
    {
        return machines.Find(m => m.id == id);
    }

    public static void Init()
    {
        // Paired with RemoveUpdateListener in Dispose, which must be given the same OnUpdate
        // delegate.
        PririToMgrProxy.AddUpdateListener(OnUpdate);
        playerInfo = new PlayerInfo();
        player = new PlayerModel();
        // The info object is attached before Load or InitNewPlayer. The machine loop at the end
        // reads this same object through the static playerInfo field.
        player.playerInfo = playerInfo;
        // An existing PlayerInfo save is loaded; with no save, a new player is initialised
        // instead.
        if (player.CheckPrefs(eKeys.PlayerInfo.ToString(), false))
        {
            player.Load();
        }
        else
        {
            player.InitNewPlayer();
        }
        playerRecordInfo = new PlayerRecordInfo();
        playerRecord = new PlayerRecordModel();
        playerRecord.playerRecordInfo = playerRecordInfo;
        if (playerRecord.CheckPrefs(eKeys.PlayerRecordInfo.ToString()))
        {
            playerRecord.Load();
        }
        else
        {
            playerRecord.InitNewPlayerRecord();
        }
        tutorialInfo = new TutorialInfo();
        tutorial = new TutorialModel();
        tutorial.tutorialInfo = tutorialInfo;
        // Unlike player and record, the tutorial always loads first. IsNew then decides whether to
        // start it fresh.
        tutorial.Load();
        if (tutorial.IsNew())
        {
            tutorial.InitNewPlayer();
        }
        shopInfo = new ShopInfo();
        shop = new ShopModel();
        shop.shopInfo = shopInfo;
        // The shop has no new-player branch; it only loads.
        shop.Load();
        // Rebuilt from scratch on each Init. A null chapter list or machine list counts as empty.
        // Each MachineInfo gives one MachineModel, in chapter order.
        machines = new List<MachineModel>();
        foreach (var chapter in playerInfo.chapters ?? new List<ChapterInfo>())
        {
            foreach (var machine in chapter.machines ?? new List<MachineInfo>())
            {
                machines.Add(new MachineModel(machine));
            }
        }
    }

    public static void Dispose()
    {
        PririToMgrProxy.RemoveUpdateListener(OnUpdate);
        ResetData();
    }

    static void OnUpdate()
    {

    }
    static void AutoSave()
    {
    }
    static void SavePlayerRecord()
    {
        playerRecord.Save();
    }


    public static void RefreshInsterCD()
    {
        if (InsterCD == 0)
        {
            return;
        }



    }

    public static void ResetData()
    {



    }
}
