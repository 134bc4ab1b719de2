/*
 * UI object that links its SupermarketPanelCom view with manager and menu model state, plus a
 * float time field.
 */
using System.Collections.Generic;
using PririTo;
using UnityEngine;

public class SupermarketPanel : UIObject
{
	public SupermarketPanelCom m_panel;

	private ManagerModel _managerModel;

	private List<MenuModel> _models;

	private float _time;
}
