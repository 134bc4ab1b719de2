/*
 * Holds the inspector-set widgets of the props panel, which GetPropsPanel reads, fills and toggles
 * for each shown prop; Awake does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetPropsPanelCom : MonoBehaviour
{
    public Button MaskBtn;
    public Image TopImg;
    public Text TitleTxt;
    public Text CashTitleTxt;
    public LayoutGroup RewardCashLygp;
    public Image BtnImg;
    public Button Btn;
    public Image lightImg;
    public Button ManagerNodeBtn;
    public Image PropIconImg;
    public Image RewardIconImg;
    public Text numTxt;
    public Image ManagerIconImg;
    public LayoutElement BottomLyel;
    public Image SelectImg;
    public Image LevelImg;
    public Image AddInfoBgImg;
    public Image RedPointImg;
    public Image ProgressBgImg;
    public Button UnLockBtn;
    public Text TipsTxt;
    public Text LevelTextTxt;
    public LayoutGroup AddInfoLygp;
    public Image ProgressBarImg;
    public Image LvUpIconImg;
    public Image IconImg;
    public Text ItemNumTxt;
    /// <summary>
    /// May start empty; GetPropsPanel creates the node and stores it here on the first prop after
    /// index 0, then reads IsPlay and SaveInfo from it on taps and close.
    /// </summary>
    public PropsNode Manager;
    public DOTweenAnimation TextTween;
    /// <summary>
    /// GetPropsPanel rewinds both tweens when props show and again on close.
    /// </summary>
    public DOTweenAnimation NodeTween;

    private void Awake()
    {

    }
}
