/*
 * Holds the main screen's UI references as public fields that Unity serializes, so each one is
 * wired in the editor: layout groups, buttons, icons, texts, DOTween animations, list adapters and
 * effect objects. Init is its only method with a body, and it only stores the MainPanel it
 * receives, so the component moves, fills and shows nothing by itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MoreMountains.NiceVibrations;

public class MainPanelCom : MonoBehaviour
{
    /// <summary>
    /// Layout groups place their children, so a child moved by hand is put back the next time the
    /// layout rebuilds.
    /// </summary>
    public LayoutGroup LeftMenuLygp;
    public LayoutGroup RightMenuLygp;
    public LayoutGroup MainMenuLygp;
    public LayoutGroup BuffListLygp;
    public LayoutGroup SettingLygp;
    public LayoutGroup ActivityLygp;
    public Button MachineBtn;
    public Button ManagerBtn;
    public Button OrderBtn;
    public Button ShopBtn;
    public Button SuperMarketBtn;
    public Button StaBtn;
    public Button WSItem;
    public Button MapBtn;
    public Button SetBtn;
    public Button VIPBtn;
    public Button HelicopterBtn;
    public LayoutGroup ActivityListLygp;
    public Image MachineIconImg;
    public Text MachineTitleTxt;
    public Image ManagerIconImg;
    public Text ManagerTitleTxt;
    public Image OderIconImg;
    public Text OderTitleTxt;
    public Image ShopIconImg;
    public Text ShopTitleTxt;
    public Image BuildBgImg;
    public UGUIListAdapter BuffList;
    public UGUIListAdapter ActivityList;
    public GameObject ProgressBubble;
    public GameObject UpGradeArrow;
    public GameObject RewardBubble;
    public GameObject UpGradePlugin;
    public GameObject CanUnlockTip;
    public GameObject Bubble;
    /// <summary>
    /// Tweens whose target, duration and easing are set on the component in the editor.
    /// </summary>
    public DOTweenAnimation ProgressBgTween;
    public DOTweenAnimation OderIconTween;
    public DOTweenAnimation CompleterTween;
    public Image OrderProgressBar;
    public SurpButton GiftBagButton;
    public Image TimeBg;
    public Text HotText;
    public Image TouchMaskImg;
    public Button MenuMask;
    public Image SuperIcon;
    public Image WSIcon;
    public Button WSBtn;
    public DOTweenAnimation MenuTween;
    public DOTweenAnimation WSBtnTween;
    public Button MenuBtn;

    /// <summary>
    /// The parts MainPanel moves, fills and shows: the menu's node and how it slides, the money,
    /// the order stage and its numbers, locks, buff effects, the gift bag's countdown, the
    /// helicopter's gem hint and the language of the texts.
    /// </summary>
    public RectTransform move;
    public Vector3 beforMoveVct;
    public Vector2 toHideScreenVct;
    /// <summary>
    /// 0.3 is only the starting value; a value saved on the component in the editor takes its
    /// place.
    /// </summary>
    public float tweenTime = 0.3f;
    public Transform goldTrans;
    public Text stage;
    public Text stage0Num;
    public Text stage1Num;
    public Text stage2Num;
    public Text stage3Num;
    public GameObject lockGo;
    public GameObject WSItemBtn_lock;
    public GameObject ogEffect;
    public GameObject goldEffect;
    public CountDownCom giftBagBtnCoundDown;
    public GameObject helicopterGem;
    public LangCom lang;

    public MainPanel mainPanel;

    private void Awake()
    {
        
    }

    /// <summary>
    /// Must run before anything reads mainPanel; calling it again replaces the stored panel.
    /// </summary>
    public void Init(MainPanel panel)
    {
        mainPanel = panel;
    }
}
