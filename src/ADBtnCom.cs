using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;


public class ADBtnCom : MonoBehaviour
{
	public SurpButton Btn;

	public Image WaitImg;

	public Image CouponImg;

	public Image ReadyImg;

	public Sprite CouponBgImg;

	public Sprite NomalBgImg;

	public Image LightGobj;

	/// <summary>
	/// This stays null until something assigns it, so any call to it has to allow for null.
	/// </summary>
	public Action OnClickCB;

	public bool isClose;

	public Button couponBubble;

	private string _title;

	private AdBtnState _state;

	public void Awake()
	{
	}

	public void Start()
	{
	}

	private void OnRewardVideoReady(object[] args)
	{
	}

	private void UpdateBtnState()
	{
	}

	private void UpdateBtn()
	{
	}

	/// <summary>
	/// Whether the button waits for an ad to load, and until when.
	/// </summary>
	public bool isLoading;

	public float loadingUntil;

	public void StopLoading()
	{
		isLoading = false;
	}

	public void startLoading(float seconds)
	{
		isLoading = true;
		loadingUntil = Time.time + seconds;
	}

	/// <summary>
	/// A click on the button calls cb.
	/// </summary>
	public void SetListener(Action cb)
	{
		OnClickCB = cb;
		Btn.onClick.AddListener(() => OnClickCB());
	}

	public void SetTitle(string title)
	{
	}

	private void OnClickCouponBubble()
	{
	}

	public void OnDestroy()
	{
	}
}
