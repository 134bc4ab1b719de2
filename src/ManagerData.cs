/*
 * Holds one row of manager configuration for protobuf-net, with its fields keyed in the serialized
 * bytes by tags 1 to 21. GetData reads a DataRow into a new instance, matching columns to field
 * names and parsing four list columns through TableUtility. Clone returns a field-by-field copy
 * that shares its arrays with the source.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class ManagerData
{

    [ProtoMember(1)]
    public int Id;

    [ProtoMember(2)]
    public int ManagerId;

    [ProtoMember(3)]
    public string Name;

    [ProtoMember(4)]
    public int Star;

    [ProtoMember(5)]
    public int ManagerType;

    [ProtoMember(6)]
    public int PositionId;

    [ProtoMember(7)]
    public string[] Skill;

    [ProtoMember(8)]
    public int[] UpgradeRes;

    [ProtoMember(9)]
    public int[] UpgradeCard;

    [ProtoMember(10)]
    public string[] AdvancedProperties;

    [ProtoMember(11)]
    public int Priority;

    [ProtoMember(12)]
    public int MachineType;

    [ProtoMember(13)]
    public int WareHouse;

    [ProtoMember(14)]
    public int AutoOrder;

    [ProtoMember(15)]
    public int Capacity;

    [ProtoMember(16)]
    public int ManageAdv;

    [ProtoMember(17)]
    public int OutputCPoints;

    [ProtoMember(18)]
    public int SpeedCPoints;

    [ProtoMember(19)]
    public int CapacityCPoints;

    [ProtoMember(20)]
    public int OrderGapCPoints;

    [ProtoMember(21)]
    public int ManageCostCPoints;

    /// <summary>
    /// Every column is read by its field's name and unboxed to the field's type. An int field
    /// therefore needs a column holding an int, not a long or a string such as "3", or the cast
    /// throws.
    /// </summary>
    public ManagerData GetData(DataRow r)
    {
        ManagerData db = new ManagerData();
        db.Id = (int) r[nameof(Id)];
        db.ManagerId = (int) r[nameof(ManagerId)];
        db.Name = (string) r[nameof(Name)];
        db.Star = (int) r[nameof(Star)];
        db.ManagerType = (int) r[nameof(ManagerType)];
        db.PositionId = (int) r[nameof(PositionId)];
        // The two text lists are parsed with ';' as the separator, while the two number lists use
        // ','.
        db.Skill = TableUtility.Str2strs((string) r[nameof(Skill)], ';');
        db.UpgradeRes = TableUtility.Str2ints((string) r[nameof(UpgradeRes)], ',');
        db.UpgradeCard = TableUtility.Str2ints((string) r[nameof(UpgradeCard)], ',');
        db.AdvancedProperties = TableUtility.Str2strs((string) r[nameof(AdvancedProperties)], ';');
        db.Priority = (int) r[nameof(Priority)];
        db.MachineType = (int) r[nameof(MachineType)];
        db.WareHouse = (int) r[nameof(WareHouse)];
        db.AutoOrder = (int) r[nameof(AutoOrder)];
        db.Capacity = (int) r[nameof(Capacity)];
        db.ManageAdv = (int) r[nameof(ManageAdv)];
        db.OutputCPoints = (int) r[nameof(OutputCPoints)];
        db.SpeedCPoints = (int) r[nameof(SpeedCPoints)];
        db.CapacityCPoints = (int) r[nameof(CapacityCPoints)];
        db.OrderGapCPoints = (int) r[nameof(OrderGapCPoints)];
        db.ManageCostCPoints = (int) r[nameof(ManageCostCPoints)];
        return db;
    }

    /// <summary>
    /// Strings cannot be changed in place, so sharing them has no effect. The four arrays Skill,
    /// UpgradeRes, UpgradeCard and AdvancedProperties are shared, so changing an element through
    /// either object shows in both.
    /// </summary>
    public ManagerData Clone()
    {
        ManagerData db = new ManagerData();
        db.Id = Id;
        db.ManagerId = ManagerId;
        db.Name = Name;
        db.Star = Star;
        db.ManagerType = ManagerType;
        db.PositionId = PositionId;
        db.Skill = Skill;
        db.UpgradeRes = UpgradeRes;
        db.UpgradeCard = UpgradeCard;
        db.AdvancedProperties = AdvancedProperties;
        db.Priority = Priority;
        db.MachineType = MachineType;
        db.WareHouse = WareHouse;
        db.AutoOrder = AutoOrder;
        db.Capacity = Capacity;
        db.ManageAdv = ManageAdv;
        db.OutputCPoints = OutputCPoints;
        db.SpeedCPoints = SpeedCPoints;
        db.CapacityCPoints = CapacityCPoints;
        db.OrderGapCPoints = OrderGapCPoints;
        db.ManageCostCPoints = ManageCostCPoints;
        return db;
    }
}
