/*
 * Makes copies of a prefab and hides the ones handed back. Get instantiates a new copy on every
 * call, and the static Unspawn renames an object and deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    public class GamePool
    {
        /// <summary>
        /// 预设名称
        /// </summary>
        protected string prefabName = null;

        /// <summary>    
        /// 预设
        /// </summary>        
        protected GameObject prefabGo = null;

        private List<GameObject> gos = new List<GameObject>();

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="pos"></param>
        /// <param name="onResetCb"></param>
        /// <returns></returns>
        public Transform Get(Transform parent, Vector3 pos, System.Action<Transform> onResetCb = null)
        {
            // prefabGo must be assigned before Get is called, since each call instantiates it.
            GameObject instancePrefab = GameObject.Instantiate(prefabGo);
            // Parenting with worldPositionStays false keeps the prefab's local values, and the
            // next line then overrides the world position.
            instancePrefab.transform.SetParent(parent, false);
            instancePrefab.transform.position = pos;
            instancePrefab.name = "";
            return instancePrefab.transform;
        }

        /// <summary>
        /// 回收对象
        /// </summary>
        public static void Unspawn(Transform t, string n)
        {
            // An inactive object counts as already returned, so a second Unspawn only logs an
            // error.
            if (!t.gameObject.activeSelf)
            {
                Debug.LogError("尝试回收不存在的物体");
                return;
            }
            t.name = n;
            t.gameObject.SetActive(false);
        }

        public virtual void Dispose(bool destroyPool = false)
        {
        }
    }
}
