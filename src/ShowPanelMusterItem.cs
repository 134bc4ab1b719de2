/*
 * List cell adapter that binds a ShowPanelMusterItemCom view to one PanelItemMusterInfo record
 * through its setup, refresh, selection and disposal overrides.
 */
using DG.Tweening;

using UnityEngine;

public class ShowPanelMusterItem : BaseItemAdapter
{
	public ShowPanelMusterItemCom m_panel;

	private PanelItemMusterInfo _panelItemMusterInfo;

	public override void Init(GameObject gameObject)
	{
	}

	public override void UpdateView(int index, object param)
	{
	}

	public override void SetSelect(bool isSelect)
	{
	}

	public override void Dispose()
	{
	}
}
