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
    public static GameSceneManager sceneMgr = null;
    public static GameSaveManager saveMgr = null;
    public static AudioManager audioMgr = null;
    public static GameADManager adMgr = null;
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
        // Only the first Init picks the start node. Later calls just queue another callback.
        if (currentNode == null)
        {
            currentNode = mgrList.First;
        }
    }

    /// <summary>
    /// Initialises managers strictly one at a time, in Add order. Each call either polls the
    /// current manager or, once it reports inited, moves to the next. Null entries are skipped.
    /// </summary>
    private void InitUpdate()
    {
        if ( currentNode == null )
        {
            return;
        }

        var current = currentNode.Value;
        if (current == null)
        {
            currentNode = currentNode.Next;
            return;
        }
        if (current.IsInited())
        {
            lastInitedNode = currentNode;
            currentNode = currentNode.Next;
            
            // loadingSec measures time spent on the current manager only. It uses unscaled time,
            // so timeScale does not affect it.
            loadingSec = 0;
        }
        else
        {
            current.UpdateInit();
            loadingSec += Time.unscaledDeltaTime;
        }

    }

    public void Dispose()
    {
        foreach ( var mgr in mgrList )
        {
            mgr.Dispose();
        }
        mgrList.Clear();
    }
}
