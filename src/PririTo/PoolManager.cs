/*
 * Keeps a list of named GameObjectPools behind the shared PoolManager.inst and routes spawn and
 * despawn calls to them, by name or by trying every pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    public class PoolManager : Singleton<PoolManager>
    {
        public List<GameObjectPool> pools = new List<GameObjectPool>();

        public override void OnInit()
        {
        }

        public void AddPool(string name, GameObject prefab, int max)
        {
            // A repeated name keeps the first pool, and the new prefab and max are dropped.
            if (HasPool(name)) return;
            GameObjectPool pool = new GameObjectPool(name, prefab, max);
            pools.Add(pool);
        }

        public void AddPool(string name, GameObject prefab)
        {
            AddPool(name, prefab, 1);
        }

        public Transform Spawn(string name)
        {
            GameObjectPool pool = GetPool(name);
            // An unknown name yields null rather than an error, so callers must check the result.
            if (pool == null) return null;
            return pool.Spawn();
        }

        public void Despawn(Transform t)
        {
            // Each pool ignores objects it did not spawn, so only the owner takes it back.
            foreach (var pool in pools)
            {
                pool.Despawn(t);
            }
        }

        public bool HasSpawned(Transform t)
        {
            // Reads only the active flag, so any active object counts as spawned, whichever pool
            // it came from.
            return t.gameObject.activeSelf;
        }

        public bool HasPool(string name)
        {
            return GetPool(name) != null;
        }

        public GameObjectPool GetPool(string name)
        {
            // A linear search that returns the first pool with that name, or null.
            return pools.Find((x) => x.GetName() == name);
        }

        public void Dispose()
        {
        }

        public void Dispose(string name)
        {
        }
    }
}
