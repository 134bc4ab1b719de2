/*
 * Fills the build panel's UI references in Awake by finding fixed child paths under this object,
 * so a renamed or moved child throws when Awake runs. The public fields are overwritten there,
 * whatever was set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class MachineBuildPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Text TitleTxt;
    public Image MainBgImg;
    public Text SubTitleTxt;
    public SurpButton BuildBtn;
    public Button CloseBtn;
    public Image MachineIconImg;
    public Text BtnTitleTxt;
    /// <summary>
    /// Layout group inside the build button that holds the cost icon and text.
    /// </summary>
    public LayoutGroup CostInfoLygp;
    public Image CostIconImg;
    public Text CostTxt;

    private void Awake()
    {
        BgImg = transform.Find("Bg/BgOut/BgImg").GetComponent<Image>();
        TitleTxt = transform.Find("Bg/BgOut/TitleTxt").GetComponent<Text>();
        MainBgImg = transform.Find("Bg/BgOut/MainBg").GetComponent<Image>();
        SubTitleTxt = transform.Find("Bg/BgOut/MainBg/SubTitleTxt").GetComponent<Text>();
        BuildBtn = transform.Find("Bg/BgOut/MainBg/BuildBtn").GetComponent<SurpButton>();
        CloseBtn = transform.Find("Bg/BgOut/CloseBtn").GetComponent<Button>();
        MachineIconImg = transform.Find("Bg/BgOut/MainBg/TypeImg/IconImg").GetComponent<Image>();
        BtnTitleTxt = transform.Find("Bg/BgOut/MainBg/BuildBtn/Title").GetComponent<Text>();
        // CostIconImg and CostTxt below sit inside this group, so they share its path prefix.
        CostInfoLygp = transform.Find("Bg/BgOut/MainBg/BuildBtn/LayoutGroup_DivideMid")
            .GetComponent<LayoutGroup>();
        CostIconImg = transform.Find("Bg/BgOut/MainBg/BuildBtn/LayoutGroup_DivideMid/LeftLayout/Layout/Icon")
            .GetComponent<Image>();
        CostTxt = transform.Find("Bg/BgOut/MainBg/BuildBtn/LayoutGroup_DivideMid/LeftLayout/Layout/Txt")
            .GetComponent<Text>();
    }
}
