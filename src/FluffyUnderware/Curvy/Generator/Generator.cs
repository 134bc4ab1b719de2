/*
 * Creates and destroys the scene objects that generator modules ask for by resource name, and
 * builds the per-control-point option list that shape modules read. CGResourceHandler finds its
 * loaders by reflection on first use and then routes each Create or Destroy call to the loader
 * registered under that name. CGUtility.GetControlPointsWithOptions walks a spline's control
 * points between two distances. It merges default options, control point metadata and per-point
 * option entries into an ordered list.
 */
using System;
using System.Collections.Generic;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.DevTools.Extensions;
using FluffyUnderware.DevTools;
using UnityEngine;
using UnityEngine.Serialization;

namespace FluffyUnderware.Curvy.Generator
{
    #region ### Resource Loader ###

    public static class CGResourceHandler
    {
        /// <summary>
        /// Filled lazily by getLoaders, keyed by the name given in each loader's
        /// ResourceLoaderAttribute.
        /// </summary>
        static Dictionary<string, ICGResourceLoader> Loader = new Dictionary<string, ICGResourceLoader>();

        /// <summary>
        /// Returns null when resName is null or no loader is registered under it. Otherwise it
        /// returns whatever that loader's Create returns.
        /// </summary>
        public static Component CreateResource(CGModule module, string resName, string context)
        {
            // Registration is checked on every call, so if the scan found no loaders, the next
            // call scans again.
            if (Loader.Count == 0)
                getLoaders();
            ICGResourceLoader loader;
            if (resName != null && Loader.TryGetValue(resName, out loader))
                return loader.Create(module, context);
            return null;
        }

        /// <summary>
        /// Does nothing for a null or unregistered name; the context and kill arguments are passed
        /// through to the loader unchanged.
        /// </summary>
        public static void DestroyResource(CGModule module, string resName, Component obj, string context, bool kill)
        {
            if (Loader.Count == 0)
                getLoaders();
            ICGResourceLoader loader;
            if (resName != null && Loader.TryGetValue(resName, out loader))
                loader.Destroy(module, obj, context, kill);
        }

        /// <summary>
        /// Scans only the assembly holding CGResourceHandler. Attributed types that don't implement
        /// ICGResourceLoader are skipped. Creating them needs a public parameterless constructor,
        /// and a later type with the same resource name replaces an earlier one.
        /// </summary>
        static void getLoaders()
        {
            foreach (Type t in typeof(CGResourceHandler).Assembly.GetTypes())
            {
                object[] attribs = t.GetCustomAttributes(typeof(ResourceLoaderAttribute), false);
                if (attribs.Length > 0)
                {
                    ICGResourceLoader loader = Activator.CreateInstance(t) as ICGResourceLoader;
                    if (loader != null)
                        Loader[((ResourceLoaderAttribute)attribs[0]).ResourceName] = loader;
                }
            }
        }
    }

    [ResourceLoaderAttribute("Spline")]
    public class CGSplineResourceLoader : ICGResourceLoader
    {
        public Component Create(CGModule cgModule, string context)
        {
            CurvySpline res = new GameObject("Spline").AddComponent<CurvySpline>();
            return res;
        }
        /// <summary>
        /// Removes the whole GameObject, not just the component. Edit mode uses DestroyImmediate
        /// because the deferred Object.Destroy is for play mode; context and kill are ignored.
        /// </summary>
        public void Destroy(CGModule cgModule, Component obj, string context, bool kill)
        {
            if (obj != null)
            {
                if (Application.isPlaying)
                    UnityEngine.Object.Destroy(obj.gameObject);
                else
                    UnityEngine.Object.DestroyImmediate(obj.gameObject);
            }
        }
    }

    /// <summary>
    /// Builds the same CurvySpline object as the Spline loader, only the GameObject name differs.
    /// </summary>
    [ResourceLoader("Shape")]
    public class CGShapeResourceLoader : ICGResourceLoader
    {
        public Component Create(CGModule cgModule, string context)
        {
            return new GameObject("Shape").AddComponent<CurvySpline>();
        }
        public void Destroy(CGModule cgModule, Component obj, string context, bool kill)
        {
            if (obj != null)
            {
                if (Application.isPlaying)
                    UnityEngine.Object.Destroy(obj.gameObject);
                else
                    UnityEngine.Object.DestroyImmediate(obj.gameObject);
            }
        }
    }

    [ResourceLoader("Mesh")]
    public class CGMeshResourceLoader : ICGResourceLoader
    {
        public Component Create(CGModule cgModule, string context)
        {
            return new GameObject("Mesh").AddComponent<CGMeshResource>();
        }

