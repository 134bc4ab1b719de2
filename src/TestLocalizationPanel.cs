/*
 * UI object whose only state is its TestLocalizationPanelCom view reference.
 */
using PririTo;
using UnityEngine;

public class TestLocalizationPanel : UIObject
{
	public TestLocalizationPanelCom m_panel;
}
