/*
 * Moves this object each physics step toward the target's position plus a fixed Offset plus a lead
 * along the target's direction of travel. The follow rate starts low and ramps up after the target
 * first becomes enabled. The lead length lives in m_CurrOffsetAmount, which the two turn-point
 * methods set at once or tween over time. Start subscribes to SignalProvider.OnDirectionChanged,
 * so SignalProvider's Awake must have created that signal first.
 */
using UnityEngine;
using DG.Tweening;

namespace ColorTwist
{
    public class FollowTarget : SceneElementBase
    {
        /// <summary>
        /// Scales the fraction of the gap closed per step; FixedUpdate raises it from 0.1 to 1 over
        /// the first 1.6 seconds the target is enabled.
        /// </summary>
        private float FollowSpeed = 0.1f;
        public float RotationDuration = 0.1f;
        public PlayerBall Target;
        public Transform Camera;
        public Vector3 Offset;

        /// <summary>
        /// Length of the lead along the target's velocity direction. Start replaces this 3 with
        /// OffsetAmount through FarFromTurnPoint, and the turn-point methods change it later.
        /// </summary>
        private float m_CurrOffsetAmount = 3f;


        public float TimeToNewOffset = 1f;
        public float OffsetAmount;
        public bool LookAtTarget;

        /// <summary>
        /// Accumulated target position. It and _previousTargetPos both start at zero, so the first
        /// step adds the target's whole position and later steps add only its movement.
        /// </summary>
        private Vector3 _targetPos;
        private Vector3 _previousTargetPos;

        public bool ShouldRotate = true;
        protected Vector3 TargetRotation;
        /// <summary>
        /// Guards the speed ramp so it is scheduled once, on the first step that finds the target
        /// enabled.
        /// </summary>
        private bool wasSpeedFixed = false;

        protected void Start()
        {
            FarFromTurnPoint();
            _targetPos = Vector3.zero;
            SignalProvider.OnDirectionChanged.AddListener(UpdateDirection);
        }

        protected void OnDestroy()
        {
            SignalProvider.OnDirectionChanged.RemoveListener(UpdateDirection);
        }

        private void UpdateDirection(SignalProvider.DirectionData data)
        {
            if (ShouldRotate)
            {
                var deltaY = 0f;

                if (!Mathf.Approximately(data.To.x, 0))
                {
                    deltaY = data.To.x > 0 ? 90f : -90f;
                }
                else
                {
                    deltaY = data.To.z > 0 ? 0 : 180;
                }
            }
        }



        public void FixedUpdate()
        {
           
            if (Target != null && Target.enabled)
            {
                if (wasSpeedFixed == false)
                {
                    wasSpeedFixed = true;
                    // Eight delayed calls raise FollowSpeed in 0.2 second steps and reach 1 at 1.6
                    // seconds, so the follower eases in instead of jumping toward the target.
                    DOVirtual.DelayedCall(0.2f, () => FollowSpeed = 0.1f);
                    DOVirtual.DelayedCall(00.4f, () => FollowSpeed = 0.2f);
                    DOVirtual.DelayedCall(00.6f, () => FollowSpeed = 0.3f);
                    DOVirtual.DelayedCall(00.8f, () => FollowSpeed = 0.4f);
                    DOVirtual.DelayedCall(01.0f, () => FollowSpeed = 0.5f);
                    DOVirtual.DelayedCall(01.2f, () => FollowSpeed = 0.6f);
                    DOVirtual.DelayedCall(01.4f, () => FollowSpeed = 0.85f);
                    DOVirtual.DelayedCall(01.6f, () => FollowSpeed = 1f);
                }

                var targetPosDelta = Target.CachedTransform.position - _previousTargetPos;
                _targetPos += targetPosDelta;
                _previousTargetPos = Target.CachedTransform.position;

                if (LookAtTarget)
                {
                    this.CachedTransform.LookAt(this.Target.transform);
                }

                // The blend fraction is fixedDeltaTime × FollowSpeed × Target.Speed; with 0.02,
                // 0.5 and 10, the follower closes 10% of the gap each step. A stopped target has
                // zero velocity, whose normalized form is zero, so the lead drops out.
                this.CachedTransform.position = Vector3.Slerp(
                this.CachedTransform.position,
                _targetPos + this.Offset + (Target.CachedRigidBody.velocity.normalized * (m_CurrOffsetAmount)),
                Time.fixedDeltaTime * FollowSpeed * Target.Speed);
            }
        }

        public void TooCloseToTurnPoint(bool i_Animate = false)
        {
            // Killing tweens targeted at this stops an unfinished offset tween from either method,
            // so two tweens never fight over m_CurrOffsetAmount.
            DOTween.Kill(this);
            if (i_Animate)
            {
                DOTween.To(() => m_CurrOffsetAmount, x => m_CurrOffsetAmount = x, 0f, TimeToNewOffset)
                    .SetTarget(this);
            }
            else
            {
                m_CurrOffsetAmount = 0;
            }
        }
        public void FarFromTurnPoint(bool i_Animate = false)
        {
            // Uses the same kill-then-set pattern, aiming at OffsetAmount instead of zero; when
            // animated, the change takes TimeToNewOffset seconds.
            DOTween.Kill(this);
            if (i_Animate)
            {
                DOTween.To(() => m_CurrOffsetAmount, x => m_CurrOffsetAmount = x, OffsetAmount, TimeToNewOffset)
                    .SetTarget(this);
            }
            else
            {
                m_CurrOffsetAmount = OffsetAmount;
            }
        }
    }
}
