using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The supermarket's forklift: sent for by a click on the supermarket, it greets the supermarket's
/// manager and hands the click on.
/// </summary>
public class SupermarketForkliftCom : MonoBehaviour
{
    public PotatoManagerCom manager;

    public void init(PotatoManagerCom m, UnityAction cb)
    {
        manager = m;
        m.ShowBubble();
        cb();
    }
}
