/*
 * List cell adapter that pairs a ShowPanelItemCom view with one PanelItemInfo record, overriding
 * the BaseItemAdapter hooks for setup, refresh, selection and disposal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShowPanelItem : BaseItemAdapter
{
	public ShowPanelItemCom m_panel;

	private PanelItemInfo _panelItemInfo;

	public override void Init(GameObject gameObject)
	{
	}

	public override void UpdateView(int index, object param)
	{
	}

	public override void SetSelect(bool isSelect)
	{
	}

	private void BuildBtnCB()
	{
	}

	private void JumpBtnCB()
	{
	}

	public override void Dispose()
	{
	}
}
