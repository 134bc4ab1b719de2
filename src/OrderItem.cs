using UnityEngine;

/// <summary>
/// One entry in the order list. This BaseItemAdapter keeps the OrderInfo it is currently showing.
/// </summary>
public class OrderItem : BaseItemAdapter
{
	public OrderItemCom m_panel;

	private OrderInfo orderInfo;

	public override void Init(GameObject gameObject)
	{
		m_panel = gameObject.GetComponent<OrderItemCom>();
	}

	/// <summary>
	/// param is untyped, so the list that calls this override and the override itself must agree on
	/// what param holds.
	/// </summary>
	public override void UpdateView(int idx, object param)
	{
		orderInfo = (OrderInfo)param;
		updateOrder = orderInfo;
		UpdateSliderView();
		status = orderInfo.WaitTime > 0 ? 2 : orderInfo.Progress < orderInfo.Value ? 3 : -1;
		m_panel.CostTextTxt.text = ((orderInfo.WaitTime + 59) / 60).ToString();
		SetStatus();
	}

	/// <summary>
	/// The row's state, from its order: -1 ready, 2 in its wait (gems end it, a gem a started
	/// minute), 3 short of its props (an ad or the gems take the warehouse's stock into it).
	/// </summary>
	public int status = -1;

	/// <summary>
	/// The order whose progress the slider shows.
	/// </summary>
	public OrderInfo updateOrder;

	public OrderInfo OrderInfo
	{
		get { return orderInfo; }
	}

	/// <summary>
	/// A ready row ends the order's wait; the cost shows only while there is one.
	/// </summary>
	public void SetStatus()
	{
		if (status == -1)
		{
			orderInfo.ClearWaitTime();
		}
		m_panel.CostTextTxt.gameObject.SetActive(status != -1);
	}

	public void UpdateSliderView()
	{
		m_panel.BarImg.fillAmount = updateOrder.Value <= 0 ? 0f : Mathf.Clamp01((float)updateOrder.Progress / updateOrder.Value);
	}

	/// <summary>
	/// The row shows no wait, or its wait again.
	/// </summary>
	public void RefreshNoView(bool noWait)
	{
		m_panel.TipsTxt.gameObject.SetActive(!noWait);
	}

	/// <summary>
	/// selectIndex defaults to -1, which is never a valid index into orderInfos. An omitted
	/// argument must not be used to index the array.
	/// </summary>
	public void UpdateSelectIcon(OrderInfo[] orderInfos, int selectIndex = -1)
	{
	}

	private void onClickSelectItem(int idx, bool canTouch)
	{
	}

	private void LeftBtnOnClickCB()
	{
	}

	private void RightBtnOnClickCB()
	{
	}

	private void AcceptBtnCB()
	{
	}

	private void RewardBtnCB()
	{
	}

	private void CancelBtnCB()
	{
	}

	public override void Dispose()
	{
	}

	public OrderItem()
	{
	}
}
