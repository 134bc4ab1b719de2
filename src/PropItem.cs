/*
 * Binds a PropInfo to a list cell. Init caches the PropItemCom on the cell's object. Each
 * UpdateView then writes the count as "X" plus the number, sets the icon from the item model and
 * tints the frame image by quality. Init must run before UpdateView, because UpdateView reads
 * m_panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PropItem : BaseItemAdapter
{
    public PropItemCom m_panel;
    private PropInfo propInfo;

    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
        m_panel = gameObject.GetComponent<PropItemCom>();
    }

    public override void UpdateView(int idx, object param)
    {
        base.UpdateView(idx, param);
        // The cast throws if param is not a PropInfo. A null param passes the cast and fails at
        // the Num read below.
        propInfo = (PropInfo)param;
        m_panel.NumTxt.text = "X" + propInfo.Num;
        ItemModel itemModel = ItemInfo.GetModel(propInfo.GetItemData());
        UITools.SetImageSprite(m_panel.IconImg, itemModel.Icon);

        // Each of the five qualities maps to a fixed hex tint. A quality outside these five leaves
        // the frame tint as the previous binding of this cell set it.
        if (itemModel.Quality == ItemQuality.White)
        {
            m_panel.PropItemImg.color = UITools.HexToColor("89A5A9");
        }
        if (itemModel.Quality == ItemQuality.Blue)
        {
            m_panel.PropItemImg.color = UITools.HexToColor("89FDFF");
        }
        if (itemModel.Quality == ItemQuality.Purple)
        {
            m_panel.PropItemImg.color = UITools.HexToColor("FFA7FF");
        }
        if (itemModel.Quality == ItemQuality.Orange)
        {
            m_panel.PropItemImg.color = UITools.HexToColor("FFD589");
        }
        if (itemModel.Quality == ItemQuality.Red)
        {
            m_panel.PropItemImg.color = UITools.HexToColor("FF8D99");
        }
    }

    public override void Dispose()
    { }
}
