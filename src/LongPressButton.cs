/*
 * A Button whose click is driven by a repeat timer. Update re-sends the click at intervals while
 * its timing window is open, and the onClick listener added in Awake runs MethodCallBack and plays
 * AudioNameStr.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LongPressButton : Button
{
	protected override void Awake()
	{
		base.Awake();
		base.onClick.AddListener(delegate()
		{
			this.OnClickInvoke();
		});
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		// A real click passes on only once timeLongPress seconds have gone by since PressTime.
		if (Time.time - this.PressTime >= this.timeLongPress)
		{
			base.OnPointerClick(eventData);
		}
	}

	public void OnClickInvoke()
	{
		if (this.MethodCallBack != null)
		{
			this.MethodCallBack.Invoke();
		}
		if (!string.IsNullOrEmpty(this.AudioNameStr))
		{
			Mgr.audioMgr.PlaySound(this.AudioNameStr, 1f, false);
		}
	}

	private void Update()
	{
		if (this.isPointerDown && !this.IsInteractable())
		{
			return;
		}
		if (this.TrigerEvtTime < Time.time)
		{
			return;
		}
		if (Time.time - this.PressTime >= this.timeLongPress)
		{
			// PressTime is pushed 0.15 s ahead, so with the 0.2 s threshold the next repeat comes
			// 0.35 s later.
			this.PressTime = Time.time + 0.15f;
			base.OnPointerClick(new PointerEventData(EventSystem.current));
		}
	}

	protected override void OnDestroy()
	{
		base.onClick.RemoveAllListeners();
		this.Obj = null;
		base.OnDestroy();
	}

	public GameObject Obj;

	private float timeLongPress = 0.2f;

	private float TrigerEvtTime;

	private float PressTime;

	private bool isPointerDown;

	private float timePointerDown;

	public UnityEvent MethodCallBack;

	public string AudioNameStr;

	private DOTweenAnimation tween;
}
