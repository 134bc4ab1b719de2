using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI references for ShopPanel. TabComp holds the six category tabs, and InspectGuide indexes
/// TabList.
/// </summary>
public class ShopPanelCom : MonoBehaviour
{
    public Button CloseBtn;

    public UGUITabButton TabList;

    public GameObject ContentPanel;

    public ScrollRect BuyboxScrollRect;

    public UGUIRootListAdapter RootShopList;

    public UGUITabButton TabComp;

    public Text TipsTxt;

    public GameObject TipsTimeText;

    public GameObject HelpBtn;
}
