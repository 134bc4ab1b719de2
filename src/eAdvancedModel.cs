public enum eAdvancedModel { 
    /// <summary>
    /// None is 0 and the six models are 1 to 6 in declaration order, so do not reorder them.
    /// </summary>
    None,
    /// <summary>
    /// 产出加成
    /// </summary>
    StarPer,
    /// <summary>
    /// 订单cd减少
    /// </summary>
    OrderCDSub,
    /// <summary>
    /// 增加订单"物品"数量
    /// </summary>
    OrderPropNumAdd,
    /// <summary>
    /// 增加订单奖励
    /// </summary>
    OrderRewardPer,
    /// <summary>
    /// 增加接单时间
    /// </summary>
    AcceptTimeAdd,
    /// <summary>
    /// 减少建设点累计时间
    /// </summary>
    ConstructionPointsSubCd,
}
