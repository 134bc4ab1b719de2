/*
 * A UIObject screen holding an ADPanelCom, with close and reward click handlers.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class ADPanel : UIObject
{
	public ADPanelCom m_panel;

	public override void Init()
	{
	}

	private void OnClickClose()
	{
	}

	private void OnClickReward()
	{
	}

	public override void Close()
	{
	}
}
