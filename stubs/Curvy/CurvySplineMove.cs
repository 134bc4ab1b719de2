// Stand-in for Curvy's spline mover, not the library itself: a mover rides its spline from the
// first control point to the last. In Custom mode the spline's _MoveTime (a distance) places it,
// and the spline shows its hidden movers once it moves (MoveFirst); otherwise MoveTo drives it at
// its speed. Reaching the end raises the spline's OnMoveEnd once.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Generator;

namespace FluffyUnderware.Curvy
{
    public partial class CurvySpline
    {
        public readonly CurvySplineMoveEvents Events = new CurvySplineMoveEvents();

        /// <summary>Whether the movers of this spline are on their way; _MoveTime is how far.</summary>
        public bool MoveFirst;

        public float _MoveTime;

        internal readonly List<CurvySplineMove> movers = new List<CurvySplineMove>();

        void Update()
        {
            if (!MoveFirst) return;
            movers.RemoveAll(m => !m);
            foreach (var m in movers)
                if (m.Spline == this && m.MovementMethod == C_MovementMode.Custom && !m.gameObject.activeSelf) m.gameObject.SetActive(true);
        }
    }

    public class CurvySplineMoveEvents
    {
        public readonly UnityEvent<CurvySplineMoveEventArgs> OnMoveEnd = new UnityEvent<CurvySplineMoveEventArgs>();
    }

    public class CurvySplineMove : MonoBehaviour
    {
        CurvySpline spline;
        public CurvySpline Spline
        {
            get => spline;
            set { spline = value; if (value != null && !value.movers.Contains(this)) value.movers.Add(this); }
        }
        public C_MovementMode MovementMethod;
        public float Speed;
        float distance;
        bool ended;

        public void MoveTo(CurvySpline spline, float speed)
        {
            Spline = spline;
            Speed = speed;
            MovementMethod = default;
            distance = 0f;
            ended = false;
        }

        void Update()
        {
            if (Spline == null || ended) return;
            distance = MovementMethod == C_MovementMode.Custom ? Spline._MoveTime : distance + Speed * Time.deltaTime;
            transform.position = Spline.transform.TransformPoint(Spline.InterpolateByDistance(distance));
            if (distance >= Spline.Length)
            {
                ended = true;
                Spline.Events.OnMoveEnd.Invoke(new CurvySplineMoveEventArgs { Mover = this });
            }
        }
    }
}

namespace FluffyUnderware.Curvy.Controllers
{
    public class CurvySplineMoveEventArgs
    {
        public CurvySplineMove Mover;
    }
}

namespace FluffyUnderware.Curvy.Generator
{
    public enum C_MovementMode { Speed, Custom }
}
