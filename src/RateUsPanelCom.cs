/*
 * Holds the rating panel's scene references: separate Android and iOS layouts, the Android star
 * buttons and images that RateUsPanel indexes from 0 to 4, and the face image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPanelCom : MonoBehaviour
{
    public Image Mask;
    public Image BgImgAndroid;
    public Button CloseBtnAndroid;
    public Text TitleTxtAndroid;
    public Text MessageTextTxtAndroid;
    public Transform StarsAndroid;
    public Button RateBtnAndroid;
    public Text RateBtnTextAndroid;
    public List<Image> StarImgGroupAndroid;
    public List<Button> StarBtnGroupAndroid;

    public Transform AndroidTrans;
    public Transform IosTrans;

    public Button CloseBtnIos;
    public Button RateBtnIos;


    public Image Smile;

    private void Awake()
    {
    }
}
