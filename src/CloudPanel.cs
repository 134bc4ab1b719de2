/*
 * A UIObject panel for scene transitions that stores left and right cloud in and out positions,
 * with public scene-in, scene-out and chapter-change entry points.
 */
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CloudPanel : UIObject
{
	public CloudPanelCom m_panel;

	private Vector3 leftCloudInPos;

	private Vector3 rightCloudInPos;

	private Vector3 leftCloudOutPos;

	private Vector3 rightCloudOutPos;

	private float ANIM_SEC;

	public override void Init()
	{
	}

	private void InitData()
	{
	}

	private void InitEvent()
	{
	}

	public void PlaySceneOut()
	{
	}

	public void PlaySceneIn()
	{
	}

	private void TakeToTopLayer()
	{
	}

	/// <summary>
	/// Declared async void, so callers cannot await its completion, and an exception thrown after
	/// its first await does not reach the caller.
	/// </summary>
	public async void PlaySceneChangeAnim(string chapterName, string chapterIconUrl, string chapterPlugin)
	{
	}

	public async void SceneChangeAnimOver()
	{
	}

	private void Update()
	{
	}

	private void OpenChest()
	{
	}

	private void DestroyEvent()
	{
	}

	public override void Close()
	{
	}

	public CloudPanel()
	{
	}
}
