/*
 * A list item adapter that holds its view component and a list of workshop item models.
 */
using System.Collections.Generic;

public class WorkShopMenu : BaseItemAdapter
{
	public WorkShopMenuCom m_panel;

	private List<WorkShopItemModel> _models;
}
