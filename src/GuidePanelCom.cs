/*
 * Holds the Inspector-assigned references for GuidePanel, which uses the title and content texts,
 * the ClickArea button and its RectTransform, AcceptBtn and Body; Awake is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuidePanelCom : MonoBehaviour
{
    public Image MaskImg;
    public Image BlackImg;
    public RectTransform PanlRect;

    public LayoutGroup CenterLygp;

    public Image imgImg;
    public AliceCom Alice;
    public Text TitleTxt;
    public Text ContentTxt;
    public Image Img;

    /// <summary>
    /// Hand下的子控件 点击区域
    /// </summary>
    public Button ClickArea;

    public RectTransform ClickAreaRect;
    public Button AcceptBtn;
    public RectTransform DescNodeTransf;
    public Transform Hand;
    public EventPermeate EventPermeate;
    public GameObject Body;
    public RectTransform Top;

    private void Awake()
    {
    }
}
