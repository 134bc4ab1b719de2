/*
 * Holds the speed-up dialog's UI references, filled in by Awake. Each child is found by name under
 * the node found before it, so the prefab's hierarchy and names must match these paths. A renamed
 * or moved node breaks its own lookup and every lookup below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcceleratePanelCom : MonoBehaviour
{
    public Image BgImg; //BgImg

    public Text TitleTxt; //TitleTxt

    public Image MainBgImg; //MainBgImg

    public Button CloseBtn; //CloseBtn

    public Text DesTxt; //DesTxt

    public Image IconBgImg; //图标背景

    public Button CancelBtn; //cancelBtn

    public Button ConfirmBtn; //confirmBtn

    public Image LightImg; //光

    public Image IconImg; //图标

    public Image LightEffectImg; //光效

    public ADBtnCom RewardButton;

    void Awake()
    {
        BgImg = transform.Find("BgImg").GetComponent<Image>();
        TitleTxt = BgImg.transform.Find("TitleTxt").GetComponent<Text>();
        MainBgImg = BgImg.transform.Find("MainBgImg").GetComponent<Image>();
        CloseBtn = MainBgImg.transform.Find("CloseBtn").GetComponent<Button>();
        DesTxt = MainBgImg.transform.Find("DesTxt").GetComponent<Text>();
        IconBgImg = BgImg.transform.Find("IconBgImg").GetComponent<Image>();
        CancelBtn = BgImg.transform.Find("CancelBtn").GetComponent<Button>();
        ConfirmBtn = BgImg.transform.Find("ConfirmBtn").GetComponent<Button>();
        LightImg = ConfirmBtn.transform.Find("LightImg").GetComponent<Image>();
        IconImg = LightImg.transform.Find("IconImg").GetComponent<Image>();
        LightEffectImg = IconImg.transform.Find("LightEffectImg").GetComponent<Image>();
        // The true argument includes inactive objects, and the search starts at ConfirmBtn itself
        // before going through all of its descendants.
        RewardButton = ConfirmBtn.GetComponentInChildren<ADBtnCom>(true);
    }
}
