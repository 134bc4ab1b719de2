using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the snapping lists: the ScrollRect on its object and the content it moves. Item i of the
/// content's children stands at normalized position i / (children - 1).
/// </summary>
public class ScrollLimiterRect : MonoBehaviour
{
	public ScrollRect ScrollRect { get; private set; }

	public RectTransform ActivedContent
	{
		get
		{
			return this.ScrollRect.content;
		}
	}

	public virtual void Awake()
	{
		this.ScrollRect = base.GetComponent<ScrollRect>();
		// A view sets no content: the list moves its first child.
		if (this.ScrollRect.content == null)
		{
			this.ScrollRect.content = base.transform.GetChild(0) as RectTransform;
		}
		this.Init();
	}

	protected virtual void Init()
	{
	}

	protected virtual void Update()
	{
	}

	/// <summary>
	/// Index of the item at the given normalized position, or the position of an item.
	/// </summary>
	protected int IndexAt(float normalized)
	{
		return Mathf.RoundToInt(normalized * Mathf.Max(1, this.ActivedContent.childCount - 1));
	}

	/// <summary>
	/// The move's ends are taken when it starts, from the items the content holds then.
	/// </summary>
	public Tween DOLocalMoveIndex(int index, float duration, Action onComplete)
	{
		float? from = null;
		float to = 0f;
		return DOVirtual.Float(0f, 1f, duration, k =>
		{
			if (from == null)
			{
				from = this.ScrollRect.horizontalNormalizedPosition;
				to = (float)index / Mathf.Max(1, this.ActivedContent.childCount - 1);
			}
			this.ScrollRect.horizontalNormalizedPosition = Mathf.LerpUnclamped(from.Value, to, k);
		}).SetTarget(this).OnComplete(() => onComplete?.Invoke());
	}
}
