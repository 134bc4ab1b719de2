using UnityEngine;
using UnityEngine.UI;

public static class Extend
{
	/// <summary>
	/// Writes the value into every Text under the object, itself included.
	/// </summary>
	public static void SetValueToAllComponentChildren(GameObject root, string value)
	{
		foreach (var text in root.GetComponentsInChildren<Text>(true))
		{
			text.text = value;
		}
	}
}
