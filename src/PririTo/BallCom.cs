/*
 * Moves a ball along a ballistic arc toward a target. FlyTo sets constant horizontal speeds and a
 * launch vertical speed from the target and the flight time, and Update then integrates the
 * position each frame under GRAVITY. FlyTo must run before the first Update, because Update reads
 * the total time from the path object that FlyTo builds. Once that time has passed, or the height
 * drops below the target's, the ball is placed at the target height.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace PririTo
{
    public class BallCom : MonoBehaviour
    {
        public Vector3 m_targetPos;
        public Radar m_currentPath;
        /// <summary>
        /// Static, so one value is shared by every ball.
        /// </summary>
        public static float m_radius;
        private Vector3 m_lastPos;
        private float m_pathStartTime;
        protected Vector3 m_averSpeed;
        private float m_timePlus;
        public Vector3 m_loss;
        public float GRAVITY;
        public int groundLayer;
        public BallState m_ballState;
        protected Action<Vector3> falldownCallback;
        protected Action<Vector3> turndownCallback;
        public Radar lastTurndownRadar;

        public enum BallState
        {
            Flying, Rolling, Stop
        }

        protected virtual void Update()
        {
            float totalTime = GetFullTime();

            // Past the path's total time the ball lies on its target instead of integrating further.
            if (Time.time - m_pathStartTime > totalTime)
            {
                transform.localPosition = m_targetPos;
                return;
            }
            transform.localPosition = new Vector3(transform.localPosition.x + m_loss.x * Time.deltaTime, transform.localPosition.y + (m_averSpeed.y + m_timePlus + GRAVITY * Time.deltaTime / 2) * Time.deltaTime, transform.localPosition.z + m_loss.z * Time.deltaTime);

            // The speed gravity has added so far: it grows by g*dt every frame, and y moves by the
            // frame's mean speed. With GRAVITY -10 and dt 0.02 it grows by -0.2 per frame.
            m_timePlus += GRAVITY * Time.deltaTime;

            // On landing, the height is clamped to the target's before Rebound runs. The frame
            // then ends without updating m_lastPos.
            if (transform.localPosition.y < m_targetPos.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, m_targetPos.y, transform.localPosition.z);
                Rebound(m_targetPos.y);
                return;
            }
            m_lastPos = transform.localPosition;
        }

        private void Rebound(float y)
        {

        }

        public Radar GetRebound(Vector3 start, Vector3 spd, float g)
        {
            return null;
        }

        public Vector3 GetTargetPos()
        {
            return m_targetPos;
        }

        /// <summary>
        /// startTime delays the path clock, so GetCurrentTime stays negative until Time.time
        /// reaches the shifted start.
        /// </summary>
        public void FlyTo(Vector3 p, float sec, float startTime = 0)
        {
            m_pathStartTime = Time.time + startTime;
            m_currentPath = new Radar(transform.localPosition, p, sec, -GRAVITY);
            m_targetPos = p;
            // Horizontal speed stays constant, so 4 units in 2 s gives 2 per second.
            m_averSpeed.x = (p.x - transform.localPosition.x) / sec;
            m_loss.x = m_averSpeed.x;
            m_averSpeed.z = (p.z - transform.localPosition.z) / sec;
            m_loss.z = m_averSpeed.z;
            // Solves y0 + v*sec + GRAVITY*sec²/2 = p.y for v. Going from height 0 back to 0 in 2 s
            // with GRAVITY -10 gives v = 10.
            m_averSpeed.y = -1f * (transform.localPosition.y - p.y) / sec - 0.5f * GRAVITY * sec;
            m_timePlus = 0;
        }

        public float GetCurrentTime()
        {
            return Time.time - m_pathStartTime;
        }

        public float GetTimeAtY(float y)
        {
            return m_currentPath.GetSecAroundY(y);
        }

        public float GetFullTime()
        {
            return m_currentPath.GetFullTime();
        }

        public float GetPathStartTime()
        {
            return m_pathStartTime;
        }

        /// <summary>
        /// 1 s into a 2 s path gives 0.5. Before a delayed start the value is negative, and after
        /// the end it is above 1.
        /// </summary>
        public float GetRadarPercent()
        {
            return GetCurrentTime() / GetFullTime();
        }

        private void OnDestroy()
        {
        }
    }

}
