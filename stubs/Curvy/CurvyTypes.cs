// Stand-in for Curvy (FluffyUnderware.Curvy), not the library: the library types that the game's
// Curvy fragments under src/FluffyUnderware name, with the members they use. Control points
// (CurvySplineSegment) hold their distance along the spline, their options and their metadata.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.DevTools
{
    [AttributeUsage(AttributeTargets.All)]
    public class DTPropertyAttribute : PropertyAttribute { }

    public class DeprecationException : Exception
    {
        public DeprecationException(string message) : base(message) { }
    }
}

namespace FluffyUnderware.DevTools.Extensions { static class Namespace { } }
namespace FluffyUnderware.Curvy.Utils { static class Namespace { } }
namespace FluffyUnderware.Curvy.Controllers { static class Namespace { } }

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Nothing in this stub sets Spline, so it always stays null; in Curvy the event's constructor
    /// hands it the spline that raised it.
    /// </summary>
    public class CurvySplineEventArgs : EventArgs
    {
        public readonly CurvySpline Spline;
    }

    public enum CPAlignMode { ControlPoint_Start, ControlPoint_End }

    public interface IControlPointOption
    {
        bool Align { get; }
        bool StopAlign { get; }
        bool Join { get; }
        CPAlignMode AlignMode { get; }
    }

    /// <summary>A control point: where it lies along its spline, its generator options and metadata.</summary>
    public class CurvySplineSegment : MonoBehaviour
    {
        public float Distance;
        public Vector3 Position => transform.position;
        public Vector3 globalPosition { get => transform.position; set => transform.position = value; }
        public Quaternion globalOrientation { get => transform.rotation; set => transform.rotation = value; }
        public Quaternion LocalRotation { get => transform.localRotation; set => transform.localRotation = value; }
        public readonly Dictionary<int, Generator.ControlPointOption> Options = new Dictionary<int, Generator.ControlPointOption>();
        public readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();

        public bool this[string key] => Metadata.ContainsKey(key);
        public T Get<T>(string key) => (T)Metadata[key];
    }

    public partial class CurvySpline
    {
        /// <summary>The control point of index, its distance along the spline filled in.</summary>
        public CurvySplineSegment this[int index]
        {
            get
            {
                var segment = ControlPoints()[index];
                segment.Distance = DistanceAt(index);
                return segment;
            }
        }

        /// <summary>The index of the control point that starts the segment at tf.</summary>
        public int TFToIndex(float tf)
        {
            float distance = TFToDistance(tf);
            int index = 0;
            for (int i = 1; i < ControlPointCount && DistanceAt(i) <= distance; i++) index = i;
            return index;
        }
    }
}

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Empty in this stub, so no mesh or shape is ever generated; in Curvy this component runs its
    /// CG modules to build geometry along splines.
    /// </summary>
    public class CurvyGenerator : MonoBehaviour { }

    public class CGModule : MonoBehaviour { }

    public class CGMeshResource : MonoBehaviour { }

    public interface ICGResourceLoader
    {
        Component Create(CGModule cgModule, string context);
        void Destroy(CGModule cgModule, Component obj, string context, bool kill);
    }

    public interface ICGResourceCollection
    {
        int Count { get; }
        Component[] ItemsArray { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ResourceLoaderAttribute : Attribute
    {
        public readonly string ResourceName;
        public ResourceLoaderAttribute(string resName) { ResourceName = resName; }
    }

    public class PositionOffset
    {
        public float OrthoX, OrthoY;
    }

    /// <summary>The generator's options at one control point.</summary>
    public class ControlPointOption
    {
        public float Distance;
        public int MaterialID = -1;
        public float MaxStep;
        public bool Join;
        public object Tag;
        public PositionOffset PositionOffset = new PositionOffset();
        public float ScaleX = 1f, ScaleY = 1f;
        public Vector3 RotationOffset;
        public bool Flip, Mirror;
        public int FlipMirrorSelect;

        public ControlPointOption Clone()
        {
            var copy = (ControlPointOption)MemberwiseClone();
            copy.PositionOffset = new PositionOffset { OrthoX = PositionOffset.OrthoX, OrthoY = PositionOffset.OrthoY };
            return copy;
        }
    }

    public class CGDataRequestMetaCGOptions
    {
        public string Hash;
        public object Tag;
        public ControlPointOption Default = new ControlPointOption();
        public int MaterialFlipMask, MaterialMirrorMask;
    }
}
