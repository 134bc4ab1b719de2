using UnityEngine;
using DG.Tweening;
public class OffLineMan : MonoBehaviour
{
    public SpriteRenderer Left;
    public SpriteRenderer Right;
    public SpriteRenderer Body;

    /// <summary>
    /// How many offline managers the player has: the one the shop sells, or none.
    /// </summary>
    public int Value => DataStatic.shop.shopInfo.hasOfflineManager ? 1 : 0;

    private void Awake()
    {
    }

    public void SetOrderLayer(int layerOrder) {
        // The side sprites sit one order above Body so they always draw in front; e.g. 10 puts
        // Body at 10 and the sides at 11.
        Left.sortingOrder = layerOrder + 1;
        Right.sortingOrder = layerOrder + 1;
        Body.sortingOrder = layerOrder;
    }

    public void AnimAlpha(float from, float to, float sec) {
        // Stops running fades so a new call does not compete with an earlier tween.
        DOTween.Kill(Left);
        DOTween.Kill(Right);
        DOTween.Kill(Body);
        // 创建一个初始颜色
        Color initialColor = GetComponent<MeshRenderer>().material.color;
        initialColor.a = from;

        // 创建一个最终颜色，这里我们只改变 alpha 值
        Color finalColor = new Color(initialColor.r, initialColor.g, initialColor.b, to);

        GetComponent<MeshRenderer>().material.color = initialColor;
        var array = GetComponentsInChildren<SpriteRenderer>();
        foreach (var item in array)
        {
            // Each child sprite starts from the material's RGB at alpha "from", then fades to
            // "to".
            item.color = initialColor;
            // 使用 DOTween 的 DOColor 方法进行渐变变化
            item.DOColor(finalColor, sec);
        }
    }
}
