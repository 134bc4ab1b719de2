using UnityEngine;

/// <summary>
/// One cell of a UGUIListAdapter list: it is set up on its object, shows the data at its index and
/// shows whether it is selected.
/// </summary>
public class BaseItemAdapter
{
    public virtual void Init(GameObject Gobj)
    {
    }

    public virtual void UpdateView(int index, object param)
    {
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
