using System;
using System.Collections.Generic;
using PririTo;
using UnityEngine;


public class Mgr
{
    /// <summary>
    /// A private constructor, so instances come only through inst.
    /// </summary>
    Mgr()
    {
    }

    private static Mgr m_inst;
    public static Mgr inst
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new Mgr();
            }
            return m_inst;
        }
    }

    public LinkedList<IMgr> mgrList = new LinkedList<IMgr>();
    public List<Action> onInitedCb = new List<Action>();
    public static IWebManager webMgr = null;
    public static ILoadManager loadMgr = null;
    public static IAssetManager assetMgr = null;
    public static IEffectManager effectMgr = null;
    public static ICacheManager cacheMgr = null;
    public static IUIManager uiMgr = null;
    public static IProtoManager protoMgr = null;
    public static ILocalizationManager localizationMgr = null;
    public static IRemoteConfigManager remoteMgr = null;
    public static INotificationManager notificationMgr = null;
    public static ISceneManager sceneMgr = null;
    public static GameSaveManager saveMgr = null;
    public static IAudioManager audioMgr = null;
    public static ADManager adMgr = null;
    public static AnalyticsManager analyMgr = null;
    public const float MAX_TIMEOUT = 5.0f;
    float loadingSec = 0;
    LinkedListNode<IMgr> currentNode = null;
    LinkedListNode<IMgr> lastInitedNode = null;
    static bool inited = false;
    
    public void Add( IMgr m )
    {
        mgrList.AddLast(m);
    }

    public void Init( Action _onInitedCb )
    {
        Debug.Log($"管理器数量：{mgrList.Count}");
        onInitedCb.Add(_onInitedCb);
        // Only the first Init picks the start node and initialises its manager. Later calls just
        // queue another callback.
        if (currentNode == null)
        {
            currentNode = mgrList.First;
            currentNode?.Value?.Init();
        }
    }

    /// <summary>
    /// Initialises managers strictly one at a time, in Add order: each one's Init runs when its
    /// turn comes, then each call polls it until it reports inited, or, when it may be skipped,
    /// until MAX_TIMEOUT seconds have passed. Null entries are skipped. The start object calls this
    /// every frame; after the last manager the queued callbacks run once.
    /// </summary>
    public void InitUpdate()
    {
        if ( currentNode == null )
        {
            return;
        }

        var current = currentNode.Value;
        if (current == null)
        {
            NextNode();
            return;
        }
        if (current.IsInited())
        {
            lastInitedNode = currentNode;
            NextNode();
        }
        else if (current.CanSkip() && loadingSec >= MAX_TIMEOUT)
        {
            Debug.Log($"管理器超时跳过：{current.GetType().Name}");
            NextNode();
        }
        else
        {
            loadingSec += Time.unscaledDeltaTime;
        }

    }

    private void NextNode()
    {
        currentNode = currentNode.Next;

        // loadingSec measures time spent on the current manager only. It uses unscaled time,
        // so timeScale does not affect it.
        loadingSec = 0;
        if (currentNode != null)
        {
            currentNode.Value?.Init();
            return;
        }
        inited = true;
        var callbacks = onInitedCb.ToArray();
        onInitedCb.Clear();
        foreach (var cb in callbacks)
        {
            cb?.Invoke();
        }
    }

    public void Dispose()
    {
        foreach ( var mgr in mgrList )
        {
            mgr?.Dispose();
        }
        mgrList.Clear();
        currentNode = null;
    }
}
