using System;
using System.Collections.Generic;
using DG.Tweening;
using PririTo;

/// <summary>
/// The workshop's unlock animation: it shows the items that unlock and, when it ends after
/// ANIM_SEC, runs what follows and closes.
/// </summary>
public class UIWorkShopUnlockAnim : UIObject
{
	public const float ANIM_SEC = 1f;

	public List<WorkShopItemModel> items;

	private Action onEnd;

	public UIWorkShopUnlockAnim()
	{
		uiLayer = eUILayer.Top;
	}

	public void Play(List<WorkShopItemModel> items, Action onEnd)
	{
		this.items = items;
		this.onEnd = onEnd;
	}

	public override void Init()
	{
		DOVirtual.DelayedCall(ANIM_SEC, () =>
		{
			onEnd();
			Mgr.uiMgr.Close(this, true);
		});
	}
}

/// <summary>
/// The workshop's speed-up animation, as the unlock one.
/// </summary>
public class UIWorkShopAccAnim : UIWorkShopUnlockAnim
{
}

/// <summary>
/// The boost reward screen.
/// </summary>
public class UIBoostRewardPanel : UIObject
{
}

/// <summary>
/// The screen that unlocks a coin boost at its price; the unlock takes effect as it opens.
/// </summary>
public class UICoinUnlockPanel : UIObject
{
	public df_1_bean model;

	private Action onUnlock;

	public void Show(df_1_bean model, Action onUnlock)
	{
		this.model = model;
		this.onUnlock = onUnlock;
	}

	public override void Init()
	{
		onUnlock();
	}
}
