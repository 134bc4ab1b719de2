using PririTo;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rating prompt with an Android layout of five stars and an iOS layout with a single rate button;
/// listeners are wired for both on every platform.
/// </summary>
public class RateUsPanel : UIObject
{
    public RateUsPanelCom m_panel;
    private Color rateColor;
    private Color beforeColor;
    private int num;

    public override void Init()
    {
        base.Init();

        // Listeners are added once here and cleared in Close, which also destroys the panel, so
        // every showing needs a fresh instance.
        AddListener();

        activeState = true;
    }

    private void SetUpRateData()
    {
        var rateAndroidData = GameManager.Ins.RateAndroidData;

        rateAndroidData.CurLanguage = GameConfig.Ins.CurLanguageType;


        {
            rateAndroidData.Title = TranslateManager.GetString(LanguageType.RateWidowTitle0,
                "How do you feel\nabout the game?");
            rateAndroidData.MessageText = TranslateManager.GetString(LanguageType.RateWidowMessageText12,
                "Please rate this game!");
            rateAndroidData.RateBtnText0 =
                TranslateManager.GetString(LanguageType.RateWidowRateBtnText0, "Submit");
            rateAndroidData.RateBtnText1 =
                TranslateManager.GetString(LanguageType.RateWidowRateBtnText1, "Rate Now");
        }
    }

    private void JudgePlatformToShow()
    {
        if (Application.platform is RuntimePlatform.Android)
        {
            m_panel.IosTrans.gameObject.DestroySelf();
        }
        else if (Application.platform is RuntimePlatform.IPhonePlayer)
        {
            m_panel.AndroidTrans.gameObject.DestroySelf();
        }
    }

    private void AddListener()
    {
        // Button i maps to OnClickStar i; those handlers index StarImgGroupAndroid 0 to 4, so both
        // lists need at least five entries.
        for (int i = 0; i < m_panel.StarBtnGroupAndroid.Count; i++)
        {
            switch (i)
            {
                case 0:
                    m_panel.StarBtnGroupAndroid[i].onClick.AddListener(OnClickStar0);
                    break;
                case 1:
                    m_panel.StarBtnGroupAndroid[i].onClick.AddListener(OnClickStar1);
                    break;
                case 2:
                    m_panel.StarBtnGroupAndroid[i].onClick.AddListener(OnClickStar2);
                    break;
                case 3:
                    m_panel.StarBtnGroupAndroid[i].onClick.AddListener(OnClickStar3);
                    break;
                case 4:
                    m_panel.StarBtnGroupAndroid[i].onClick.AddListener(OnClickStar4);
                    break;
                // A sixth button returns from the whole method, so the close and rate buttons
                // below get no listeners.
                default:
                    Debug.LogError("no such star btn");
                    return;
            }
        }

        m_panel.CloseBtnIos.onClick.AddListener(OnClickCloseBtn);
        m_panel.RateBtnIos.onClick.AddListener(OnClickRateBtnIos);

        m_panel.CloseBtnAndroid.onClick.AddListener(OnClickCloseBtn);
        m_panel.RateBtnAndroid.onClick.AddListener(OnClickRateBtnAndroid);
    }

    private void OnClickCloseBtn()
    {
        DoMaskAnim();
    }

    /// <summary>
    /// Close runs 0.1 seconds later through TimerManager.
    /// </summary>
    private void DoMaskAnim()
    {
        TimerManager.ShowAfter(new TimerSetting() { seconds = 0.1f, action = ClosePanel });
    }

    /// <summary>
    /// iOS has no star threshold, so the store always opens.
    /// </summary>
    private void OnClickRateBtnIos()
    {
        Handheld.Vibrate();
        Application.OpenURL(GameConfig.Ins.MarketURL);
        // Must be set before the delayed Close, whose JumpToMarket would otherwise open the store
        // a second time.
        GameManager.Ins.GlobalData.IsGiveStarUs = true;
        DoMaskAnim();
    }

    private void OnClickRateBtnAndroid()
    {
        Handheld.Vibrate();
        // Ratings below four stars go to the feedback panel instead of the store; JumpToMarket in
        // Close skips the store for these as well.
        if (GameManager.Ins.RateAndroidData.Star < 4)
        {
            //弹出评分不高反馈
            Panel_Rating panel_Rating = (Panel_Rating) UIMgr.Ins.OpenUI((int) PanelList.PanelType.panelRating);
            panel_Rating.SetRating();

            // Closes at once, without the 0.1 second delay the other paths use.
            ClosePanel();
            return;
        }

        Application.OpenURL(GameConfig.Ins.MarketURL);
        // Must be set before the delayed Close, whose JumpToMarket would otherwise open the store
        // a second time.
        GameManager.Ins.GlobalData.IsGiveStarUs = true;
        DoMaskAnim();
    }

