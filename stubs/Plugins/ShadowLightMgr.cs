// Stand-in for the renderer's static shadow casters, not a renderer: it only keeps which objects
// cast baked shadows.
using System.Collections.Generic;
using UnityEngine;

public class ShadowLightMgr
{
    public static readonly ShadowLightMgr I = new ShadowLightMgr();

    public readonly HashSet<GameObject> staticCasters = new HashSet<GameObject>();

    public void AddStaticShadowCaster(GameObject go) => staticCasters.Add(go);

    public void RemoveStaticShadowCaster(GameObject go, bool intervene) => staticCasters.Remove(go);
}