        public void Destroy(CGModule cgModule, Component obj, string context, bool kill)
        {
            if (obj != null)
            {
                if (Application.isPlaying)
                    UnityEngine.Object.Destroy(obj.gameObject);
                else
                    UnityEngine.Object.DestroyImmediate(obj.gameObject);
            }
        }
    }

    [ResourceLoader("GameObject")]
    public class CGGameObjectResourceLoader : ICGResourceLoader
    {
        public Component Create(CGModule cgModule, string context)
        {
            // The context string becomes the GameObject name, with null turned into an empty name,
            // and the Transform is what gets returned.
            return new GameObject(context ?? string.Empty).transform;
        }

        public void Destroy(CGModule cgModule, Component obj, string context, bool kill)
        {
            if (obj != null)
            {
                if (Application.isPlaying)
                    UnityEngine.Object.Destroy(obj.gameObject);
                else
                    UnityEngine.Object.DestroyImmediate(obj.gameObject);
            }
        }

    }

    #endregion

    #region ### Utility ###

    [Serializable]
    public class CGGameObjectResourceCollection : ICGResourceCollection
    {
        /// <summary>
        /// Count reports 0 and ItemsArray reports null while this is unset; ItemsArray otherwise
        /// returns a new array each time.
        /// </summary>
        public List<Transform> Items;
        public List<string> PoolNames;

        public int Count
        {
            get
            {
                return Items == null ? 0 : Items.Count;
            }
        }

        public Component[] ItemsArray
        {
            get
            {
                return Items == null ? null : Items.ToArray();
            }
        }
    }

    public static class CGUtility
    {
        [Obsolete("Call CGShape.RecalculateUV2() instead")]
        public static Vector2[] CalculateUV2(Vector2[] uv)
        {
            throw new DeprecationException("Call CGShape.RecalculateUV2() instead");
        }

        [Obsolete("Call CGShape.RecalculateUV2() instead")]
        public static void CalculateUV2(Vector2[] uv, Vector2[] uv2, int elementsNumber)
        {
            throw new DeprecationException("Call CGShape.RecalculateUV2() instead");
        }



