/*
 * Binds a PropInfo to a reusable cell that shows an icon and a count. Items flagged
 * IsTargetedByScale keep the sprite's native size, and when the model is fixed they size the
 * layout group from the model's SizeX and SizeY. All other items use a 100 by 100 icon and
 * container with the layout group off. The count text is shown only below 10000.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class PropItem2 : BaseItemAdapter
{
    public PropItem2Com m_panel;
    private PropInfo propInfo;

    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
        m_panel = gameObject.GetComponent<PropItem2Com>();
    }

    public override void UpdateView(int index, object param)
    {
        base.UpdateView(index, param);
        propInfo = (PropInfo)param;
        ItemModel model = ItemInfo.GetModel(propInfo.GetItemData());
        UITools.SetImageSprite(m_panel.IconImg, model.Icon);

        if (propInfo.IsTargetedByScale)
        {
            if (m_panel.AutoSetColor)
            {
                UITools.SetGameObjectColor(model.Quality, m_panel.IconImg.gameObject, false);
            }

            UITools.ReSetImageNativeSize(m_panel.IconImg);

            if (model.IsTargetByFixed)
            {
                m_panel.PropItem2Lygp.enabled = true;
                // A zero-duration tween applies SizeX and SizeY from the model. When it completes,
                // the layout object is shown.
                Tweener tweener = m_panel.PropItem2Lygp.GetComponent<RectTransform>().DOSizeDelta(new Vector2(model.SizeX, model.SizeY), 0f);
                tweener.onComplete = () =>
                {
                    GameExtension.SetActive(m_panel.PropItem2Lygp.gameObject, true);
                };
            }
            else
            {
                // Resets the container to 100 by 100, so a size applied for a fixed item in an
                // earlier binding of this cell does not carry over.
                m_panel.PropItem2Lygp.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                m_panel.PropItem2Lygp.enabled = false;
            }
        }
        else
        {
            if (m_panel.AutoSetColor)
            {
                UITools.SetGameObjectColor(model.Quality, m_panel.IconImg.gameObject, true);
            }
            UITools.SizeDelta_X_Y(m_panel.IconImg.rectTransform, 100f, 100f);
            m_panel.PropItem2Lygp.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            m_panel.PropItem2Lygp.enabled = false;
        }
        // With Num 9999 the text reads "x9999". At 10000 or more the text object is hidden
        // instead.
        if (propInfo.Num < 10000)
        {
            GameExtension.SetActive(m_panel.ItemNumTxt.gameObject, true);
            m_panel.ItemNumTxt.text = "x" + propInfo.Num;
        }
        else
        {
            GameExtension.SetActive(m_panel.ItemNumTxt.gameObject, false);
        }
    }

    public override void Dispose()
    { }
}
