/*
 * Sets up the screen once the scene starts. It removes the splash logos, forces landscape and
 * fixes the canvas size, then fits the layout to the device's aspect ratio. Both steps are timed
 * calls: ResizeScreen at 0.35s fires before the 0.4s call that sets the orientation. ResizeScreen
 * moves the bottom bars and holder on screens narrower than 2.1:1, sets the CanvasScaler match of
 * two popups, and enlarges the debug panels when the system language is Chinese.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class S0 : MonoBehaviour
{
    private void Start()
    {
        Destroy(GameObject.Find("BackLogo"));
        DOVirtual.DelayedCall(0.4f, () => //安卓的延时策略
        {
            Destroy(GameObject.Find("Canvas/Logo"));
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            UIHelper.FixAllCanvasSize("Canvas/PopUpWinChapterEnd/BtnPages");
        });

        DOVirtual.DelayedCall(0.35f, ResizeScreen); //匹配不同的屏幕
    }

    private void ResizeScreen()
    {
        // Width over height, so 1920x1080 gives about 1.778; only ratios below 2.1 move the bottom
        // layout, side bars and holder.
        var screen = (float) Screen.width / Screen.height;
        if (screen < 2.1)
        {
            var bottomLayout = GameObject.Find("Canvas/Main/BottomLayout");
            var bottomP = bottomLayout.transform as RectTransform;
            // 19 - 50/7 gives about 11.857 before any narrow-screen correction.
            var diff = 19 - 50f / 7;
            if (screen < 1.8333f)
            {
                var vDiff = 9 - screen;
                // For 1.778, vDiff is 9 - 1.778 = 7.222, so diff becomes about 4.635 and
                // offsetMax.y about -45.365.
                diff -= vDiff;
            }

            bottomP.offsetMax = new Vector2(-88, -50 + diff);

            var left = GameObject.Find("Canvas/BottomUILeft");
            var leftP = left.transform as RectTransform;
            float diffLeft = 47;
            if (screen <= 2)
            {
                // For 1.778: (2.1 - 1.778) * 1.2 is about 0.386, giving an inset of about 47.386
                // on both axes.
                var vDiff = (2.1f - screen) * 1.2f;
                diffLeft += vDiff;
            }

            leftP.offsetMin = new Vector2(diffLeft, diffLeft);

            var right = GameObject.Find("Canvas/BottomUIRight");
            var rightP = right.transform as RectTransform;
            float diffRight = 46;
            if (screen <= 2)
            {
                var vDiff = (2.1f - screen) * 1.2f;
                diffRight += vDiff;
            }

            rightP.offsetMin = new Vector2(diffRight, diffRight);

            var holder = GameObject.Find("Canvas/Main/holder");
            var holderP = holder.transform as RectTransform;
            if (screen <= 2)
            {
                var vDiff = (2.1f - screen) * 1.5f;
                // For 1.778, vDiff is about 0.483 and downY about -546.9. A zero duration places
                // the holder at once.
                var downY = -530 - vDiff * 35;

                holderP.DOAnchorPosY(downY, 0);
            }
        }

        // Max over min gives the same ratio in portrait or landscape, so the scaler rule below
        // does not depend on orientation.
        var screenMax = Mathf.Max(Screen.width, Screen.height);
        var screenMin = Mathf.Min(Screen.width, Screen.height);

        var settingCanvasScaler = GameObject.Find("Canvas/UI/PopUpWinSetting")!.GetComponent<CanvasScaler>();
        // The ratio minus 1 above 0.597 picks a 0.5 blend: 16:9 gives 0.778, so 0.5; 4:3 gives
        // 0.333, so it matches height (1).
        settingCanvasScaler.matchWidthOrHeight = (float)screenMax / screenMin - 1 > 0.597f ? 0.5f : 1;

        //PopUpUnLockFiveStarCanvasScaler
        var popUpUnLockFiveStarCanvasScaler =
            GameObject.Find("Canvas/UI/PopUpWinUnLockFiveStar")!.GetComponent<CanvasScaler>();
        popUpUnLockFiveStarCanvasScaler.matchWidthOrHeight = (float)screenMax / screenMin - 1 > 0.597f ? 0.5f : 1;

        // Only Chinese system languages scale both debug panels by 1.3 and shift them. The shift
        // adds to the current position, so each call moves them again.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            var panelArk = GameObject.Find("Canvas/Debug/PanelArk");
            var panelArkChange = GameObject.Find("Canvas/Debug/PanelArkChange");

            var scale = 1.3f;
            var pArk = panelArk.transform as RectTransform;
            pArk.localScale = new Vector3(scale, scale, scale);
            pArk.anchoredPosition += new Vector2(-23, -1);

            var pArkChange = panelArkChange.transform as RectTransform;
            pArkChange.localScale = new Vector3(scale, scale, scale);
            pArkChange.anchoredPosition += new Vector2(0, -97);
        }
    }
}
