/*
 * Holds the inspector-set widgets of the exit dialog, which ExitPanel wires and updates;
 * offlianMan supplies the value that picks the offline button's text, and Awake does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExitPanelCom : MonoBehaviour
{
    public Image MaskImg;
    public Image BgImg;
    public Text TitleTxt;
    public Button CloseBtn;

    public Image CenterImg;
    public Image DescBgImg;
    public Text DescTxt;
    public Button CancelBtn;
    public Button ExitBtn;
    public Button OfflineMan_Extend;
    public Text OfflineMan_Desc;
    public Image OfflineMan_Sold;
    public Text WaitTimeTxt;
    public Image RightImg;
    public Image LeftImg;
    public Image LeftCloseImg;
    public Image RightCloseImg;

    public AliceCom Alice;
    public OffLineMan offlianMan;
    void Awake()
    {

    }

}
