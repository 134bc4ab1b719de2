/*
 * Holds the UI references a manager panel needs, all set in the Inspector: the top bar images,
 * title text and close button, a scrolling row of buttons, production and sales buttons with their
 * icons and titles, and a hire button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerPanelCom : MonoBehaviour
{
    [Header("Top")]
    public Image BgLightImg;
    public Image StarImg;
    public Text TitleTxt;
    public Button CloseBtn;
    public Image BgImg;

    [Header("Title")]
    public LayoutGroup ButtonRootLygp;
    public ScrollRect ScrollRectSRct;

    [Header("Content")]
    public Image ClickAreaImg;
    public Button ProductionBtn;
    public Button SalesBtn;
    public RectMask2D ViewPortRMsk;
    public LayoutGroup ContentLygp;

    [Header("Down")]
    public Button HireBtn;

    /// <summary>
    /// Two separate list adapters fill the left and right content columns.
    /// </summary>
    public UGUIListAdapter LeftCont;

    public UGUIListAdapter RightCont;

    public Image ProductionIconImg;

    public Image SalesIconImg;

    public Text ProductionTitleTxt;

    public Text SalesTitleTxt;

    public Text HireTitleTxt;

    private void Awake()
    {
    }
}
