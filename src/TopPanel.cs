/*
 * UI object holding its TopPanelCom view, an init flag, a target Transform and a tips-shown flag.
 */
using PririTo;
using UnityEngine;

public class TopPanel : UIObject
{
	public TopPanelCom m_panel;

	private bool isInit;

	private Transform _targetTf;

	private bool _tipsIsShow;
}
