/*
 * Caches the references a machine card needs by finding fixed child paths under this object in
 * Awake; a missing path throws there. MachineItem reads these fields after GetComponent, so they
 * are filled only once Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MachineItemCom : MonoBehaviour
{
    /// <summary>
    /// Card root image; MachineItemRect below is the RectTransform of this same child.
    /// </summary>
    public Image MachineItemImg;
    public LayoutGroup LayoutLygp;
    public Image BuildIconImg;
    public LayoutGroup CenterLygp;
    public Image ExplainBgImg;
    public SurpButton Btn;
    public Image ProgressBgImg;
    public LayoutGroup InfosLygp;
    public Text ExplainTextTxt;
    public Text BtnTitleTxt;
    public LayoutGroup ButtomLygp;
    /// <summary>
    /// NowLvTxt and LvTxt are found at the same Lv path, so both name one Text, and the last write
    /// to either is what shows.
    /// </summary>
    public Text NowLvTxt;
    public Text InfoTxt;
    public Text CostTxt;
    public Text MaxLvTxt;
    public Text TitleTxt;
    public Text DescTxt;
    public Text LvTxt;
    public Image IconImg;
    /// <summary>
    /// The slider sits on ImgBg inside Layout_Down, whose own Image is SliderImg; MachineItem shows
    /// SliderImg only for Miner cards.
    /// </summary>
    public Slider Slider;
    public Image SliderImg;
    public RectTransform MachineItemRect;
    /// <summary>
    /// Lives under Layout_Right/Layout_Error, while MaxLvTxt is under a Layout_Error placed
    /// directly in Layout_Center.
    /// </summary>
    public Text ErrorText;
    private void Awake()
    {
        MachineItemImg = transform.Find("MachineItemImg").GetComponent<Image>();
        // Unlike the other paths, this group and BuildIconImg sit right under MachineItemImg, not
        // inside Layout_Column.
        LayoutLygp = transform.Find("MachineItemImg/LayoutGroup_DivideMid").GetComponent<LayoutGroup>();
        BuildIconImg = transform.Find("MachineItemImg/Layout/Icon").GetComponent<Image>();
        CenterLygp = transform.Find("MachineItemImg/Layout_Column").GetComponent<LayoutGroup>();
        ExplainBgImg = transform.Find("MachineItemImg/Layout_Column/Explain").GetComponent<Image>();
        ExplainTextTxt = transform.Find("MachineItemImg/Layout_Column/Explain/Layout_Right/Text").GetComponent<Text>();
        // Btn is a SurpButton; MachinePanel's guide reads its type and onClick.
        Btn = transform.Find("MachineItemImg/Layout_Column/Layout_Bottom/Btn").GetComponent<SurpButton>();
        ProgressBgImg = transform.Find("MachineItemImg/Layout_Column/Layout_Center/ImgProgress").GetComponent<Image>();
        InfosLygp = transform.Find("MachineItemImg/Layout_Column/Layout_Center").GetComponent<LayoutGroup>();
        BtnTitleTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Bottom/Btn/Title")
            .GetComponent<Text>();
        ButtomLygp = transform.Find("MachineItemImg/Layout_Column/Layout_Bottom").GetComponent<LayoutGroup>();
        NowLvTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Lv").GetComponent<Text>();
        InfoTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Layout_Right/Text_Add")
            .GetComponent<Text>();
        ErrorText = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Layout_Right/Layout_Error/Text")
            .GetComponent<Text>();
        MaxLvTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Layout_Error/Text_MaxLv")
            .GetComponent<Text>();
        CostTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Bottom/Btn/Cost/Text_Cost")
            .GetComponent<Text>();
        TitleTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Title")
            .GetComponent<Text>();
        DescTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Desc")
            .GetComponent<Text>();
        // IconImg is the Image_Tape child; MachineItem loads the machine sprite into it.
        IconImg = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Image_Tape")
            .GetComponent<Image>();
        LvTxt = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Lv")
            .GetComponent<Text>();
        Slider = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Layout_Down/ImgBg")
            .GetComponent<Slider>();
        SliderImg = transform.Find("MachineItemImg/Layout_Column/Layout_Center/Layout_Down")
            .GetComponent<Image>();
        MachineItemRect = transform.Find("MachineItemImg")
            .GetComponent<RectTransform>();
    }
}
