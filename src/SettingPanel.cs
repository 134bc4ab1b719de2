using PririTo;
using DG.Tweening;
using ExcelConfig;
using Firebase.RemoteConfig;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;


public class SettingPanel : UIObject
{
    public SettingPanelCom m_panel;

    public static bool vibrate = true;

    public static bool sound = true;

    public static bool bgm = true;

    public static bool shadow = true;

    public static bool spdx10;

    public static bool showUI = true;

    private int onClickTime;
    private float resetTime = 0.5f;
    private float lastClickTime = 0;
    public int tryCheat;

    public override void Init()
    {
        base.Init();

        InitData();

        AddListener();

        InitCheat();

        activeState = true;
    }

    private void OnClickOnDebug()
    {

    }

    private void InitData()
    {
        
    }

    private void InitCheat()
    {
        //检查是否初始化，即是否是首次启动游戏
        bool isInit = Storage.GetBool("checkfirst");
        if (!isInit)
        {
            GameManager.Ins.RaidData.vibrate = true;
            GameManager.Ins.RaidData.sound = true;
            GameManager.Ins.RaidData.bgm = true;
            GameManager.Ins.RaidData.shadow = true;
            GameManager.Ins.RaidData.spdx10 = false;
            GameManager.Ins.RaidData.showUI = true;
            Storage.SetBool("checkfirst", true);

            // save data
            GameManager.Ins.SaveData();
            return;
        }

        //检查是否作弊
        bool cheated = CryptoPlayerPrefs.GetInt("coincoin") == Storage.GetInt("coin");
        //如果发现作弊
        if (!cheated)
        {
            GameManager.Ins.RaidData.coin = 0;
            ItemBehaviour.Ins.SetGold(GameManager.Ins.RaidData.coin);
            //提示作弊
            tryCheat += 1;
            TipPanel.Show("3.Do not try to cheat!");
            return;
        }

        //提示作弊
        if (tryCheat == 1)
        {
            TipPanel.Show("2.Do not try to cheat!");
            tryCheat += 1;
            return;
        }
    }

    private void SetVibration()
    {
        GameManager.Ins.RaidData.vibrate = !GameManager.Ins.RaidData.vibrate;

        ChangeSelectedState(m_panel.VibrationOnBtn.gameObject, GameManager.Ins.RaidData.vibrate);
        ChangeSelectedState(m_panel.VibrationOffBtn.gameObject, !GameManager.Ins.RaidData.vibrate);
    }

    private void SetSound()
    {
        GameManager.Ins.RaidData.sound = !GameManager.Ins.RaidData.sound;

        ChangeSelectedState(m_panel.SoundOnBtn.gameObject, GameManager.Ins.RaidData.sound);
        ChangeSelectedState(m_panel.SoundOffBtn.gameObject, !GameManager.Ins.RaidData.sound);
    }

    private void SetBgm()
    {
        GameManager.Ins.RaidData.bgm = !GameManager.Ins.RaidData.bgm;

        ChangeSelectedState(m_panel.MusicOnBtn.gameObject, GameManager.Ins.RaidData.bgm);
        ChangeSelectedState(m_panel.MusicOffBtn.gameObject, !GameManager.Ins.RaidData.bgm);
    }

    private void SetLanguage()
    {
    }

    private void AddListener()
    {
        m_panel.MusicOnBtn.onClick.AddListener(SetBgm);
        m_panel.MusicOffBtn.onClick.AddListener(SetBgm);

        m_panel.SoundOnBtn.onClick.AddListener(SetSound);
        m_panel.SoundOffBtn.onClick.AddListener(SetSound);

        m_panel.VibrationOnBtn.onClick.AddListener(SetVibration);
        m_panel.VibrationOffBtn.onClick.AddListener(SetVibration);

        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);

        m_panel.MailBtn.onClick.AddListener(MailBtnCB);

        m_panel.LanguageBtn.onClick.AddListener(OnClickButton);

        m_panel.DebugPanelBtn.onClick.AddListener(OnClickOnDebug);


        m_panel.TitleTxtBtn.onClick.AddListener(OnClickOnDebug);
        
        m_panel.SoundTitleTxt.text = TranslateManager.GetString(LanguageType.SettingRootSoundTxt, "Sound");
        m_panel.MusicTitleTxt.text = TranslateManager.GetString(LanguageType.SettingRootMusicTxt, "Music");
        m_panel.VibrationTitleTxt.text = TranslateManager.GetString(LanguageType.SettingRootVibrationTxt, "Vibration");
        
