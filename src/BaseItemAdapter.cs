using UnityEngine;

/// <summary>
/// One cell of a UGUIListAdapter list: it is set up on its object, shows the data at its index and
/// shows whether it is selected.
/// </summary>
public class BaseItemAdapter
{
    public GameObject m_gameObject;

    /// <summary>
    /// The cell's place in its list, from the last UpdateView.
    /// </summary>
    public int SelectIndex;

    public virtual void Init(GameObject Gobj)
    {
        m_gameObject = Gobj;
    }

    /// <summary>
    /// Whether the cell's object is shown.
    /// </summary>
    public bool IsOnShow()
    {
        return m_gameObject != null && m_gameObject.activeInHierarchy;
    }

    public virtual void UpdateView(int index, object param)
    {
        SelectIndex = index;
    }

    public virtual void SetSelect(bool isSelect)
    {
    }

    /// <summary>
    /// A tap on the cell.
    /// </summary>
    public virtual void OnClickItem()
    {
    }

    public virtual void Dispose()
    {
    }
}