    /// <summary>
    /// The clicked star and every star before it grow to scale 1, and the stars after it shrink to
    /// 0.8. Scale 0.8 marks an unselected star, and the checks against it skip stars already on the
    /// right side.
    /// </summary>
    private void OnClickStar0()
    {
        m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1f, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[2].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[3].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[4].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    private void OnClickStar1()
    {
        m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        if (m_panel.StarImgGroupAndroid[2].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[3].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[4].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    private void OnClickStar2()
    {
        m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        if (m_panel.StarImgGroupAndroid[3].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[4].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    private void OnClickStar3()
    {
        m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[2].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[4].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    private void OnClickStar4()
    {
        m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        if (m_panel.StarImgGroupAndroid[2].transform.localScale.x < 0.8f)
        {
            m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        if (m_panel.StarImgGroupAndroid[3].transform.localScale.x < 0.8f)
        {
             m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    private void RemoveListener()
    {
        // RemoveAllListeners also drops any listener added outside this class.
        for (int i = 0; i < m_panel.StarBtnGroupAndroid.Count; i++)
        {
            switch (i)
            {
                case 0:
                    m_panel.StarBtnGroupAndroid[i].onClick.RemoveAllListeners();
                    break;
                case 1:
                    m_panel.StarBtnGroupAndroid[i].onClick.RemoveAllListeners();
                    break;
                case 2:
                    m_panel.StarBtnGroupAndroid[i].onClick.RemoveAllListeners();
                    break;
                case 3:
                    m_panel.StarBtnGroupAndroid[i].onClick.RemoveAllListeners();

                    break;
                case 4:
                    m_panel.StarBtnGroupAndroid[i].onClick.RemoveAllListeners();

                    break;
                // As in AddListener, an extra button returns early, so the close and rate buttons
                // below keep their listeners.
                default:
                    Debug.LogError("no such star btn");
                    return;
            }
        }

        m_panel.CloseBtnAndroid.onClick.RemoveAllListeners();
        m_panel.RateBtnAndroid.onClick.RemoveAllListeners();
        
        m_panel.CloseBtnIos.onClick.RemoveAllListeners();
        m_panel.RateBtnIos.onClick.RemoveAllListeners();
        
    }

    public override void Close()
    {
        base.Close();

        RemoveListener();
        // Runs on every close, the close button included: if no rating was sent yet and Star is 4
        // or more, the store opens here.
        JumpToMarket();
        activeState = false;
        // Unity destroys the object at the end of the current frame.
        Destroy(this.gameObject);
    }

    private void LightUp(int num)
    {
        beforeColor = GameConfig.Ins.SmileSubmitColor;
        rateColor = GameConfig.Ins.SmileSubmitColor;


        m_panel.Smile.sprite = GameManager.Ins.AllAtlas.GetSprite(
            rateColor == GameConfig.Ins.SmileSubmitColor ? $"0_{(num + 1).ToString()}" :
            rateColor == GameConfig.Ins.SmileRateNowColor ? $"1_{(num + 1).ToString()}" :
            $"2_{(num + 1).ToString()}");

        m_panel.Smile.SetNativeSize();

        if (num >= 3)
        {
            m_panel.RateBtnTextAndroid.text = GameConfig.Ins.RateBtnText.rateNow;
        }
        else
        {
            m_panel.RateBtnTextAndroid.text = GameConfig.Ins.RateBtnText.submit;
        }
    }

    private void JumpToMarket()
    {
        var Url = Application.platform == RuntimePlatform.Android
            ? GameConfig.Ins.MarketURL
            : GameConfig.Ins.MarketURL;
        // IsGiveStarUs, set by either rate button, keeps the store from opening twice.
        if (!GameManager.Ins.GlobalData.IsGiveStarUs)
        {
            Debug.Log($"<color=red>休闲游戏 --- tester {Application.platform}{Url}</color>");
            if (GameManager.Ins.RateAndroidData.Star >= 4)
            {
                Handheld.Vibrate();
                Application.OpenURL(Url);
            }
        }
    }

    private void ClosePanel()
    {
        Close();
    }
}
