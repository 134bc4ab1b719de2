/*
 * Holds inspector-assigned references for a top bar: currency images and their counter texts, a
 * layout group, two add buttons, and a tip hand with a DOTween animation. It has no logic, so
 * other code must read and drive them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TopPanelCom : MonoBehaviour
{
    
    public LayoutGroup CurrencyLygp;
    public Image StarImg;
    public Image MoneyImg;
    public Image GemImg;
    public Image StarIconImg;
    public Image CPointIconImg;
    public Text CPointNumTxt;
    public Text StarNumTxt;
    public Image MoneyIconImg;
    public Text MoneyNumTxt;
    public Image GemIconImg;
    public Text GemNumTxt;

    
    public RectTransform TopRect;

    
    public Button AddBtn;
    
    public Button cPointAddBtn;

    
    public DOTweenAnimation HandTween;
    
    public RectTransform TipsHand;

    
    
}
