/*
 * A list row that shows a picture. UpdateView expects a Sprite as its parameter and sets it on
 * PicIconImg; a null or non-Sprite parameter leaves the old image.
 */
using UnityEngine;

public class PicNode : BaseItemAdapter
{
    public PicNodeCom m_panel ;
    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
        m_panel = gameObject.GetComponent<PicNodeCom>();
    }

    public override void UpdateView(int index, object param)
    {
        var sprite = param as Sprite;
        if (m_panel.PicIconImg != null)
        {
            if (sprite != null) m_panel.PicIconImg.sprite = sprite;
        }
    }
    public override void Dispose()
    {
    }
}
