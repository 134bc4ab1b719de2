public enum eMachineType {
    /// <summary>
    /// None1 is -1 and None is 0, and the real machines run from 1 to 7.
    /// </summary>
    None1 = -1,
    None = 0,
    /// <summary>
    /// 清洗机
    /// </summary>
    Wash = 1,
    Cut = 2,
    Fry = 3,
    Pack = 4,
    CenterMachine = 5,
    /// <summary>
    /// 收割机
    /// </summary>
    Harvest = 6,
    /// <summary>
    /// 播种机
    /// </summary>
    Farm = 7,
    /// <summary>
    /// Types that MachineCom's start sounds and tips name; no line of this game builds them.
    /// </summary>
    Foundry,
    Draffing,
    Shaping,
    Form,
    Chips,
    Spice,
    Dip,
    Boil,
    Pure,
    CashMachine,
    ArenaMachine,
    /// <summary>
    /// The miner, whose machine card shows its slider.
    /// </summary>
    Miner,
}
