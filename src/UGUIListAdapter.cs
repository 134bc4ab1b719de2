using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scrolling list whose cells are BaseItemAdapters. Its first child is the cell template, named
/// after the cell's adapter type; each item added gets a copy of it and an adapter of that type.
/// </summary>
public class UGUIListAdapter : MonoBehaviour
{
    public readonly List<BaseItemAdapter> items = new List<BaseItemAdapter>();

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
        }
    }

    /// <summary>
    /// Scrolls the ScrollRect so that the cell at index is at the top, as far as the list goes.
    /// </summary>
    public void SetScrllPosition(int index)
    {
        float pos = items.Count > 1 ? 1f - (float)index / (items.Count - 1) : 1f;
        GetComponent<ScrollRect>().verticalNormalizedPosition = Mathf.Clamp01(pos);
    }
}
