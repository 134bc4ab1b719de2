using PririTo;
using DG.Tweening;
using Firebase.RemoteConfig;
using MoreMountains.NiceVibrations;
using UnityEngine;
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
        ChangeSelectedState(m_panel.MusicOnBtn.gameObject, SaveStatic.GetSettinginfoBgm());
        ChangeSelectedState(m_panel.MusicOffBtn.gameObject, !SaveStatic.GetSettinginfoBgm());
        ChangeSelectedState(m_panel.SoundOnBtn.gameObject, SaveStatic.GetSettinginfoSound());
        ChangeSelectedState(m_panel.SoundOffBtn.gameObject, !SaveStatic.GetSettinginfoSound());
        ChangeSelectedState(m_panel.VibrationOnBtn.gameObject, SaveStatic.GetSettinginfoVibrate());
        ChangeSelectedState(m_panel.VibrationOffBtn.gameObject, !SaveStatic.GetSettinginfoVibrate());
    }

    private void InitCheat()
    {
        //检查是否初始化，即是否是首次启动游戏
        bool isInit = PlayerPrefs.GetInt("checkfirst") == 1;
        if (!isInit)
        {
            SaveStatic.SaveSettinginfoVibrate(true);
            SaveStatic.SaveSettinginfoSound(true);
            SaveStatic.SaveSettinginfoBgm(true);
            SaveStatic.SaveSettinginfoShadow(true);
            spdx10 = false;
            showUI = true;
            PlayerPrefs.SetInt("checkfirst", 1);

            // save data
            SaveStatic.SaveSettingInfo();
            return;
        }

        //检查是否作弊
        bool coinsMatch = PlayerPrefs.GetInt("coincoin") == PlayerPrefs.GetInt("coin");
        //如果发现作弊
        if (!coinsMatch)
        {
            PlayerPrefs.SetInt("coin", 0);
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
        SaveStatic.SaveSettinginfoVibrate(!SaveStatic.GetSettinginfoVibrate());

        ChangeSelectedState(m_panel.VibrationOnBtn.gameObject, SaveStatic.GetSettinginfoVibrate());
        ChangeSelectedState(m_panel.VibrationOffBtn.gameObject, !SaveStatic.GetSettinginfoVibrate());
    }

    private void SetSound()
    {
        SaveStatic.SaveSettinginfoSound(!SaveStatic.GetSettinginfoSound());

        ChangeSelectedState(m_panel.SoundOnBtn.gameObject, SaveStatic.GetSettinginfoSound());
        ChangeSelectedState(m_panel.SoundOffBtn.gameObject, !SaveStatic.GetSettinginfoSound());
    }

    private void SetBgm()
    {
        SaveStatic.SaveSettinginfoBgm(!SaveStatic.GetSettinginfoBgm());

        ChangeSelectedState(m_panel.MusicOnBtn.gameObject, SaveStatic.GetSettinginfoBgm());
        ChangeSelectedState(m_panel.MusicOffBtn.gameObject, !SaveStatic.GetSettinginfoBgm());
    }

    private void SetLanguage()
    {
    }

    /// <summary>
    /// A selected button shows its Selected mark.
    /// </summary>
    private void ChangeSelectedState(GameObject button, bool selected)
    {
        button.transform.Find("Selected").gameObject.SetActive(selected);
    }

    /// <summary>
    /// The titles in the current language.
    /// </summary>
    private void SetStringFormatData()
    {
        m_panel.SoundTitleTxt.text = Mgr.localizationMgr.GetStr("SettingRootSoundTxt");
        m_panel.MusicTitleTxt.text = Mgr.localizationMgr.GetStr("SettingRootMusicTxt");
        m_panel.VibrationTitleTxt.text = Mgr.localizationMgr.GetStr("SettingRootVibrationTxt");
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
        
        SetStringFormatData();
        
        m_panel.RestoreBtn.onClick.AddListener(OnClickRestore);

        #if UNITY_IOS
        m_panel.MailBtn.onClick.AddListener(MailBtnCB);
        
        
        m_panel.PrivacyBtn.onClick.AddListener(OnClickPrivacyBtn);
        
        m_panel.slider.onValueChanged.AddListener(OnSliderValueChange);
        
        m_panel.ClickAreaImg.gameObject.AddComponent<UGUIEventTriggerCom>().onPointerClick = OnClickButton;

        AppEntry.Evt.AddListener(Events.ChangeLanguage, ChangeLanguage);

        m_panel.MailBtn.gameObject.SetActive(true);
        m_panel.LanguageBtn.gameObject.SetActive(false);
        #endif

        #if UNITY_ANDROID
        m_panel.TitleTxtBtn.onClick.AddListener(OnClickOnDebug);

        int languageID = Mgr.localizationMgr.GetExistLanguage().IndexOf(Mgr.localizationMgr.GetCurLanguage());
        
        m_panel.LanguageBtnTitle.text = Mgr.localizationMgr.GetStr($"LangName{languageID + 1}");

        
        m_panel.LanguageBtnTitle.font = Mgr.localizationMgr.GetFont();

        m_panel.ClickAreaImg.gameObject.AddComponent<UGUIEventTriggerCom>().onPointerClick = OnClickButton;

        AppEntry.Evt.AddListener(Events.ChangeLanguage, ChangeLanguage);

        m_panel.MailBtn.gameObject.SetActive(true);
        m_panel.LanguageBtn.gameObject.SetActive(false);
        #endif
    }

    private void ChangeLanguage(object[] param)
    {
        if (m_panel.LanguageBtnTitle != null)
        {
            m_panel.LanguageBtnTitle.text = Mgr.localizationMgr.GetStr($"LangName{((int) param[0])}");
            SetStringFormatData();

            m_panel.LanguageBtnTitle.font = Mgr.localizationMgr.GetFont();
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
        VibrationUtils.Vibrate();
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
        VibrationUtils.Vibrate();

        #if LANDFALL_REVIEW
            return;
        #endif

        TipPanel.Show("Restore successfully");
        AppStore.Restore();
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
        
        AppEntry.Evt.RemoveListener(Events.ChangeLanguage, ChangeLanguage);
#endif

#if UNITY_ANDROID

        m_panel.TitleTxtBtn.onClick.RemoveAllListeners();

        AppEntry.Evt.RemoveListener(Events.ChangeLanguage, ChangeLanguage);
#endif
    }

    private void OnClickPrivacyBtn()
    {
        VibrationUtils.Vibrate();

        Application.OpenURL(GameConfig.PrivacyPolicyUrl);
    }

    private void OnClickCloseBtn()
    {
        RealClose();
    }

    private void OnClickButton()
    {
        Mgr.uiMgr.Add<LanguagePanel>();
    }

    public override void Close()
    {
        PlayerPrefs.Save();

        base.Close();

        Mgr.adMgr.didTapAdsBtn = false;

        RemoveListener();

        Object.Destroy(this.gameObject);

        activeState = false;
    }
}
