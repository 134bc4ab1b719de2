using UnityEngine;

/// <summary>
/// Told when the UI asks to close the screen that holds g (a click on the mask).
/// </summary>
public interface IUICallBack
{
	void OnClose(GameObject g, bool force);
}
