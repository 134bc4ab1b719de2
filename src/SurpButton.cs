using DG.Tweening;
using MoreMountains.NiceVibrations;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// These methods are overrides of Button, so Button's own Awake, OnEnable, OnDestroy and
/// OnPointerClick run only if they are called through base.
/// </summary>
public class SurpButton : Button
{
	public GameObject Obj;

	public Text Title;

	public string AudioName;

	public HapticTypes hapticTypes;

	public float TrigerEvtTime;

	public float ChangePer;

	public ActionType AnimationType;

	private Color _localColor;

	private Vector3 _localV3;

	private float PressTime;

	private bool _isPressed;

	private float _acceptTime;

	private bool _isAccept;

	private bool _stopClick;

	public Action onClickDisModel;

	/// <summary>
	/// The machine type the button acts for.
	/// </summary>
	public eMachineType type;

	/// <summary>
	/// A jump button: the id and index of the place it leads to and its screen. A tap is reported
	/// under the last name (the first is the iOS build's).
	/// </summary>
	public int jumpId;

	public int jumpIndex;

	public string jumpPanel;

	public void Init(int id, int index, string panel, string iosReport, string report)
	{
		jumpId = id;
		jumpIndex = index;
		jumpPanel = panel;
		onClick.AddListener(() => Mgr.analyMgr.SendUIClickDot(report, panel));
	}

	public void AddClicklistener(Action cb)
	{
		onClick.AddListener(cb.Invoke);
	}

	protected override void Awake()
	{
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
	}

	public void TriggerClick()
	{
	}

	public void StopClick()
	{
	}

	private void PlayAudio()
	{
	}

	private void Update()
	{
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDestroy()
	{
	}
}
