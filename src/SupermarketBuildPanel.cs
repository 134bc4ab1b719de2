/*
 * Supermarket build panel controller built on UIObject. It keeps its SupermarketBuildPanelCom view
 * in m_panel and tracks an unlocking flag, a first-time flag, a gem cost and a float time value of
 * 0.15.
 */
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SupermarketBuildPanel : UIObject
{
	public SupermarketBuildPanelCom m_panel;

	private float _time = 0.15f;

	private bool _isUnlocking;

	/// <summary>
	/// Starts true while _isUnlocking starts false, so a new panel begins as first-time and not
	/// unlocking.
	/// </summary>
	private bool _isFirst = true;

	private int _costGem;

	public SupermarketBuildPanel()
	{
	}

	public override void Init()
	{
	}

	private void InitView()
	{
	}

	private void UpdateInfo()
	{
	}

	private void UpdateProgress()
	{
	}

	private void InitEvent()
	{
	}

	private void closeUI()
	{
	}

	private void AdCb()
	{
	}

	private void GemPass()
	{
	}

	private void BuildSupermarket()
	{
	}

	private void UpdateSupermarketInfo(object[] param)
	{
	}

	private void Update()
	{
	}

	private void DestoryEvent()
	{
	}

	public override void Close()
	{
	}

	private void InspectGuide()
	{
	}
}
