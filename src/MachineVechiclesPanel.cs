/*
 * A UIObject subclass that keeps a MachineVechiclesPanelCom as its widget set, plus the _isLeft
 * and _isFirst flags, item, muster and manager lists, and a forklift id. Every method body here is
 * empty, so each call returns without effect.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MachineVechiclesPanel : UIObject
{
	public override void Init()
	{
	}
	public void InitView(int ForkliftId)
	{
	}
	private void InitEvent()
	{
	}
	private void JumpToVechiclesPanel(object param)
	{
	}
	private void UpdateMenu(bool isLeft)
	{
	}
	private void InspectGuide()
	{
	}
	private void JumpTo(int index)
	{
	}
	private void JumpToMachinePanel(object[] param)
	{
	}
	private void UpdateMachineBuildInfo(object param)
	{
	}
	private void MachineBtnCB()
	{
	}
	private void VechiclesBtnCB()
	{
	}
	private void CloseBtnCB()
	{
	}
	private void DestroyEvent()
	{
	}
	/// <summary>
	/// Static and public, so it can be called without an instance.
	/// </summary>
	public static void OpenMachineVechiclePanleByForkliftId(int ForkliftId)
	{
	}
	public override void Close()
	{
	}
	public MachineVechiclesPanelCom m_panel;
	private bool _isLeft;
	private bool _isFirst;
	private List<PanelItemInfo> _infos;
	private List<PanelItemMusterInfo> _musterInfos;
	private List<ManagerModel> _managers;
	private int _forkliftId;
}
