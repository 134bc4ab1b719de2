/*
 * Statistics panel controller built on UIObject. It keeps its StatisticsPanelCom view in m_panel
 * and owns a list of StatisticsLineCom rows. Its helpers pair two MachineModel values and turn a
 * BigInteger income into a per-log string.
 */
using System.Collections.Generic;
using System.Numerics;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class StatisticsPanel : UIObject
{
	public StatisticsPanelCom m_panel;

	/// <summary>
	/// Starts as an empty list rather than null, so rows can be added without a null check.
	/// </summary>
	private List<StatisticsLineCom> statisticsLines = new List<StatisticsLineCom>();

	public override void Init()
	{
	}

	private void InitData()
	{
	}

	private void AddEvents()
	{
	}

	private void RemoveEvents()
	{
	}

	private void OnClickCloseBtn()
	{
	}

	public override void Close()
	{
	}

	private void RefreshLayout()
	{
	}

	private (MachineModel, MachineModel) GetHighestAndLowest()
	{
		return default((MachineModel, MachineModel));
	}

	private void SetEfficiency(MachineModel model, bool Highest)
	{
	}

	private string GetPerLogIncome(BigInteger income)
	{
		return null;
	}
}
