/*
 * Holds one row of machine configuration as a protobuf-net contract, where the numbered
 * ProtoMember tags, not the field names, identify each field in the serialized bytes. GetData
 * builds a new instance from a DataRow by looking up each column under its field's name and
 * unboxing it, with two comma-separated columns turned into arrays by TableUtility. Clone copies
 * every field into a new instance, and the copy shares its arrays with the source.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class MachineData
{

    [ProtoMember(1)]
    public int Id;

    [ProtoMember(2)]
    public int FrontMachineId;

    [ProtoMember(3)]
    public int MachineType;

    [ProtoMember(4)]
    public string UnlockCost;

    [ProtoMember(5)]
    public int InPropType;

    [ProtoMember(6)]
    public int OutPropType;

    [ProtoMember(7)]
    public int PositionId;

    [ProtoMember(8)]
    public float Income;

    [ProtoMember(9)]
    public float IncomePlus;

    [ProtoMember(10)]
    public int[] IncomeJumpLvs;

    [ProtoMember(11)]
    public float[] IncomeJumpValues;

    [ProtoMember(12)]
    public string IncomeCost;

    [ProtoMember(13)]
    public float IncomeCostPlus;

    [ProtoMember(14)]
    public float SecPerCase;

    [ProtoMember(15)]
    public float SecPerCasePlus;

    [ProtoMember(16)]
    public string SecPerCaseCost;

    [ProtoMember(17)]
    public float SecPerCaseCostPlus;

    [ProtoMember(18)]
    public string AssetName;

    [ProtoMember(19)]
    public string NeedManagerLv;

    [ProtoMember(20)]
    public string Desc;

    [ProtoMember(21)]
    public int Group;

    /// <summary>
    /// The player's level (the chapter reached) that the machine's upgrades need.
    /// </summary>
    [ProtoMember(22)]
    public int NeedLevel;

    /// <summary>
    /// Ignores the instance it is called on and returns a new object, so any instance, even an
    /// empty one, can serve as the row reader.
    /// </summary>
    public MachineData GetData(DataRow r)
    {
        MachineData db = new MachineData();
        // Each lookup uses nameof, so renaming a field changes the column it reads. A missing
        // column makes the DataRow indexer throw, and a DBNull value fails the cast.
        db.Id = (int) r[nameof(Id)];
        db.FrontMachineId = (int) r[nameof(FrontMachineId)];
        db.MachineType = (int) r[nameof(MachineType)];
        db.UnlockCost = (string) r[nameof(UnlockCost)];
        db.InPropType = (int) r[nameof(InPropType)];
        db.OutPropType = (int) r[nameof(OutPropType)];
        db.PositionId = (int) r[nameof(PositionId)];
        // A cast from object is an unboxing, so the column must hold exactly a float. A boxed
        // double such as 1.5 throws InvalidCastException instead of being converted.
        db.Income = (float) r[nameof(Income)];
        db.IncomePlus = (float) r[nameof(IncomePlus)];
        // The level list and the value list come from two separate comma-separated columns, and
        // each is parsed on its own.
        db.IncomeJumpLvs = TableUtility.Str2ints((string) r[nameof(IncomeJumpLvs)], ',');
        db.IncomeJumpValues = TableUtility.Str2floats((string) r[nameof(IncomeJumpValues)], ',');
        db.IncomeCost = (string) r[nameof(IncomeCost)];
        db.IncomeCostPlus = (float) r[nameof(IncomeCostPlus)];
        db.SecPerCase = (float) r[nameof(SecPerCase)];
        db.SecPerCasePlus = (float) r[nameof(SecPerCasePlus)];
        db.SecPerCaseCost = (string) r[nameof(SecPerCaseCost)];
        db.SecPerCaseCostPlus = (float) r[nameof(SecPerCaseCostPlus)];
        db.AssetName = (string) r[nameof(AssetName)];
        db.NeedManagerLv = (string) r[nameof(NeedManagerLv)];
        db.Desc = (string) r[nameof(Desc)];
        db.Group = (int) r[nameof(Group)];
        db.NeedLevel = (int) r[nameof(NeedLevel)];
        return db;
    }

    public MachineData Clone()
    {
        MachineData db = new MachineData();
        db.Id = Id;
        db.FrontMachineId = FrontMachineId;
        db.MachineType = MachineType;
        db.UnlockCost = UnlockCost;
        db.InPropType = InPropType;
        db.OutPropType = OutPropType;
        db.PositionId = PositionId;
        db.Income = Income;
        db.IncomePlus = IncomePlus;
        // Only the array references are copied, so changing an element through the clone also
        // changes the source.
        db.IncomeJumpLvs = IncomeJumpLvs;
        db.IncomeJumpValues = IncomeJumpValues;
        db.IncomeCost = IncomeCost;
        db.IncomeCostPlus = IncomeCostPlus;
        db.SecPerCase = SecPerCase;
        db.SecPerCasePlus = SecPerCasePlus;
        db.SecPerCaseCost = SecPerCaseCost;
        db.SecPerCaseCostPlus = SecPerCaseCostPlus;
        db.AssetName = AssetName;
        db.NeedManagerLv = NeedManagerLv;
        db.Desc = Desc;
        db.Group = Group;
        db.NeedLevel = NeedLevel;
        return db;
    }
}
