/*
 * Holds the Inspector-assigned images, buttons and texts that GiftBagPopPanel reads through
 * m_panel; Awake is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftBagPopPanelCom : MonoBehaviour
{
    public Image MaskImg;
    public Button MaskBtn;
    public Image TopImg;
    public Image VipNodeImg;
    public Button CloseBtn;
    public Text TitleTxt;
    public Button GetBtn;
    public Image HotImg;
    public Text ItemDesc1Txt;
    public Text ItemDesc2Txt;
    public Text HotTitleTxt;
    private void Awake()
    {
    }
}
