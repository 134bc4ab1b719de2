/*
 * A UIObject screen over a QuitPanelCom, with cancel, close and confirm handlers and an OnUpdate
 * hook.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class QuitPanel : UIObject
{
	public QuitPanelCom m_panel;

	public override void Init()
	{
	}

	private void OnClickCancel()
	{
	}

	private void OnUpdate()
	{
	}

	private void OnClickClose()
	{
	}

	private void OnClickConfirm()
	{
	}

	public override void Close()
	{
	}
}
