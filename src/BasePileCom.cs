using UnityEngine;

/// <summary>
/// A pile of props beside a machine: it counts what it has received.
/// </summary>
public class BasePileCom : ReceiverCom
{
	public int currentNum;

	public override void Receive(int num, Vector3 pos)
	{
		currentNum += num;
	}

	public override bool CanReceive()
	{
		return true;
	}
}
