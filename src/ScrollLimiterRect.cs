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

	public Tween DOLocalMoveIndex(int index, float duration, Action onComplete)
	{
		float to = (float)index / Mathf.Max(1, this.ActivedContent.childCount - 1);
		return DOTween.To(() => this.ScrollRect.horizontalNormalizedPosition, x => this.ScrollRect.horizontalNormalizedPosition = x, to, duration).SetTarget(this).OnComplete(() => onComplete?.Invoke());
	}
}
