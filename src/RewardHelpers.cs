using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// A wheel spin over a list.
/// </summary>
public static class CommonFunction
{
    /// <summary>
    /// The list turns as a wheel for sec seconds, slowing down: step by step its first item goes to
    /// its end, once round, so it stops as it began.
    /// </summary>
    public static Tween SpinWheel<T>(List<T> list, float sec)
    {
        int turned = 0;
        return DOVirtual.Float(0f, list.Count, sec, v =>
        {
            for (; turned < (int)v; turned++)
            {
                list.Add(list[0]);
                list.RemoveAt(0);
            }
        });
    }
}

/// <summary>
/// The reward box's list on its snapping scroll: once initialized, a stop of the scroll at the list's
/// last cell ends the list's scroll (ScrollOver). Nothing is drawn here, so the layout takes no effect.
/// </summary>
public class ScrollEffectUtil
{
    private readonly ScrollLimiterList scroll;
    private readonly UGUIListAdapter list;

    public ScrollEffectUtil(ScrollLimiterList scroll, LayoutGroup layout, UGUIListAdapter list)
    {
        this.scroll = scroll;
        this.list = list;
    }

    public void Initialize()
    {
        scroll.onBreak = index =>
        {
            if (index >= list.datas.Count - 1)
            {
                list.ScrollOver?.Invoke();
            }
        };
    }
}

public static class AuxUtil
{
    public static class Rarity
    {
        /// <summary>
        /// A rarity from min to max, each as likely.
        /// </summary>
        public static int Random(int min, int max)
        {
            return UnityEngine.Random.Range(min, max + 1);
        }
    }
}

public static class ProbabilityHelper
{
    /// <summary>
    /// The weights of the qualities for a roll of at least floor: the box's weights (37, 30, 20, 10,
    /// 3) from floor up, none below it.
    /// </summary>
    public static int[] GetArray(ItemQuality floor)
    {
        int[] weights = { 37, 30, 20, 10, 3 };
        int[] array = new int[weights.Length];
        for (int i = (int)floor; i < array.Length; i++)
        {
            array[i] = weights[i - (int)floor];
        }
        return array;
    }
}

/// <summary>
/// What a tap on a list picked, as its owner tells it: the page, the item type and the count (-1:
/// none told).
/// </summary>
public class ListItemClick
{
    public int page;
    public ItemType type;
    public int num;

    public void Set(int page, ItemType type, int num)
    {
        this.page = page;
        this.type = type;
        this.num = num;
    }
}

/// <summary>
/// The reward box's choice popup and its tip over the tutorial: nothing here opens the popup, and
/// the tip has no view.
/// </summary>
public class RandomBoxSelectChoice : PririTo.UIObject
{
}

public class TipsOnThePanel : PririTo.UIObject
{
}
