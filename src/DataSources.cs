/*
 * Protobuf-net contract that carries every data table as one list per field. The numbers in
 * ProtoMember, not the field names, fix each list's place in the serialized bytes, so renumbering
 * or reusing a number makes data written earlier read into the wrong list.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class DataSources
{
	/// <summary>
	/// Numbers 1 to 15 follow the alphabetical order of the row type names, so a new table takes an
	/// unused number such as 16.
	/// </summary>
	[ProtoMember(1)]
	public List<CenterMachineData> m_CenterMachineData;

	[ProtoMember(2)]
	public List<ChapterData> m_ChapterData;

	[ProtoMember(3)]
	public List<ForkliftData> m_ForkliftData;

	[ProtoMember(4)]
	public List<GuideData> m_GuideData;

	[ProtoMember(5)]
	public List<HarvesterData> m_HarvesterData;

	[ProtoMember(6)]
	public List<ItemData> m_ItemData;

	[ProtoMember(7)]
	public List<LoginActivityData> m_LoginActivityData;

	[ProtoMember(8)]
	public List<MachineData> m_MachineData;

	[ProtoMember(9)]
	public List<ManagerData> m_ManagerData;

	[ProtoMember(10)]
	public List<MissionData> m_MissionData;

	[ProtoMember(11)]
	public List<PotatoFieldData> m_PotatoFieldData;

	[ProtoMember(12)]
	public List<ShopItemData> m_ShopItemData;

	[ProtoMember(13)]
	public List<SkillData> m_SkillData;

	[ProtoMember(14)]
	public List<TransportTruckData> m_TransportTruckData;

	[ProtoMember(15)]
	public List<WorkShopItemData> m_WorkShopItemData;
}
