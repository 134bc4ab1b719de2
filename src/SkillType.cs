/// <summary>
/// Values are implicit after None, so inserting a member in the middle renumbers every member after
/// it.
/// </summary>
public enum SkillType {
    /// <summary>
    /// Default is -1 and None is 0, and the real skills start at 1.
    /// </summary>
    Default = -1,
    None = 0,
    /// <summary>
    /// 增加产出加成
    /// </summary>
    Outputplus,
    /// <summary>
    /// 增加速度加成
    /// </summary>
    SpeedPlus,
    /// <summary>
    /// 增加仓库容量
    /// </summary>
    WarehouseCapacity,
    /// <summary>
    /// 减少订单时间
    /// </summary>
    OrderGap,
    /// <summary>
    /// 增加订单数量
    /// </summary>
    OrderNum,
    /// <summary>
    /// 增加货架最大容量
    /// </summary>
    ForkliftCapacity,
    /// <summary>
    /// 增加额外星星
    /// </summary>
    OrderStarPlus,
    /// <summary>
    /// 减少订单CD倒计时
    /// </summary>
    OrderCDReduce,
    /// <summary>
    /// 增加订单物品数量
    /// </summary>
    OrderPropPlus,
    /// <summary>
    /// 增加订单奖励
    /// </summary>
    OrderRewardPlus,
    /// <summary>
    /// 增加接单时间
    /// </summary>
    AcceptTimePlus,


    /// <summary>
    /// 减少建设点产出
    /// </summary>
    CPointOutputReduce,
    /// <summary>
    /// 减少建设点容量
    /// </summary>
    CPointOutputCapacity,
    /// <summary>
    /// 增加机器金币获取数量
    /// </summary>
    MachineMoneyAdd,
    /// <summary>
    /// 增加速度
    /// </summary>
    ForkliftsSpeed,
    /// <summary>
    /// 增加升级类型经理购买数量
    /// </summary>
    ManagerAdd,
    /// <summary>
    /// 增加销售经理购买数量
    /// </summary>
    SalesManagerAdd,
    /// <summary>
    /// 增加全局金币获取数量
    /// </summary>
    GlobalMoneyAdd,
    /// <summary>
    /// 增加建设点产出
    /// </summary>
    CPointOutputAdd,
    /// <summary>
    /// 增加宝石获取数量
    /// </summary>
    GemAdd,

    /// <summary>
    /// VendingMachineNumAdd is 21, the last real skill.
    /// </summary>
    VendingMachineNumAdd,
    /// <summary>
    /// The manager values the manager model reads by skill type.
    /// </summary>
    Capacity,
    AutoOrder,
    Experience,
    ManageCost,
    /// <summary>
    /// Count is one past the last skill, and must stay the final member.
    /// </summary>
    Count
}
