/*
 * A UIObject panel that holds its view component and lists of workshop item models and addition
 * infos.
 */
using System.Collections.Generic;
using PririTo;

public class WorkItemPanel : UIObject
{
	public WorkItemPanelCom m_panel;

	private List<WorkShopItemModel> _factionWSM;

	private List<WorkShopItemModel> _souvenirWSM;

	private List<AdditionInfo> _additionInfos;

	private List<WorkShopItemModel> _wsItems;
}