        m_panel.RestoreBtn.onClick.AddListener(OnClickRestore);

        #if UNITY_IOS
        m_panel.MailBtn.onClick.AddListener(MailBtnCB);
        
        
        m_panel.PrivacyBtn.onClick.AddListener(OnClickPrivacyBtn);
        
        m_panel.slider.onValueChanged.AddListener(OnSliderValueChange);
        
        m_panel.ClickAreaImg.AddComponent<CustomBtn>().AddListener(OnClickButton);

        m_panel.MailBtn.gameObject.SetActive(true);
        m_panel.LanguageBtn.gameObject.SetActive(false);
        #endif

        #if UNITY_ANDROID
        m_panel.TitleTxtBtn.onClick.AddListener(OnClickOnDebug);

        int languageID = LanguageManager.GetLanguageID();
        
        m_panel.LanguageBtnTitle.text = TranslateManager.GetString($"LangName{languageID + 1}");

        
        m_panel.LanguageBtnTitle.font = GameManager.Ins.LanguageManager.GetFont(languageID);

        m_panel.ClickAreaImg.AddComponent<CustomBtn>().AddListener(OnClickButton);

        m_panel.MailBtn.gameObject.SetActive(true);
        m_panel.LanguageBtn.gameObject.SetActive(false);
        #endif
    }

    private void ChangeLanguage(object[] param)
    {
        if (m_panel.LanguageBtnTitle != null)
        {
            m_panel.LanguageBtnTitle.text = TranslateManager.GetString($"LangName{((int) param[0])}");
            SetStringFormatData();

            m_panel.LanguageBtnTitle.font = GameManager.Ins.LanguageManager.GetFont((int) param[0]);

            m_panel.ClickAreaImg.AddComponent<CustomBtn>().onClick.AddListener(OnClickButton);
        }
    }

    //滑动条滑动回调
    private void OnSliderValueChange(float value)
    {
        AudioListener.volume = value;
    }

    private void OnClickVibration()
    {
        
    }

    private void MailBtnCB()
    {
        Handheld.Vibrate();
    }

    private void OnClickSound()
    {
        SetSound();
    }

    private void OnClickMusic()
    {
        SetBgm();
    }

    private void OnClickRestore()
    {
        Handheld.Vibrate();

        #if LANDFALL_REVIEW
            return;
        #endif

        TipPanel.Show("Restore successfully");
        IAPManager.Ins.OnBuyRestore();
    }

    private void RemoveListener()
    {
        m_panel.MusicOnBtn.onClick.RemoveAllListeners();
        m_panel.MusicOffBtn.onClick.RemoveAllListeners();

        m_panel.SoundOnBtn.onClick.RemoveAllListeners();
        m_panel.SoundOffBtn.onClick.RemoveAllListeners();

        m_panel.VibrationOnBtn.onClick.RemoveAllListeners();
        m_panel.VibrationOffBtn.onClick.RemoveAllListeners();

        m_panel.CloseBtn.onClick.RemoveAllListeners();

        m_panel.MailBtn.onClick.RemoveAllListeners();

        m_panel.LanguageBtn.onClick.RemoveAllListeners();

        m_panel.DebugPanelBtn.onClick.RemoveAllListeners();


        m_panel.TitleTxtBtn.onClick.RemoveAllListeners();
        
        
#if UNITY_IOS
        m_panel.MailBtn.onClick.RemoveAllListeners();
        
        
         m_panel.PrivacyBtn.onClick.RemoveAllListeners();
        
        MessageCenter.RemoveHandler((int) MessageEventStr.ChangeLanguage, ChangeLanguage);
#endif

#if UNITY_ANDROID

        m_panel.TitleTxtBtn.onClick.RemoveAllListeners();

        MessageCenter.RemoveHandler((int) MessageEventStr.ChangeLanguage, ChangeLanguage);
#endif
    }

    private void OnClickPrivacyBtn()
    {
        Handheld.Vibrate();

        Application.OpenURL(GameConfig.Ins.PrivacyPolicyUrl);
    }

    private void OnClickCloseBtn()
    {
        Close();
    }

    private void OnClickButton()
    {
        UIMgr.Ins.OpenUI((int) PanelList.PanelType.panelLanguage);
    }

    public override void Close()
    {
        PlayerPrefs.Save();

        base.Close();

        ADManager.Instance.didTapAdsBtn = false;

        RemoveListener();

        Object.Destroy(this.gameObject);

        activeState = false;
    }
}
