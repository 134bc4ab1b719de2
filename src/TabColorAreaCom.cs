/*
 * Makes a row of buttons act as tabs: buttons[i] shows tabs[i], so tabs needs at least as many
 * entries. Clicking sets currentIndex and recolors every button, leaving only the selected tab
 * shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabColorAreaCom : MonoBehaviour
{
	public Color selectColor;

	public Color unSelectColor;

	public List<Button> buttons;

	public List<GameObject> tabs;

	public int currentIndex;

	private void Awake()
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			AddButtonListener(buttons[i], OnClickButton, i);
		}
		RefreshColors();
	}

	private void RefreshColors()
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			if (i == currentIndex)
			{
				buttons[i].image.color = selectColor;
				tabs[i].SetActive(value: true);
			}
			else
			{
				buttons[i].image.color = unSelectColor;
				tabs[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// para is passed per call, so each listener keeps its own index rather than the loop's last
	/// value.
	/// </summary>
	public void AddButtonListener<T>(Button btn, Action<T> action, T para)
	{
		if (btn != null)
		{
			btn.onClick.AddListener(delegate
			{
				action(para);
			});
		}
	}

	private void OnClickButton(int i)
	{
		currentIndex = i;
		RefreshColors();
	}
}
