using System.Collections.Generic;
using PririTo;

public class WorkShopPanel : UIObject
{
	public WorkShopPanelCom m_panel;

	private float _time;

	private List<WorkShopItemModel> _disModels;

	private List<WorkShopItemModel> _NomarlModels;

	private WorkShopMenu DiscountNode;

	private WorkShopMenu NomarlNode;

	private CostRes _cost;

	public override void Init()
	{
	}

	private void InitView()
	{
	}

	private void InitEvent()
	{
	}

	private void GemRefresh()
	{
	}

	private void UpdateView()
	{
	}

	private void RefreshUI(object[] param)
	{
	}

	private void CloseUI()
	{
	}

	private void Refresh()
	{
	}

	private void UpdateTime()
	{
	}

	private void Update()
	{
	}

	private void DestoryEvent()
	{
	}

	/// <summary>
	/// Declared async void, so callers cannot await it and exceptions it throws do not reach them.
	/// </summary>
	private async void InspectGuide(object[] param = null)
	{
	}

	public override void Close()
	{
	}

	public WorkShopPanel()
	{
	}
}
