/*
 * Holds the map screen's references, set in the Inspector: background, scroll view, close button
 * and chapter list adapter.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapPanelCom : MonoBehaviour
{
    public Image BgImg;
    public ScrollRect MapListRootSRct;
    public Button CloseBtn;
    public UGUIListAdapter MapContent;

    void Awake()
    {
    }
}
