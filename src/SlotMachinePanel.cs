/*
 * UIObject panel for a slot machine with three reel rollers (left, center and right), each with
 * its own list of images, plus two light groups and a coroutine handle for their animation. A spin
 * can go through a free callback or a cost callback, with the gem cost kept in a field. Reward
 * strings, a probability array, the chosen reward index and the prop to show are held as fields
 * between a spin and its result.
 */
using PririTo;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotMachinePanel : UIObject
{
	public SlotMachinePanelCom m_panel;

	private float _time;

	private double _cd;

	private bool _isClick;

	private List<Image> images_left;

	private List<Image> images_right;

	private List<Image> images_center;

	private UIRollerAnimManager uiRoller_left;

	private UIRollerAnimManager uiRoller_center;

	private UIRollerAnimManager uiRoller_right;

	private List<Image> lightGroup1;

	private List<Image> lightGroup2;

	private Coroutine lightAnim;

	private float lightAnimTime;

	private int _costGem;

	private string[] _rewards;

	private float[] _probability;

	private int _rewardIndex;

	private PropInfo _showRewardProp;

	public SlotMachinePanel()
	{
	}

	public override void Init()
	{
	}

	private void InitEvent()
	{
	}

	private void InitView()
	{
	}

	private void InitData()
	{
	}

	private IEnumerator LightAnim()
	{
		return null;
	}

	public void UpdateView(bool needRefresh = true)
	{
	}

	private void Update()
	{
	}

	private void OnSlotFreeCB()
	{
	}

	private void OnSlotCostCB()
	{
	}

	private void AddReward()
	{
	}

	private void AddProp(PropInfo info)
	{
	}

	private void PlayAction()
	{
	}

	private void TweenCB()
	{
	}

	private void OnResult()
	{
	}

	private void CloseUI()
	{
	}

	private void DestroyEvent()
	{
	}

	public override void Close()
	{
	}
}
