/*
 * Holds the Unity references for the resource-shortfall pop-up. ResourceNotEnoughPanel reads it
 * from its own transform and wires CloseBtn, JumpBtn and BuyBtn.
 */
using UnityEngine;
using UnityEngine.UI;


public class ResourceNotEnoughPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Text TitleTxt;
    public Image MainBgImg;

    public SurpButton JumpBtn;
    public SurpButton BuyBtn;
    public Button CloseBtn;
    public Text SubTitleTxt;

    public LayoutGroup CardLygp;
    public LayoutGroup OrderCoinLygp;

    public Image rareImg;
    public Image epicImg;
    public Image legendImg;

    public Transform cardSet;
    public Text cardNum;
    public Text orderCoinNum;
    public Text GemNum;
    public LayoutGroup mainLayout;
}
