/*
 * Holds the inspector references of the recommended popup. These are the mask, close, cancel,
 * check and buy buttons that RecommendedPanel wires, texts for the title, description, end time
 * and count, and PropsContent, a list adapter for item cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendedPanelCom : MonoBehaviour
{
    public Button MaskBtn;
    public Image TopImg;
    public Image RootImg;
    public Text TitleTxt;
    public Button CloseBtn;
    public Image TitleBgImg;
    public Image ContentImg;
    public LayoutGroup PropItem2Lygp;
    public Text DescTxt;
    public Button CancelBtn;
    public Button CheckBtn;
    public Button BuyBtn;
    public Image HotImg;
    public Image LightImg;
    public Image RewardIconImg;
    public Image IconImg;
    public Text EndTimeTxt;
    public Text ItemNumTxt;
    public Text CancelTextTxt;
    public Text CheckTextTxt;
    public Text BuyTitleTxt;
    public Text HotTitleTxt;


    public UGUIListAdapter PropsContent;

    private void Awake()
    {

    }
}
