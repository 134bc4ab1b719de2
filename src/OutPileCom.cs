/// <summary>
/// A machine's out pile: ToSend hands what it holds to the next receiver, if it takes it; what
/// waits goes as soon as the receiver can take it.
/// </summary>
public class OutPileCom : BasePileCom
{
	public ReceiverCom target;

	private void Update()
	{
		ToSend();
	}

	public void ToSend()
	{
		if (val.currentNum <= 0 || target == null || !target.CanReceive())
		{
			return;
		}
		target.SetReceiveResNum(resType);
		target.Receive(val.currentNum, transform.position);
		val.currentNum = 0;
	}
}
