using System.Collections.Generic;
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
        /// <summary>
        /// The supermarket's goods: the random kinds a shelf slot starts as, and the goods from
        /// Christmas_Gold_Foil (the base, not sold) through Cat_Crown.
        /// </summary>
        Supermarker_Rand_Goods = 90,
        Supermarker_Rand_White = 91,
        Supermarker_Rand_Pink = 92,
        Supermarker_Rand_Purple = 93,
        Supermarker_Rand_Orange = 94,
        Christmas_Gold_Foil = 100,
        Wooden_short_Pants = 101,
        Cat_Crown = 106,
        None = -1
    }
    public enum eSupermarketOrderStage
    {
        InStock,
        Open,
        SellOut,
        Inproduce,
        Success,
        Fail,
        DoneOrder,
        FaileOrder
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
    /// The logic of one screen. Mgr.uiMgr creates it with new T(), loads its view from mViewPath
    /// (the type's name unless InitConfig names another), binds the view's m_panel Com, runs Init
    /// and keeps it in the slot of its layer. Screens use their view as a MonoBehaviour would use
    /// its object, through gameObject and transform.
    /// </summary>
    public class UIObject
    {
        public eUILayer uiLayer = eUILayer.UI;
        public string mViewPath;
        /// <summary>
        /// Whether the view plays the close animation before the screen closes.
        /// </summary>
        public bool uiAnim;
        /// <summary>
        /// Set by screens in Init; nothing here reads it.
        /// </summary>
        public bool customMono;
        /// <summary>
        /// Whether the screen is open: set by screens in Init and cleared in Close.
        /// </summary>
        public bool activeState;
        private UIView m_view;

        /// <summary>
        /// The screen's settings: the screens it opens over, each with the place the scene camera
        /// takes for it. No screen here has any.
        /// </summary>
        public UIConfigData confObj = new UIConfigData();

        /// <summary>
        /// What runs when the screen closes.
        /// </summary>
        protected System.Action _exitCloseCb;

        /// <summary>
        /// The opener's callback for the close: the same as _exitCloseCb.
        /// </summary>
        public System.Action onClose
        {
            get { return _exitCloseCb; }
            set { _exitCloseCb = value; }
        }

        public UIObject()
        {
            mViewPath = GetType().Name;
        }

        public UIView mView
        {
            get { return m_view; }
            set
            {
                m_view = value;
                // The screen's m_panel field gets the Com of its type on the view.
                var panel = GetType().GetField("m_panel");
                if (panel != null && m_view != null)
                {
                    panel.SetValue(this, m_view.GetComponent(panel.FieldType));
                }
            }
        }

        public UIObject m_ui_logic
        {
            get { return this; }
        }

        public GameObject gameObject
        {
            get { return m_view == null ? null : m_view.gameObject; }
        }

        public Transform transform
        {
            get { return m_view == null ? null : m_view.transform; }
        }

        public Transform m_tf
        {
            get { return transform; }
        }

        /// <summary>
        /// The view's Com: the screen's m_panel.
        /// </summary>
        public Component m_Pro
        {
            get
            {
                var panel = GetType().GetField("m_panel");
                return panel == null ? null : panel.GetValue(this) as Component;
            }
        }

        protected GameObject _myGameObject
        {
            get { return gameObject; }
        }

        protected RectTransform _rectTransform;

        /// <summary>
        /// A screen that shows ads: ADInit readies it, ADRelease takes its view off the ad views.
        /// </summary>
        protected void ADInit()
        {
            adScreen = true;
        }

        protected void ADRelease()
        {
            adScreen = false;
            UIManager.RemoveADView(m_tf);
        }

        public bool adScreen;

        /// <summary>
        /// Where a widget of the screen stands over the screen point pos, as the UI camera sees it.
        /// </summary>
        protected Vector3 GetUICameraPos(Vector3 pos)
        {
            return Mgr.uiMgr.GetUICam().ScreenToWorldPoint(pos);
        }

        /// <summary>
        /// The object the view hangs under.
        /// </summary>
        protected Transform GetParent()
        {
            return transform.parent;
        }

        private readonly List<KeyValuePair<string, Coroutine>> invokes = new List<KeyValuePair<string, Coroutine>>();

        /// <summary>
        /// Calls the screen's method of that name time seconds later, as a behaviour's Invoke does:
        /// on its view, so no call runs once the view is gone. CancelInvoke drops the waiting calls.
        /// </summary>
        protected void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, Coroutine>(methodName, m_view.StartCoroutine(InvokeAfter(methodName, time))));
        }

        private System.Collections.IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
        }

        protected void CancelInvoke(string methodName)
        {
            foreach (var invoke in invokes)
            {
                if (invoke.Key == methodName)
                {
                    m_view.StopCoroutine(invoke.Value);
                }
            }
            invokes.RemoveAll(i => i.Key == methodName);
        }

        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        public void InitConfig(string name)
        {
            mViewPath = name;
        }

        /// <summary>
        /// The screen's art by name.
        /// </summary>
        protected Sprite GetSprite(string name)
        {
            return Resources.Load<Sprite>(name);
        }

        public virtual void Init()
        {
        }

        public virtual void Close()
        {
        }

        /// <summary>
        /// Raised when the screen closes, after its own Close.
        /// </summary>
        public event System.Action Closed;

        /// <summary>
        /// Closes the screen through the screen manager.
        /// </summary>
        public void RealClose()
        {
            Mgr.uiMgr.Close(this);
        }

        /// <summary>
        /// Destroys the view at once rather than after the close.
        /// </summary>
        public void DestroyAll()
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Mgr.uiMgr plays the close animation (uiAnim) before it calls Close and takes the view
        /// away after it, so the close coroutines of a screen have nothing left to do.
        /// </summary>
        protected System.Collections.IEnumerator UpdateCloseAniTween()
        {
            yield break;
        }

        protected System.Collections.IEnumerator CloseAniEndCB()
        {
            yield break;
        }

        /// <summary>
        /// Called when the screen above this one closes and this one is on top again.
        /// </summary>
        public virtual void OnResumeFocus()
        {
        }

        /// <summary>
        /// Pop-up screens are modal: the shared mask dims what lies below them.
        /// </summary>
        public virtual bool IsMask()
        {
            return uiLayer == eUILayer.Pop;
        }

        /// <summary>
        /// An inner view belongs to another asset, so closing the screen does not release it.
        /// </summary>
        public virtual bool GetIsInner()
        {
            return false;
        }

        /// <summary>
        /// The screen's own Close runs first, then Closed, then its view is destroyed.
        /// </summary>
        public void OnUIClose(bool force)
        {
            Close();
            Closed?.Invoke();
            if (m_view != null)
            {
                Object.Destroy(m_view.gameObject);
            }
        }
    }
}
