/*
 * Maps a row's Id and TransportTruckId cells, each found by its field's name via nameof, into a
 * two-field protobuf record, and copies it field by field.
 */
using System;
using ProtoBuf;

[ProtoContract]
[Serializable]
public class TransportTruckData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int TransportTruckId;

	public TransportTruckData GetData(DataRow r)
	{
		TransportTruckData db = new TransportTruckData();
		db.Id = (int) r[nameof(Id)];
		db.TransportTruckId = (int) r[nameof(TransportTruckId)];
		return db;
	}

	public TransportTruckData Clone()
	{
		TransportTruckData db = new TransportTruckData();
		db.Id = Id;
		db.TransportTruckId = TransportTruckId;
		return db;
	}
}
