/*
 * A UIObject panel that keeps its VipNoAdPanelCom view in m_panel and a ShopItemInfo, and
 * overrides Init and Close.
 */
using System;
using PririTo;
using UnityEngine;
using Object = UnityEngine.Object;

public class VipNoAdPanel : UIObject
{
	public VipNoAdPanelCom m_panel;

	private ShopItemInfo itemInfo;

	public override void Init()
	{
	}

	private void InitView()
	{
	}

	private void InitEvent()
	{
	}

	private void Buy()
	{
	}

	private void CloseUI()
	{
	}

	private void RemoveEvent()
	{
	}

	public override void Close()
	{
	}
}
