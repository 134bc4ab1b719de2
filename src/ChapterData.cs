/*
 * Holds one chapter's configuration row as a protobuf contract, built from a DataRow by GetData
 * and duplicated by Clone. GetData finds each column through nameof, so renaming a field also
 * renames the column it expects. Clone copies every field into a new instance, which makes it a
 * shallow copy for the array field.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class ChapterData
{
    /// <summary>
    /// Protobuf tags 1 through 19 identify the fields on the wire, so changing or reusing a number
    /// breaks reading data serialized with the old numbering.
    /// </summary>
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public int Order;
    [ProtoMember(3)]
    public string DisplayName;
    [ProtoMember(4)]
    public string SceneName;
    [ProtoMember(5)]
    public string InitCoin;
    [ProtoMember(6)]
    public string ChapterIcon;
    [ProtoMember(7)]
    public string SceneInfo;
    [ProtoMember(8)]
    public int ChapterType;
    [ProtoMember(9)]
    public float K;
    [ProtoMember(10)]
    public string UnlockCost;
    [ProtoMember(11)]
    public int CanUnlcokWashMachineNum;
    [ProtoMember(12)]
    public int CanUnlcokMachineNum;
    [ProtoMember(13)]
    public int ManagerId;
    [ProtoMember(14)]
    public int ChestId;
    [ProtoMember(15)]
    public int MinAutoLv;
    [ProtoMember(16)]
    public int[] UnlockedMachineId;
    [ProtoMember(17)]
    public int AddCost;
    [ProtoMember(18)]
    public int AddCostPlus;
    [ProtoMember(19)]
    public int MaxNum;

    /// <summary>
    /// UnlockedMachineId is split on ','.
    /// </summary>
    public ChapterData GetData(DataRow r)
    {
        // The receiver's own fields are never read; a fresh instance is filled and returned, so
        // any instance, even an empty one, can serve as the factory.
        ChapterData db = new ChapterData();
        // Each cast unboxes the cell, so the column's stored type must match exactly: an int cast
        // on a long or DBNull cell throws InvalidCastException, and a missing column throws
        // ArgumentException.
        db.Id = (int) r[nameof(Id)];
        db.Order = (int) r[nameof(Order)];
        db.DisplayName = (string) r[nameof(DisplayName)];
        db.SceneName = (string) r[nameof(SceneName)];
        db.InitCoin = (string) r[nameof(InitCoin)];
        db.ChapterIcon = (string) r[nameof(ChapterIcon)];
        db.SceneInfo = (string) r[nameof(SceneInfo)];
        db.ChapterType = (int) r[nameof(ChapterType)];
        // Unboxing to float needs a Single-typed column; a Double cell throws here.
        db.K = (float) r[nameof(K)];
        db.UnlockCost = (string) r[nameof(UnlockCost)];
        db.CanUnlcokWashMachineNum = (int) r[nameof(CanUnlcokWashMachineNum)];
        db.CanUnlcokMachineNum = (int) r[nameof(CanUnlcokMachineNum)];
        db.ManagerId = (int) r[nameof(ManagerId)];
        db.ChestId = (int) r[nameof(ChestId)];
        db.MinAutoLv = (int) r[nameof(MinAutoLv)];
        db.UnlockedMachineId = TableUtility.Str2ints((string) r[nameof(UnlockedMachineId)], ',');
        db.AddCost = (int) r[nameof(AddCost)];
        db.AddCostPlus = (int) r[nameof(AddCostPlus)];
        db.MaxNum = (int) r[nameof(MaxNum)];
        return db;
    }

    /// <summary>
    /// UnlockedMachineId is shared with the original.
    /// </summary>
    public ChapterData Clone()
    {
        ChapterData db = new ChapterData();
        db.Id = Id;
        db.Order = Order;
        db.DisplayName = DisplayName;
        db.SceneName = SceneName;
        db.InitCoin = InitCoin;
        db.ChapterIcon = ChapterIcon;
        db.SceneInfo = SceneInfo;
        db.ChapterType = ChapterType;
        db.K = K;
        db.UnlockCost = UnlockCost;
        db.CanUnlcokWashMachineNum = CanUnlcokWashMachineNum;
        db.CanUnlcokMachineNum = CanUnlcokMachineNum;
        db.ManagerId = ManagerId;
        db.ChestId = ChestId;
        db.MinAutoLv = MinAutoLv;
        db.UnlockedMachineId = UnlockedMachineId;
        db.AddCost = AddCost;
        db.AddCostPlus = AddCostPlus;
        db.MaxNum = MaxNum;
        return db;
    }
}
