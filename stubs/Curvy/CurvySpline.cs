// Stand-in for Curvy (FluffyUnderware.Curvy), the spline library, not the library itself: a spline
// runs through its control points, the child objects that carry a CurvySplineSegment, in order,
// straight from one to the next (other children, such as what rides the spline, are no part of
// its path). TF is the fraction of the length (0 at the first point, 1 at the last), positions are
// local to the spline. Only the members the game calls are here; the enums and event arguments the
// game keeps in src/FluffyUnderware are not repeated.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public partial class CurvySpline : MonoBehaviour
    {
        /// <summary>The control points: the children that carry a CurvySplineSegment, in order.</summary>
        List<CurvySplineSegment> ControlPoints()
        {
            var points = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var segment = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (segment != null) points.Add(segment);
            }
            return points;
        }

        List<Vector3> Points() => ControlPoints().ConvertAll(cp => cp.transform.localPosition);

        public int ControlPointCount => ControlPoints().Count;

        public float Length
        {
            get
            {
                var p = Points();
                float length = 0f;
                for (int i = 1; i < p.Count; i++) length += Vector3.Distance(p[i - 1], p[i]);
                return length;
            }
        }

        public Vector3 InterpolateByDistance(float distance)
        {
            var p = Points();
            if (p.Count == 0) return Vector3.zero;
            for (int i = 1; i < p.Count; i++)
            {
                float d = Vector3.Distance(p[i - 1], p[i]);
                if (distance <= d || i == p.Count - 1)
                    return d <= 0f ? p[i] : Vector3.Lerp(p[i - 1], p[i], Mathf.Clamp01(distance / d));
                distance -= d;
            }
            return p[0];
        }

        /// <summary>The distance along the spline of control point index.</summary>
        public float DistanceAt(int index)
        {
            var p = Points();
            float distance = 0f;
            for (int i = 1; i <= index && i < p.Count; i++) distance += Vector3.Distance(p[i - 1], p[i]);
            return distance;
        }

        public Vector3 Interpolate(float tf) => InterpolateByDistance(TFToDistance(tf));

        public float TFToDistance(float tf) => Mathf.Clamp01(tf) * Length;

        public float DistanceToTF(float distance)
        {
            float length = Length;
            return length <= 0f ? 0f : Mathf.Clamp01(distance / length);
        }

        /// <summary>The TF of the point of the spline nearest to a local position.</summary>
        public float GetNearestPointTF(Vector3 localPosition)
        {
            var p = Points();
            float best = float.MaxValue, bestDistance = 0f, walked = 0f;
            for (int i = 1; i < p.Count; i++)
            {
                Vector3 seg = p[i] - p[i - 1];
                float len = seg.magnitude;
                float along = len <= 0f ? 0f : Mathf.Clamp(Vector3.Dot(localPosition - p[i - 1], seg / len), 0f, len);
                float dist = Vector3.Distance(localPosition, p[i - 1] + (len <= 0f ? Vector3.zero : seg / len * along));
                if (dist < best) { best = dist; bestDistance = walked + along; }
                walked += len;
            }
            return DistanceToTF(bestDistance);
        }
    }
}
