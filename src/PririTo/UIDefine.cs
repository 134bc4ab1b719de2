/*
 * Holds the UI layer order and the per-screen settings record.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PririTo
{
    public enum eUILayer
    {
        UI = 0,            //常规UI
        Top = 1,           //顶层UI，用于UI和弹出之间的缓冲层
        Pop = 2,           //弹窗层
        Guide = 3,         //引导层
        Waiting = 4,       //加载
        Loadinging = 5,        //加载
        /// <summary>
        /// Length is not a layer; it counts the six layers 0 to 5, so it can size per-layer arrays.
        /// </summary>
        Length = 6         //最大数量   
    }
    public class UIConfigData
    {
        /// <summary>
        /// Both effect lists start null; only ParentUIConf is created with a list.
        /// </summary>
        public List<eUIEffect> m_inEffects;
        public List<eUIEffect> m_outEffects;
        public bool            m_mask;           //添加黑色遮罩
        public bool            m_needMainNodeAnim; //动画播放主node
        public Type            m_type;
        /// <summary>
        /// ParentUIConf starts as an empty list, so entries can be added without a null check.
        /// </summary>
        public List<UIConfigData> ParentUIConf = new List<UIConfigData>();
        public Vector3         CameraPos;
    }
}
