/*
 * A UIObject panel that holds its view component together with timer, unlocking, first-time and
 * gem-cost state.
 */
using PririTo;

public class WorkShopBuildPanel : UIObject
{
	public WorkShopBuildPanelCom m_panel;

	private float _time;

	private bool _isUnlocking;

	private bool _isFirst;

	private int _costGem;
}
