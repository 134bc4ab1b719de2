/*
 * Scene references for an order selection row; on Awake its transform goes through the Paint,
 * EmojiText and ItemOperateGovernment helpers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OrderSelectItemCom : MonoBehaviour
{
    public LayoutElement OrderSelectItemLyel;
    public Image SelectImg;
    public Image HeadIconImg;
    public DOTweenAnimation IconTween;
    private void Awake()
    {
        Paint.RemoveComponents(transform);
        EmojiText.ChangeEmojiValue(transform);
        ItemOperateGovernment.RemovePartText(transform);
    }
}
