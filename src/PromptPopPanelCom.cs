/*
 * Text field for the pop-up message. Awake also turns off raycastTarget on the nearest
 * RayCastTargetCom in its parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptPopPanelCom : MonoBehaviour
{
    public Text TipsTextTxt;

    void Awake()
    {
        Paint.RemoveComponents(transform);
        EmojiText.ChangeEmojiValue(transform);
        ItemOperateGovernment.RemovePartText(transform);
        var rimg = gameObject.GetComponentInParent<RayCastTargetCom>();
        rimg.raycastTarget = false;
        
    }
}
