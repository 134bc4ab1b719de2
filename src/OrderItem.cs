using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// One entry in the order list. This BaseItemAdapter keeps the OrderInfo it is currently showing.
/// </summary>
[Token(Token = "0x2000362")]
public class OrderItem : BaseItemAdapter
{
	[Token(Token = "0x400136E")]
	[FieldOffset(Offset = "0x30")]
	public OrderItemCom m_panel;

	[Token(Token = "0x400136F")]
	[FieldOffset(Offset = "0x38")]
	private OrderInfo orderInfo;

	[Token(Token = "0x60013C1")]
	[Address(RVA = "0x705E4C", Offset = "0x705E4C", VA = "0x705E4C", Slot = "5")]
	public override void Init(GameObject gameObject)
	{
		m_panel = gameObject.GetComponent<OrderItemCom>();
	}

	/// <summary>
	/// param is untyped, so the list that calls this override and the override itself must agree on
	/// what param holds.
	/// </summary>
	[Token(Token = "0x60013C2")]
	[Address(RVA = "0x706138", Offset = "0x706138", VA = "0x706138", Slot = "6")]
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
	[Token(Token = "0x60013C3")]
	[Address(RVA = "0x707610", Offset = "0x707610", VA = "0x707610")]
	public void UpdateSelectIcon(OrderInfo[] orderInfos, int selectIndex = -1)
	{
	}

	[Token(Token = "0x60013C4")]
	[Address(RVA = "0x707864", Offset = "0x707864", VA = "0x707864")]
	private void onClickSelectItem(int idx, bool canTouch)
	{
	}

	[Token(Token = "0x60013C5")]
	[Address(RVA = "0x707968", Offset = "0x707968", VA = "0x707968")]
	private void LeftBtnOnClickCB()
	{
	}

	[Token(Token = "0x60013C6")]
	[Address(RVA = "0x707AA0", Offset = "0x707AA0", VA = "0x707AA0")]
	private void RightBtnOnClickCB()
	{
	}

	[Token(Token = "0x60013C7")]
	[Address(RVA = "0x707BE8", Offset = "0x707BE8", VA = "0x707BE8")]
	private void AcceptBtnCB()
	{
	}

	[Token(Token = "0x60013C8")]
	[Address(RVA = "0x7085C4", Offset = "0x7085C4", VA = "0x7085C4")]
	private void RewardBtnCB()
	{
	}

	[Token(Token = "0x60013C9")]
	[Address(RVA = "0x70875C", Offset = "0x70875C", VA = "0x70875C")]
	private void CancelBtnCB()
	{
	}

	[Token(Token = "0x60013CA")]
	[Address(RVA = "0x708BA4", Offset = "0x708BA4", VA = "0x708BA4", Slot = "8")]
	public override void Dispose()
	{
	}

	[Token(Token = "0x60013CB")]
	[Address(RVA = "0x708C4C", Offset = "0x708C4C", VA = "0x708C4C")]
	public OrderItem()
	{
	}
}
