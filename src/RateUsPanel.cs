/*
 * Shows a star-rating prompt that sends high ratings to the market URL and low ones to a feedback
 * panel. Init fills the shared RateAndroidData with localized texts and a zero rating, removes the
 * other platform's layout, and wires the buttons. Each Android star click stores its rating in
 * RateAndroidData.Ins.Star, swaps the face sprite and button text, and scales the stars. The
 * Android rate button then reads that rating to choose between the store and AdvicePanel. Close
 * unwires the buttons and, if the player has not rated yet and picked four or five stars, opens
 * the store before destroying the panel.
 */
using PririTo;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPanel : UIObject
{
    /// <summary>
    /// Scene references; every handler reaches its buttons, star images and face image through
    /// this.
    /// </summary>
    public RateUsPanelCom m_panel;
    private Color rateColor;
    private Color beforeColor;
    private int num;

    public override void Init()
    {
        base.Init();

        SetUpRateData();

        // On Android the iOS layout is removed and on iPhone the Android one; on any other
        // platform, such as the editor, both layouts stay.
        JudgePlatformToShow();

        AddListener();

        activeState = true;
    }

    private void SetUpRateData()
    {
        var rateAndroidData = RateAndroidData.Ins;

        rateAndroidData.CurLanguage = Mgr.localizationMgr.GetCurLanguage();
        // Zero means no star has been chosen yet: the Android rate button treats it as a low
        // rating and opens feedback, and Close opens no store.
        rateAndroidData.Star = 0;


        {
            // The labels are read once here; LightUp later picks RateBtnText0 or RateBtnText1 from
            // these stored values.
            rateAndroidData.Title = Mgr.localizationMgr.GetStr("RateWidowTitle0");
            rateAndroidData.MessageText = Mgr.localizationMgr.GetStr("RateWidowMessageText12");
            rateAndroidData.RateBtnText0 =
                Mgr.localizationMgr.GetStr("RateWidowRateBtnText0");
            rateAndroidData.RateBtnText1 =
                Mgr.localizationMgr.GetStr("RateWidowRateBtnText1");
        }
    }

    private void JudgePlatformToShow()
    {
        if (Application.platform is RuntimePlatform.Android)
        {
            m_panel.IosTrans.gameObject.DestroyGameObject();
        }
        else if (Application.platform is RuntimePlatform.IPhonePlayer)
        {
            m_panel.AndroidTrans.gameObject.DestroyGameObject();
        }
    }

    private void AddListener()
    {
        // Only indices 0 to 4 have handlers; a sixth button logs an error, and the return skips
        // wiring the close and rate buttons below.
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
                default:
                    Debug.LogError("no such star btn");
                    return;
            }
        }

        // Both layouts' buttons are wired whatever the platform, and both close buttons share one
        // handler.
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
    /// Close runs 0.1 seconds later.
    /// </summary>
    private void DoMaskAnim()
    {
        SupportBehavior.inst.AddCbAfter(0.1f, ClosePanel);
    }

    /// <summary>
    /// The iOS layout has no stars, so this opens the market whatever the rating and marks the
    /// player as rated.
    /// </summary>
    private void OnClickRateBtnIos()
    {
        VibrationUtils.Vibrate();
        Application.OpenURL(GameConfig.MarketURL);
        PlayerStatic.SetHasRateUs(true);
        DoMaskAnim();
    }

    private void OnClickRateBtnAndroid()
    {
        VibrationUtils.Vibrate();
        // Ratings 1 to 3, and 0 when no star was clicked, go to feedback, while 4 and 5 go to the
        // market; clicking index 3 sets Star to 4 and takes the market path.
        if (RateAndroidData.Ins.Star < 4)
        {
            // Closes at once, without the 0.1 second delay the other paths use, before the feedback
            // takes its screen slot.
            ClosePanel();

            //弹出评分不高反馈
            Mgr.uiMgr.Add<AdvicePanel>();
            return;
        }

        Application.OpenURL(GameConfig.MarketURL);
        PlayerStatic.SetHasRateUs(true);
        DoMaskAnim();
    }

    /// <summary>
    /// The clicked star and every star before it grow to scale 1, and the stars after it shrink to
    /// 0.8. Scale 0.8 marks an unselected star, and the checks skip stars already at their size.
    /// The clicked star also lights the face and sets the rating.
    /// </summary>
    private void OnClickStar0()
    {
        LightUp(0);
        m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1f, 0.2f).SetEase(Ease.OutCubic);
        // The test reads the scale at click time, so a star still tweening toward 1 is above 0.8
        // and gets a new tween back down.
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
        LightUp(1);
        m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        // Stars before the chosen one use the opposite test: only those below full size grow back
        // to 1.
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 1f)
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
        LightUp(2);
        m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x < 1f)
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
        LightUp(3);
        m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[2].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[4].transform.localScale.x > 0.8f)
        {
            m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    /// <summary>
    /// With the last star chosen every star ends at scale 1, so there is no shrink step.
    /// </summary>
    private void OnClickStar4()
    {
        LightUp(4);
        m_panel.StarImgGroupAndroid[4].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        if (m_panel.StarImgGroupAndroid[0].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[0].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        
        if (m_panel.StarImgGroupAndroid[1].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[1].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        if (m_panel.StarImgGroupAndroid[2].transform.localScale.x < 1f)
        {
            m_panel.StarImgGroupAndroid[2].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
        if (m_panel.StarImgGroupAndroid[3].transform.localScale.x < 1f)
        {
             m_panel.StarImgGroupAndroid[3].GetComponent<RectTransform>().DOScale(1, 0.2f).SetEase(Ease.OutCubic);
        }
    }

    /// <summary>
    /// RemoveAllListeners clears every handler on each button, not only those added in AddListener;
    /// a sixth star button returns before the close and rate buttons are cleared.
    /// </summary>
    private void RemoveListener()
    {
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

    /// <summary>
    /// JumpToMarket runs whenever Close runs, so a four or five star choice opens the market even
    /// when the panel was not left through a rate button, as long as the player has not rated.
    /// </summary>
    public override void Close()
    {
        base.Close();

        RemoveListener();
        JumpToMarket();
        activeState = false;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Turns the zero-based star index into the one-to-five rating; index 2 gives Star 3.
    /// </summary>
    private void LightUp(int num)
    {
        RateAndroidData.Ins.Star = num + 1;
        beforeColor = GameConfig.SmileSubmitColor;
        rateColor = GameConfig.SmileSubmitColor;


        // Both colors were just set to SmileSubmitColor, so the first branch is taken; for index 2
        // the sprite loads from the Resources path "0_3".
        m_panel.Smile.sprite = Resources.Load<Sprite>(
            rateColor == GameConfig.SmileSubmitColor ? $"0_{(num + 1).ToString()}" :
            rateColor == GameConfig.SmileRateNowColor ? $"1_{(num + 1).ToString()}" :
            $"2_{(num + 1).ToString()}");

        // Resizes the face image to the new sprite's own pixel size.
        m_panel.Smile.SetNativeSize();

        // Index 3 or 4, four or five stars, uses RateBtnText1, matching the Star < 4 split in
        // OnClickRateBtnAndroid.
        if (num >= 3)
        {
            m_panel.RateBtnTextAndroid.text = RateAndroidData.Ins.RateBtnText1;
        }
        else
        {
            m_panel.RateBtnTextAndroid.text = RateAndroidData.Ins.RateBtnText0;
        }
    }

    private void JumpToMarket()
    {
        // Both branches yield the same URL.
        var Url = Application.platform == RuntimePlatform.Android
            ? GameConfig.MarketURL
            : GameConfig.MarketURL;
        // The rated mark, set by either rate button, keeps the store from opening twice.
        if (!PlayerStatic.HasRateUs())
        {
            Debug.Log($"<color=red>休闲游戏 --- tester {Application.platform}{Url}</color>");
            // Only four or five stars open the store here; lower ratings close without it.
            if (RateAndroidData.Ins.Star >= 4)
            {
                VibrationUtils.Vibrate();
                Application.OpenURL(Url);
            }
        }
    }

    /// <summary>
    /// Runs as the delayed callback from DoMaskAnim and directly on the low-rating path, handing
    /// off to the inherited RealClose.
    /// </summary>
    private void ClosePanel()
    {
        RealClose();
    }
}
