using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scrolling list whose cells are BaseItemAdapters. Its first child is the cell template, named
/// after the cell's adapter type; each item added gets a copy of it and an adapter of that type,
/// and a tap on the copy is a tap on its cell.
/// A list with no template keeps only the data of its cells.
/// </summary>
public class UGUIListAdapter : MonoBehaviour
{
    public readonly List<BaseItemAdapter> items = new List<BaseItemAdapter>();

    public ScrollRect _scrollRect;

    /// <summary>
    /// The data of the cells, in order, and the selected cell (-1 for none).
    /// </summary>
    public readonly List<object> datas = new List<object>();

    public int selected = -1;

    /// <summary>
    /// A tap on a cell: the index selected before and the one tapped. ScrollOver: the list's scroll
    /// has come to its end.
    /// </summary>
    public Action<int, int> OnItemClick;

    public Action ScrollOver;

    private readonly ListItemClick itemClick = new ListItemClick();

    /// <summary>
    /// The space between the cells. Nothing is drawn here, so the cells' grid and how they shrink off
    /// the centre change nothing.
    /// </summary>
    public Vector2 spacing;

    public void SetGridColsAndRows(int cols, int rows)
    {
    }

    public void SetShrinkDistance()
    {
    }

    /// <summary>
    /// The snapping scroll the list lies in moves to the page, one cell a page, at once.
    /// </summary>
    public void GoToPage(int page)
    {
        GetComponentInParent<ScrollLimiterList>().DOLocalMoveIndex(page, 0f, null);
    }

    /// <summary>
    /// A tap on the cell at index: the cell hears it, it becomes the selected one, and OnItemClick
    /// hears the one selected before and it.
    /// </summary>
    public void OnClickItem(int index)
    {
        int old = selected;
        selected = index;
        items[index].OnClickItem();
        OnItemClick?.Invoke(old, index);
    }

    /// <summary>
    /// What the last tap picked, as the list's owner tells it.
    /// </summary>
    public ListItemClick ItemClick()
    {
        return itemClick;
    }

    public void AddItems(IList datas)
    {
        var template = transform.GetChild(0).gameObject;
        template.SetActive(false);
        var type = Type.GetType(template.name);
        foreach (var data in datas)
        {
            var go = Instantiate(template, transform);
            go.SetActive(true);
            var item = (BaseItemAdapter)Activator.CreateInstance(type);
            item.Init(go);
            item.UpdateView(items.Count, data);
            items.Add(item);
            go.AddComponent<UGUIEventTriggerCom>().onPointerClick = () => OnClickItem(items.IndexOf(item));
        }
    }

    /// <summary>
    /// Scrolls the ScrollRect so that the cell at index is at the top, as far as the list goes.
    /// </summary>
    public void SetScrollPosition(int index)
    {
        float pos = items.Count > 1 ? 1f - (float)index / (items.Count - 1) : 1f;
        GetComponent<ScrollRect>().verticalNormalizedPosition = Mathf.Clamp01(pos);
    }

    /// <summary>
    /// The list starts empty.
    /// </summary>
    public void Init(int count)
    {
        RefreshData(0);
    }

    public void AddData(object data)
    {
        datas.Add(data);
        if (transform.childCount > 0)
        {
            AddItems(new[] { data });
        }
    }

    public void RemoveData(int index)
    {
        datas.RemoveAt(index);
        if (index < items.Count)
        {
            items[index].Dispose();
            items.RemoveAt(index);
            Destroy(transform.GetChild(index + 1).gameObject);
        }
    }

    /// <summary>
    /// The cells are filled anew: they are cleared for the caller to add again.
    /// </summary>
    public void RefreshData(int type)
    {
        for (int i = datas.Count - 1; i >= 0; i--)
        {
            RemoveData(i);
        }
    }

    /// <summary>
    /// The list shows these data, in place of what it showed.
    /// </summary>
    public void SetData(IList datas)
    {
        RefreshData(0);
        foreach (var data in datas)
        {
            AddData(data);
        }
    }

    /// <summary>
    /// The cells go: the list is left empty.
    /// </summary>
    public void Dispose()
    {
        RefreshData(0);
    }

    /// <summary>
    /// Each cell shows its data again.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].UpdateView(i, datas[i]);
        }
    }
}
