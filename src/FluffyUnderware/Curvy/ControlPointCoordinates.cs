/*
 * Serializable record that pairs one spline control point with a saved position and rotation.
 */
using System;
using FluffyUnderware.DevTools;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Stores the coordinates of a ControlPoint
    /// </summary>
    [Serializable]
    class ControlPointCoordinates
    {
        /// <summary>
        /// SerializeField makes Unity serialize these internal fields, which it would otherwise
        /// skip.
        /// </summary>
        [SerializeField]
        internal CurvySplineSegment ControlPoint;
        [SerializeField]
        internal Vector3 Position;
        [SerializeField]
        internal Quaternion Rotation;
    }
}