        /// <summary>
        /// startDist and endDist are distances along shape. The result keeps only points strictly
        /// between them, in control point order, followed by any extra entries from the end scan.
        /// initialMaterialID and initialMaxStep describe the segment that is already running at
        /// startDist.
        /// </summary>
        public static List<ControlPointOption> GetControlPointsWithOptions(CGDataRequestMetaCGOptions options, CurvySpline shape, float startDist, float endDist, bool optimize, out int initialMaterialID, out float initialMaxStep)
        {
            List<ControlPointOption> res = new List<ControlPointOption>();
            initialMaterialID = 0;
            initialMaxStep = 10;
            // Index of the segment containing startDist; the loop below backs up until it reaches
            // a point at or before startDist.
            int tidx = shape.TFToIndex(shape.DistanceToTF(startDist));
            // find start IDX
            while (shape[tidx].Distance > startDist)
            {
                IControlPointOption o = shape[tidx] as IControlPointOption;
                if (o != null)
                    if ((o.Align && o.StopAlign) || o.Join)
                    {
                        if (shape[tidx]["Material"])
                            initialMaterialID = shape[tidx].Get<int>("Material");
                        if (shape[tidx]["MaxStepSize"])
                            initialMaxStep = shape[tidx].Get<float>("MaxStepSize");
                    }
                tidx--;
            }
            // The point at or before startDist has the final say on the initial values whenever it
            // carries that metadata. It overrides anything picked up while walking back.
            if (shape[tidx]["Material"])
                initialMaterialID = shape[tidx].Get<int>("Material");
            if (shape[tidx]["MaxStepSize"])
                initialMaxStep = shape[tidx].Get<float>("MaxStepSize");

            int hashint;
            object o2;
            // Per-point options are stored in each control point's Options dictionary under the
            // hash of options.Hash. A null options.Tag accepts entries with any tag.
            hashint = options.Hash.GetHashCode();
            o2 = options.Tag;
            for (int i = tidx; i < shape.ControlPointCount; i++)
            {
                // shape[tidx] lies at or before startDist, so index tidx never passes this test.
                // shape[i - 1] below is therefore never before tidx.
                if (shape[i].Distance > startDist && shape[i].Distance < endDist)
                {
                    ControlPointOption opt = options.Default.Clone();
                    opt.Distance = shape[i].Distance;
                    IControlPointOption o = shape[i] as IControlPointOption;
                    if (o != null)
                    {
                        // Material and step size come from metadata only at hard breaks: points
                        // that stop an alignment or join.
                        if ((o.Align && o.StopAlign) || o.Join)
                        {
                            if (shape[i]["Material"])
                                opt.MaterialID = shape[i].Get<int>("Material");
                            if (shape[i]["MaxStepSize"])
                                opt.MaxStep = shape[i].Get<float>("MaxStepSize");
                        }
                    }
                    // Join is taken from the previous point's matching entry, not from this
                    // point's.
                    if (shape[i - 1].Options.ContainsKey(hashint) && (o2 == null || o2.Equals(shape[i - 1].Options[hashint].Tag)))
                        opt.Join = shape[i - 1].Options[hashint].Join;
                    if (shape[i].Options.ContainsKey(hashint) && (o2 == null || o2.Equals(shape[i].Options[hashint].Tag)))
                    {
                        ControlPointOption o3 = shape[i].Options[hashint];
                        // Each entry field overrides the default only when it differs from its
                        // neutral value: 0 offset, scale 1, zero rotation, material -1 or step 0.
                        // Flip, Mirror and FlipMirrorSelect are ORed in instead.
                        if (o3.PositionOffset.OrthoX != 0)
                            opt.PositionOffset.OrthoX = o3.PositionOffset.OrthoX;
                        if (o3.PositionOffset.OrthoY != 0)
                            opt.PositionOffset.OrthoY = o3.PositionOffset.OrthoY;
                        if (o3.ScaleX != 1)
                            opt.ScaleX = o3.ScaleX;
                        if (o3.ScaleY != 1)
                            opt.ScaleY = o3.ScaleY;
                        if (o3.RotationOffset != Vector3.zero)
                            opt.RotationOffset = o3.RotationOffset;
                        if (o3.MaterialID != -1)
                            opt.MaterialID = o3.MaterialID;
                        if (o3.MaxStep != 0)
                            opt.MaxStep = o3.MaxStep;
                        opt.Flip |= o3.Flip;
                        opt.Mirror |= o3.Mirror;
                        opt.FlipMirrorSelect |= o3.FlipMirrorSelect;
                    }
                    // With a nonzero selection mask, Flip and Mirror are recomputed from the
                    // material's bit and the earlier ORed Flip is discarded. Example: MaterialID 2
                    // gives bit 4. With FlipMirrorSelect 5 and MaterialFlipMask 4, 5&4&4 = 4, so
                    // Flip is true. With MaterialMirrorMask 1, 5&1&4 = 0, so Mirror is false.
                    if (opt.FlipMirrorSelect != 0)
                        opt.Flip = (((opt.FlipMirrorSelect & options.MaterialFlipMask) & ((int)1 << opt.MaterialID)) != 0);
                    if (opt.FlipMirrorSelect != 0)
                        opt.Mirror = (((opt.FlipMirrorSelect & options.MaterialMirrorMask) & ((int)1 << opt.MaterialID)) != 0);
                    res.Add(opt);
                }
            }
            // find end IDX
            if (tidx < shape.ControlPointCount - 1)
            {
                tidx++;
                while (tidx < shape.ControlPointCount && shape[tidx].Distance < endDist)
                {
                    IControlPointOption o = shape[tidx] as IControlPointOption;
                    if (o != null)
                    {
                        // Reacts to points that begin a control-point-started alignment, or that
                        // join without stopping an alignment.
                        if ((o.Align && (o.AlignMode == CPAlignMode.ControlPoint_Start)) || ((o.Align == false || o.StopAlign == false) && o.Join))
                        {
                            // Each such point adds a copy of the last entry, keeping its Distance
                            // and offsets and changing only material, max step and the
                            // mask-derived flags. Nothing is added while the list is still empty.
                            if (res.Count > 0)
                            {
                                ControlPointOption opt = res[res.Count - 1];
                                opt = opt.Clone();
                                if (shape[tidx]["Material"])
                                    opt.MaterialID = shape[tidx].Get<int>("Material");
                                if (shape[tidx]["MaxStepSize"])
                                    opt.MaxStep = shape[tidx].Get<float>("MaxStepSize");
                                if ((opt.FlipMirrorSelect != 0))
                                    opt.Flip = (((opt.FlipMirrorSelect & options.MaterialFlipMask) & ((int)1 << opt.MaterialID)) != 0);
                                if ((opt.FlipMirrorSelect != 0))
                                    opt.Mirror = (((opt.FlipMirrorSelect & options.MaterialMirrorMask) & ((int)1 << opt.MaterialID)) != 0);
                                res.Add(opt);
                            }
                        }
                    }
                    tidx++;
                }
            }
            // An empty list means no control point lies strictly inside the range, in which case
            // the caller has only initialMaterialID and initialMaxStep.
            return res;
        }

    }
        #endregion

}
