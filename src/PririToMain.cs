using PririTo;
using UnityEngine;

/// <summary>
/// The start object: creates the managers, initialises them one by one through Mgr, and starts the
/// game once every one is ready. It hosts the coroutines of code that is not a MonoBehaviour.
/// </summary>
public class PririToMain : MonoBehaviour
{
    public static PririToMain Instance;
    public static bool isOpenNetWork;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        isOpenNetWork = Application.internetReachability != NetworkReachability.NotReachable;
        JsonExtension.RegisterImporters();

        Mgr.assetMgr = new AssetManager();
        Mgr.protoMgr = new ProtoManager();
        Mgr.cacheMgr = new CacheManager();
        Mgr.webMgr = new WebManager();
        Mgr.remoteMgr = new RemoteConfigManager();
        Mgr.localizationMgr = new LocalizationManager();
        Mgr.saveMgr = new GameSaveManager();
        Mgr.uiMgr = new UIManager();
        Mgr.audioMgr = new AudioManager();
        Mgr.adMgr = new ADManager();
        Mgr.analyMgr = new AnalyticsManager();

        Mgr.inst.Add(Mgr.assetMgr);
        Mgr.inst.Add(Mgr.protoMgr);
        Mgr.inst.Add(Mgr.cacheMgr);
        Mgr.inst.Add(Mgr.webMgr);
        Mgr.inst.Add(Mgr.remoteMgr);
        Mgr.inst.Add(Mgr.localizationMgr);
        Mgr.inst.Add(Mgr.saveMgr);
        Mgr.inst.Add(Mgr.uiMgr);
        Mgr.inst.Add(Mgr.audioMgr);
        Mgr.inst.Add(Mgr.adMgr);
        Mgr.inst.Init(OnInited);
    }

    private void OnInited()
    {
        DataStatic.Init();
        SaveStatic.Init();
        // The supermarket sets itself up from the player's save.
        SupermarketManager.Inst.Init();
        WorkshopManager.Inst.Init();
        OrderManager.Ins.Init();
        Mgr.uiMgr.Add<MainPanel>();
        OfflineTimeCounter.Init();
        AppEntry.Evt.AddListener(Events.CreateRewards, OnCreateRewards);
        // A player who has not been through the intro tutorial starts with it.
        if (!DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial)
        {
            TutorialMgr.AddNewTutorial();
        }
    }

    /// <summary>
    /// A reward handed out lands: coins in the current chapter's money, gems in the player's gems,
    /// reported as earned.
    /// </summary>
    private void OnCreateRewards(object[] param)
    {
        Reward reward = (Reward)param[0];
        if (reward.type == eRewardType.gem)
        {
            DataStatic.player.playerInfo.SetGem(DataStatic.player.playerInfo.GetGem() + reward.num);
        }
        else
        {
            ChapterInfo chapter = DataStatic.player.CurrentChapter();
            chapter.SetMoney(chapter.GetMoney() + reward.num);
        }
        Mgr.analyMgr.Earn(reward.num, reward.type == eRewardType.gem ? "gem" : "gold", "Reward", reward.type.ToString());
    }

    private void Update()
    {
        Mgr.inst.InitUpdate();
        PririToMgrProxy.Update();
    }

    private void OnApplicationQuit()
    {
        AppEntry.Evt.FireEvent(Events.SaveOrder);
        DataStatic.player.Save();
        PlayerPrefs.Save();
    }

    private void OnDestroy()
    {
        AppEntry.Evt.RemoveListener(Events.CreateRewards, OnCreateRewards);
        DataStatic.Dispose();
        Mgr.inst.Dispose();
    }
}
