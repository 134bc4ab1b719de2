using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
///     Class for different ObjectPools.
/// </summary>
public class GameObjectPool
{
    /// <summary>
    /// The pool does not fill itself: cachedObjects only grows through Despawn, and new instances
    /// come from the prefab.
    /// </summary>
    protected string name;
    protected GameObject prefab;
    protected List<Transform> cachedObjects;
    protected List<Transform> usingObjects;
    protected int max;

    public GameObjectPool(string name, GameObject prefab, int max)
    {
        this.name = name;
        this.prefab = prefab;
        this.max = max;
        cachedObjects = new List<Transform>();
        usingObjects = new List<Transform>();
    }

    /// <summary>
    /// </summary>
    /// <returns>Name of the pool.</returns>
    public string GetName()
    {
        return name;
    }

    /// <summary>
    ///     Spawns an object from the pool.
    ///     If none of the cached objects are available a new one is instantiated.
    /// </summary>
    /// <returns>Transform that is spawned.</returns>
    public Transform Spawn()
    {
        // Cached objects are reused before any new one is made. The pick is random, so reuse order
        // is not first-in-first-out.
        if (cachedObjects.Count > 0)
        {
            int rIndex = Random.Range(0, cachedObjects.Count);
            Transform t = cachedObjects[rIndex];
            t.gameObject.SetActive(true);
            cachedObjects.RemoveAt(rIndex);
            usingObjects.Add(t);
            return t;
        }

        // New instances are made only while fewer than max are in use. With no prefab or at the
        // limit this returns null, so callers must check.
        if (usingObjects.Count < max && prefab != null)
        {
            Transform t = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity).transform;
            t.gameObject.SetActive(true);
            usingObjects.Add(t);
            return t;
        }

        return null;
    }

    /// <summary>
    ///     Despawns the given object. It returns to the pool and waits for re-use.
    /// </summary>
    /// <param name="t">Transform to despawn.</param>
    public void Despawn(Transform t)
    {
        if (t == null)
            return;

        // Objects not in use are ignored, so despawning twice or despawning a foreign object
        // does nothing.
        if (usingObjects.Contains(t))
        {
            t.gameObject.SetActive(false);
            usingObjects.Remove(t);
            cachedObjects.Add(t);
        }
    }

    /// <summary>
    ///     Returns true if the given object has spawned from this pool.
    /// </summary>
    /// <param name="t">Transform to check.</param>
    /// <returns>True if the given object has spawned from this pool.</returns>
    public bool HasSpawned(Transform t)
    {
        return usingObjects.Contains(t);
    }
}
