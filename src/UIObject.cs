using UnityEngine;

    public enum eRollerDirection
    {
        Vertical_dowm,//up to dowm
        Vertical_up,   // dowm to up
        Horizontal_left, //// right to left
        Horizontal_right // left to right
    }
    public enum eRollNumState
    {
        Wait,
        Start,
        WaitToStop,
        ReadyToStop,
        StartToStop,
        Stop
    }

    /// <summary>
    /// Ids are explicit and positive, starting at 1. None is -1 so it never matches a real prop id.
    /// </summary>
    public enum ePropId
    {
        Money = 1,
        Star = 2,
        Gem = 3,
        Coupon = 4,
        FreeChest = 5,
        RareChest = 6,
        EpicChest = 7,
        /// <summary>
        /// UnWashed through Packed are numbered 8 to 12 in processing order: wash, cut, fry, pack.
        /// </summary>
        UnWashed = 8,
        Washed = 9,
        Cutted = 10,
        Fried = 11,
        Packed = 12,
        BoxPotato = 13,
        Noad = 14,
        ConstructionPoints = 15,
        OfflineMan = 16,
        OfflineBonus = 17,
        ManagerSoul = 18,
        None = -1
    }
    public enum eSupermarketOrderStage
    {
        InStock,
        Open,
        SellOut
    }
    public enum eSupermarketMenueType
    {
        Produce, //生产
        Order, //订单
        Game //游戏
    }

    public enum eManagerType
    {
        Wash,//清洗
        Cut, //切割
        Fry,//油炸
        Pack,//打包
        Transport,//运输
        Warehouse,//储藏
        Selling,//销售
        Supermarket//超市
    }
    /// <summary>
    /// Count is a sentinel that equals the number of entries before it, None included (5). Add new
    /// types before it.
    /// </summary>
    public enum eMissionType
    {
        None,
        UpGrade,
        UnLock,
        complete,//完成任务
        Other,
        Count
    }

    /// <summary>
    /// Count is a sentinel equal to the entries before it, None included (8). Keep it last.
    /// </summary>
    public enum eMissionChildType
    {
        None,
        Machine,
        Vechicle,
        Manager,
        Order,
        Prop,
        Map,
        PotatoField,
        Count
    }

    /// <summary>
    /// Count is a sentinel equal to the entries before it, None included (3). Keep it last.
    /// </summary>
    public enum eVechicleType
    {
        None,
        TransportTruck,
        Forklift,
        Count
    }

    public enum eProgressDirection
    {
        //从左向右
        Horizontal_LeftToRight,

        //从右向左
        Horizontal_RightToLeft,

        //从上往下
        Vertical_TopToBottom,

        //从下往上
        Vertical_BottomToTop,
    }

    public enum eUGUIProgressBarAnimType
    {
        //轻滑
        Smooth,

        //动画
        Anim,

        //无动画
        Immediately,
    }

    public enum eUGUIType
    {
        Text,
        Image
    }

    /// <summary>
    /// In effects come first and out effects after. UIConfigData keeps them in separate in and out
    /// lists.
    /// </summary>
    public enum eUIEffect
    {
        TweenAlphaIn,
        TweenHorizontalIn,
        TweenVerticalIn,
        TweenScaleIn,
        TweenScaleVerticalIn_PunchScaleEnd,

        TweenAlphaOut,
        TweenHorizontalOut,
        TweenVecticalOut,
        TweenScaleOut,
        TweenVerticalOut_PunchStart,
    }

    public enum eUIMatchType
    {
        Dock, //0
        Default, //1
    }

    public enum eUIType
    {
        NGUI,
        UGUI,
    }

namespace PririTo
{
    /// <summary>
    /// The logic of one screen. Mgr.uiMgr creates it, loads its view and opens it on its layer.
    /// </summary>
    public class UIObject
    {
    }
}
