/// <summary>
/// A machine's out pile: ToSend hands what it holds to the next receiver, if it takes it.
/// </summary>
public class OutPileCom : BasePileCom
{
	public ReceiverCom target;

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
