/*
 * Carries one machine's settings as a protobuf-net contract, in which each field is read and
 * written by its tag number, not its name, so changing a tag breaks data already saved.
 */
using System;
using ProtoBuf;
using Object = UnityEngine.Object;

[ProtoContract()]
public class CenterMachineData {
	[ProtoMember(2)] public int Id;

	[ProtoMember(8)] public string Income;
	[ProtoMember(9)] public float IncomePlus;

	[ProtoMember(10)] public string IncomeCost;
	[ProtoMember(11)] public float IncomeCostPlus;

	[ProtoMember(12)] public int CasePerTruck;
	[ProtoMember(13)] public string CasePerTruckCost;
	[ProtoMember(14)] public float CasePerTruckCostPlus;
	[ProtoMember(15)] public int MaxNum;
	[ProtoMember(16)] public int MaxIncomeLv;

	public CenterMachineData GetData(DataRow r) 
	{
		return null;
	}

	public CenterMachineData Clone() {
		return null;
	}
}
