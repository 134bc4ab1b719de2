using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScrollLimiterList : ScrollLimiterRect
{
	public int CenterIndex { get; protected set; }

	public int ItemCount
	{
		get
		{
			return this.itemCount;
		}
		set
		{
			this.itemCount = value;
		}
	}

	public override void Awake()
	{
		base.Awake();
	}

	protected override void Init()
	{
		this.UpdateAnchoredPositionList();
		this.ItemCount = this.itemCount;
		// Unrestricted movement lets the content move past both ends.
		base.ScrollRect.movementType = ScrollRect.MovementType.Unrestricted;
	}

	protected void UpdateAnchoredPositionList()
	{
	}

	[EditorButton]
	public void Select(int index)
	{
		this.Select(index, null);
	}

	public void Select(int index, Action onComplete)
	{
		Action onFinally = null;
		if (onComplete != null)
		{
			onFinally = delegate()
			{
				onComplete();
			};
		}
		// The move always takes 0.8s; with no onComplete, null is passed on.
		this.DOLocalMoveIndex(index, 0.8f, onFinally);
	}

	/// <summary>
	/// The list stops at the item: it moves there as Select does, then tells onBreak where it
	/// stopped.
	/// </summary>
	public Tween BreakAtIndex(int index)
	{
		return this.DOLocalMoveIndex(index, 0.8f, delegate()
		{
			this.onBreak?.Invoke(index);
		});
	}

	public int GetCenterItem()
	{
		// A Lerp with t of 0 returns its first argument: the item at the horizontal position.
		int num = base.IndexAt(Mathf.Lerp(base.ScrollRect.horizontalNormalizedPosition, base.ScrollRect.verticalNormalizedPosition, 0f));
		Debug.LogWarning(num);
		return num;
	}

	protected override void Update()
	{
		base.Update();
		ScrollRect scrollRect = base.ScrollRect;
		// With t of 0 this is the horizontalNormalizedPosition, as an item index.
		int num = base.IndexAt(Mathf.Lerp(scrollRect.horizontalNormalizedPosition, scrollRect.verticalNormalizedPosition, 0f));
		if (this.CenterIndex != num)
		{
			Action<int, int> action = this.onCenterItemChanged;
			if (action != null)
			{
				// The callback gets the new index first, then the old one, before CenterIndex is
				// updated.
				action(num, this.CenterIndex);
			}
			this.CenterIndex = num;
		}
	}

	public int defaultSelect = -1;

	public GameObject Item;

	[SerializeField]
	private int itemCount = 5;

	private bool Initial;

	private List<Vector2> anchoredPositionList = new List<Vector2>();

	public Action<int, int> onCenterItemChanged;

	public Action<int> onBreak;
}
