/*
 * Exposes the widgets of the advice panel: its background, title, close, send and mail buttons,
 * input area, input field and error text.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdvicePanelCom : MonoBehaviour
{
    public Image BgImg;
    public Text TitleTxt;
    public Button CloseBtn;
    public Image SendBtnImg;
    public Button SendBtn;
    public Button MailBtn;
    public Image MailBtnImg;
    public Image AreaImg;
    public InputField InputInpt;

    public Text ErrorTxt;
     void Awake()
    {
    }
}
