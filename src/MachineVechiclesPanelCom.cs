/*
 * Holds the widgets that MachineVechiclesPanel reaches through m_panel: close button, titles,
 * machine and vechicles tab buttons with icons, a scroll view, and separate nodes and list
 * adapters for machines, vechicles and managers.
 */
using UnityEngine;
using UnityEngine.UI;
public class MachineVechiclesPanelCom : MonoBehaviour
{
	public Button CloseBtn;
	public Text TitleTxt;
	public Image BgImg;
	public LayoutGroup BtnsLygp;
	public Button VechiclesBtn;
	public Button MachineBtn;
	public Image ViewPortImg;
	public Image ManagersImg;
	public ScrollRect ScollRectSRct;
	public LayoutGroup ContentLygp;
	public Image TitleImg;
	public Image MachineIconImg;
	public Text MachineTitleTxt;
	public Image VechiclesIconImg;
	public Text VechiclesTitleTxt;
	public GameObject MachineNode;
	public GameObject VechiclesNode;
	public UGUIListAdapter MachineList;
	public UGUIListAdapter VechiclesList;
	public UGUIListAdapter ManagerList;
}
