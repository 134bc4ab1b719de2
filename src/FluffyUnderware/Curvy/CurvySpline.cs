using System;
using UnityEngine;
using FluffyUnderware.DevTools;
using FluffyUnderware.DevTools.Extensions;
using FluffyUnderware.Curvy.Utils;

namespace FluffyUnderware.Curvy
{
    #region Attributes

    /// <summary>
    /// Defines CurvySpline bezier modes
    /// </summary>
    [Flags]
    public enum CurvyBezierModeEnum
    {
        /// <summary>
        /// No handles
        /// </summary>
        None=0,
        /// <summary>
        /// Connect handles directions (both sides stay same direction)
        /// </summary>
        Direction = 1 << 0,
        /// <summary>
        /// Connect Bezier handle lengths (both sides stay same lengths)
        /// </summary>
        Length = 1 << 1,
        /// <summary>
        /// Automatic connections: Sharp/Plus/Minus sides based on neighbour offset axis
        /// </summary>
        Connections = 1 << 2,
        /// <summary>
        /// If set, it will be called alongside others
        /// </summary>
        Combine = 1 << 3,
    }

    /// <summary>
    /// Defines how to handle connection handles
    /// </summary>
    public enum ConnectionHeadingEnum { 
        /// <summary>
        /// Sets connection much be pointed in the negative X axis direction
        /// </summary>
        Minus = -1, 
        /// <summary>
        /// Sharp connection, no need to point anywhere
        /// </summary>
        Sharp = 0, 
        /// <summary>
        /// Sets connection much be pointed in the positive X axis direction
        /// </summary>
        Plus = +1, 
        /// <summary>
        /// Determines plus/minus/sharp dynamically and sets connection directions accordingly
        /// </summary>
        Auto = 2
    };

    /// <summary>
    /// Behaviour of the spline
    /// </summary>
    public enum CurvyClamping { 
        /// <summary>
        /// Clamps spline-path between its first and last control point
        /// </summary>
        Clamp, 
        /// <summary>
        /// Makes the spline-path a loop. The last control-point is a copy of the first.
        /// </summary>
        Loop, 
        /// <summary>
        /// The spline-path moves back and forth. After the last control point, the path continues on in reverse.
        /// </summary>
        PingPong 
    };

    /// <summary>
    /// Calculation order of Combine handles
    /// </summary>
    public enum CurvyAdvBezierModeEnum
    {
        /// <summary>
        /// Deactivate combine mode
        /// </summary>
        None = 0,
        /// <summary>
        /// Process combine handles for direction
        /// </summary>
        Direction = 1,
        /// <summary>
        /// Process combine handles for Bezier lengths
        /// </summary>
        Length = 2,
        /// <summary>
        /// Automatic connection adjustment based on neighbour placement
        /// </summary>
        Combine = 8,
    }

    /// <summary>
    /// Orientation modes of a spline
    /// </summary>
    public enum CurvyOrientation
    {
        /// <summary>
        /// No spline orientation
        /// </summary>
        None,
        /// <summary>
        /// Orientation is automatically determined (based on up-axis)
        /// </summary>
        Dynamic,
        /// <summary>
        /// Orientation of each linearized point is predefined by spline nodes
        /// </summary>
        Static,
    }

    /// <summary>
    /// Allows a rolling segment by offsetting the spline orientations (up) on several segments
    /// </summary>
    public enum CurvyOrientationSwirl
    {
        /// <summary>
        /// No 
        /// </summary>
        None,
        /// <summary>
        /// These modes take values 1 to 3 after None at 0. Unity stores enums by value, so
        /// inserting or reordering entries changes saved settings.
        /// </summary>
        Segment,
        AnchorGroup,
        AnchorGroupAbs,

    }

    /// <summary>
    /// Plane in 3D space
    /// </summary>
    public enum CurvyPlane
    {
        /// <summary>
        /// XY axis
        /// </summary>
        XY,
        /// <summary>
        /// XZ axis
        /// </summary>
        XZ,
        /// <summary>
        /// YZ axis
        /// </summary>
        YZ
    }

    /// <summary>
    /// Defines how <b>Spline.Interpolate()</b> uses f
    /// </summary>
    public enum CurvyPositionMode
    {
        /// <summary>
        /// Position is interpreted as relative to whole spline (Does not work for BezierSpline)
        /// </summary>
        Relative,
        /// <summary>
        /// Position is interpreted as world unit value (meters, etc.)
        /// </summary>
        WorldUnits,
    }

    /// <summary>
    /// Defines the interpolation mode used between two spline nodes
    /// </summary>
    public enum CurvyInterpolation
    {
        /// <summary>
        /// Linear interpolation (fast)
        /// </summary>
        Linear = 0,
        /// <summary>
        /// Catmull-Rom interpolation (smoothed)
        /// </summary>
        CatmullRom = 1,
        /// <summary>
        /// TCB interpolation (smoothed)
        /// </summary>
        TCB = 2,
        /// <summary>
        /// Bezier interpolation (curving not based on tangent)
        /// </summary>
        Bezier = 3,
        /// <summary>
        /// B-Spline interpolation
        /// </summary>
        BSpline = 4,
    }

    /// <summary>
    /// Defines how control point order is handled in repeating segments
    /// </summary>
    public enum CurvyRepeatingOrderEnum
    {
        /// <summary>
        /// Random order
        /// </summary>
        Random,
        /// <summary>
        /// Keep the order of the nodes
        /// </summary>
        Row,
    }




    /// <summary>
    /// AttributeTargets.All lets this attach to any target. Name and Is2D are readonly, so they are
    /// set only in a constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CurvyShapeInfo : Attribute
    {
        public readonly string Name;
        public readonly bool Is2D;

    }

    #endregion


    #region Events

    /// <summary>
    /// Event arguments for default events
    /// </summary>
    public class CurvyEventArgs : EventArgs
    {
        /// <summary>
        /// Object that sent the event
        /// </summary>
        public readonly MonoBehaviour Sender;
        /// <summary>
        /// Data attached to the event
        /// </summary>
        public readonly object Data;
    }

    /// <summary>
    /// Event arguments for control point events
    /// </summary>
    public class CurvyControlPointEventArgs : CurvySplineEventArgs
    {
        /// <summary>
        /// None is 0, so it is the default for Mode. The other values tell whether ControlPoint was
        /// added before, added after or deleted.
        /// </summary>
        public enum ModeEnum { None, AddBefore, AddAfter, Delete }
        /// <summary>
        /// Describes the event mode
        /// </summary>
        public readonly ModeEnum Mode;
        /// <summary>
        /// Describes the control point that caused the event
        /// </summary>
        public readonly CurvySplineSegment ControlPoint;
    }

    #endregion

}
