/*
 * Moves a Rigidbody ball each frame by setting its velocity along MoveDirection and turning it to
 * face that way with the current plane's normal as up. After a turn point it also blends the
 * position toward the turn's aligned platform position. Trigger contacts are routed by tag.
 * Platforms may apply power-ups and raise the rollover signal, which comes back through
 * OnPlatformRollover to the platform's own contact handler. Turn points switch plane and
 * direction. Gems handle the contact themselves. Lives live in _GameManager, and Kill either
 * revives through a cloned exploding ball or ends the game.
 */
using System;
using UnityEngine;
using DG.Tweening;

using Random = UnityEngine.Random;

namespace ColorTwist
{
	[RequireComponent(typeof(Rigidbody))]
	public class PlayerBall : SceneElementBase {
		/// <summary>
		/// Told when the ball comes within, and later moves beyond,
		/// CloseToTurnPointToDeactivateCameraOffset of the next turn point.
		/// </summary>
		public FollowTarget CameraFollow;

		public GameObject Visual;

		public BaseColor Color = BaseColor.Blank;
		public float Speed = 0f;
		/// <summary>
		/// Captured in Start; ResumePlayer restores Speed to this value.
		/// </summary>
		float m_OrginalSpeed;
		public  bool IsRotateVisual;
		[SerializeField]
		protected float RotationSpeed = 3;
		public GameObject ModelContainer;
		public MeshExploder MeshExploder;
		public Vector3 MoveDirection = Vector3.forward;

        public ParticleSystem VisualEffectForPlayer;

        /// <summary>
        /// OnTriggerEnter reads entries 0 to 3 directly. Entries 0 and 1 need a PowerUp_SpeedBoost,
        /// entry 2 a PowerUp_DoubleScore and entry 3 a PowerUp_Protection on their powerUp object.
        /// </summary>
        public PowerUp[] PowerUps;

        [SerializeField]
        [TooltipAttribute("How much time it takes for ball to align its position after turn. Helps solve issue with late colision report")]
		protected float AlignDuration = 1.0f;
		public float PlatformOffset = 0.75f;
        public float ShakeDuration = 1;
        public float ShakeStrength = 2;
        public int ShakeVibration = 15;

        public Rigidbody CachedRigidBody { get; set; }
		/// <summary>
		/// Resolved with GetComponentInChildren on every access rather than cached.
		/// </summary>
		public Animator Animator{ get{ return ModelContainer.GetComponentInChildren<Animator>(); }}
		public int PathPosition { get; protected set; }

        [HideInInspector]
        public bool IsInvincible;

        [HideInInspector]
        public bool IsRotatableLocked;

        [HideInInspector]
        public bool IsPowerUpProtection;

        private Transform _rendererTransform;
		private float _lookRotationTimer;
		/// <summary>
		/// Null until the first turn point is reached, so AdjustPosition does nothing before then.
		/// </summary>
		private Vector3? _alignPos;
		private float _alignTimer;
        private PlaneType _currentPlane = PlaneType.Y;

		/// <summary>
		/// Reads and writes straight through to _GameManager.Instance.PlayerLives with no local
		/// copy.
		/// </summary>
		private int m_PlayerLives
		{
			get
			{
				return _GameManager.Instance.PlayerLives;
			}

			set
			{
				_GameManager.Instance.PlayerLives = value;
			}
		}

		protected void Awake()
        {
			_rendererTransform = Visual.transform;
		}
		
		/// <summary>
		/// setSpeed skips its work while CachedRigidBody is null, so velocity is first applied here
		/// once the Rigidbody is fetched. It also uses _rendererTransform, which Awake has already
		/// set.
		/// </summary>
		protected void Start () {
			m_OrginalSpeed = Speed;
			SignalProvider.OnPlatformRollover.AddListener(OnPlatformRollover);
			CachedRigidBody = GetComponent<Rigidbody>();
			setSpeed(Speed);
            IsRotatableLocked = false;
		}

		protected void OnDestroy()
        {
			SignalProvider.OnPlatformRollover.RemoveListener(OnPlatformRollover);
		}
		
		private Platform m_PrevPlatform;

		public float CloseToTurnPointToDeactivateCameraOffset = 3.0f;
		private bool m_IsCloseToTurnPoint;
		
		/// <summary>
		/// Velocity is reapplied every frame, so changes to Speed or MoveDirection take effect on
		/// the next Update.
		/// </summary>
		private void Update()
		{
			if (isActiveAndEnabled)
				{
				LookForward();
				AdjustPosition();
				setSpeed(Speed);

				// Only child 0 of TurnPointParent is measured. Turn points are destroyed on
				// contact in OnTriggerEnter, after which the next remaining child takes index 0.
				if (_GameManager.Instance.TurnPointParent.childCount > 0)
				{
					// The flag makes each camera call fire once per crossing. With an offset of 3,
					// a distance of 2.9 sets the flag and calls TooCloseToTurnPoint.
					// FarFromTurnPoint is called only once the distance exceeds 3. A distance of
					// exactly 3 changes nothing.
					if (m_IsCloseToTurnPoint == false)
					{
						if (Vector3.Distance(transform.position, _GameManager.Instance.TurnPointParent.GetChild(0).position) < CloseToTurnPointToDeactivateCameraOffset)

						{
							m_IsCloseToTurnPoint = true;
							CameraFollow.TooCloseToTurnPoint(true);
						}
					}
					else
					{
						if (Vector3.Distance(transform.position, _GameManager.Instance.TurnPointParent.GetChild(0).position) > CloseToTurnPointToDeactivateCameraOffset)
						{
							m_IsCloseToTurnPoint = false;
							CameraFollow.FarFromTurnPoint(true);
						}
					}
				}

			}
		}

		/// <summary>
		/// Only the coordinate along the current plane's axis is corrected: the aligned platform
		/// position plus the plane normal times PlatformOffset. The other two axes keep the ball's
		/// own position.
		/// </summary>
		private void AdjustPosition() {
			var pos = CachedTransform.position;
			if(_alignPos == null)
				return;
			switch(_currentPlane) {
				case PlaneType.X:
					pos.x = _alignPos.Value.x + _GameManager.GetPlaneNormal(_currentPlane).x * PlatformOffset;
					break;
				case PlaneType.Y:
					pos.y = _alignPos.Value.y + _GameManager.GetPlaneNormal(_currentPlane).y * PlatformOffset;
					break;
				case PlaneType.Z:
					pos.z = _alignPos.Value.z + _GameManager.GetPlaneNormal(_currentPlane).z * PlatformOffset;
					break;
			}
			// The running value is divided each frame, so progress is not linear. With
			// AlignDuration 0.5 and dt 0.02 it goes 0.04, 0.12, 0.28, 0.6, then caps at 1. From
			// then on the axis is snapped to the target every frame until the next turn point
			// resets the timer.
			_alignTimer = Mathf.Min(1.0f, (_alignTimer + Time.deltaTime) / AlignDuration);
			pos = Vector3.Lerp(CachedTransform.position, pos, _alignTimer);
			// MovePosition routes the correction through the Rigidbody instead of writing the
			// transform.
			CachedRigidBody.MovePosition(pos);
		}

		protected void OnTriggerEnter(Collider col) {
            if (col.tag == Settings.PlatformTag)
            {
                var platform = col.GetComponentInParent<Platform>();

                // The checks are separate ifs, not else-ifs. Every PowerUps entry whose
                // AngleActivated matches the cube's current side rotation fires, each destroying
                // the 3D object on the side with the same index.
                if (platform.IsPowerUpCube)
                {
                    if (Mathf.Approximately(platform.CurrentSide.Rotation, PowerUps[0].AngleActivated))
                        {
                        Destroy(platform.Sides[0].PowerUp3DObject);

                        Animator.SetBool("IsSpeedRun", true);
                        PowerUps[0].powerUp.GetComponent<PowerUp_SpeedBoost>().SpeedChange();
                    }

                    if (Mathf.Approximately(platform.CurrentSide.Rotation, PowerUps[1].AngleActivated))
                    {
                        Destroy(platform.Sides[1].PowerUp3DObject);
                        Animator.SetBool("IsSlowDown", true);
                        PowerUps[1].powerUp.GetComponent<PowerUp_SpeedBoost>().SpeedChange();
                    }

                    if (Mathf.Approximately(platform.CurrentSide.Rotation, PowerUps[2].AngleActivated))
                    {
                        Destroy(platform.Sides[2].PowerUp3DObject);

                        PowerUps[2].powerUp.GetComponent<PowerUp_DoubleScore>().IncreaseGemValue();
                    }

                    if (Mathf.Approximately(platform.CurrentSide.Rotation, PowerUps[3].AngleActivated))
                        {
                        Destroy(platform.Sides[3].PowerUp3DObject);

                        PowerUps[3].powerUp.GetComponent<PowerUp_Protection>().ActivateProtection();
                    }
                }

                // Repeated triggers from the platform last rolled over, and triggers from platforms
                // behind it (met again when a continued ball reappears), are ignored, so the
                // rollover signal fires once per platform.
                if (platform != m_PrevPlatform && platform.PathIdx >= PathPosition)
                {
                    // Example: with PathPosition 5, reaching the platform at index 9 gives a step
                    // of 4, logs a warning and sets PathPosition to 9.
                    var step = platform.PathIdx - PathPosition;
                    if (step > 2)
                    {
                        Debug.LogWarningFormat("Ball missed {0} platforms. Connection lost at {1}, regained at {2}", step,
                            PathPosition, platform.PathIdx);
                    }

                    // PathPosition is updated before the dispatch, and m_PrevPlatform only after
                    // it.
                    PathPosition = platform.PathIdx;
                    SignalProvider.OnPlatformRollover.Dispatch(platform);
                    m_PrevPlatform = platform;
                }
            }
            else if (col.tag == Settings.TurnPointTag) {
				var point = col.GetComponent<TurnPoint>();
				_currentPlane = point.Plane;
				// The signal carries both the old and new direction, so it must be sent before
				// MoveDirection is overwritten.
				SignalProvider.OnDirectionChanged.Dispatch(new SignalProvider.DirectionData(MoveDirection, point.Direction));
				MoveDirection = point.Direction;
				_alignPos = point.AlignPlatformPos;
				_alignTimer = 0;
				// Destroying the turn point makes it fire once. Resetting both timers restarts the
				// position blend and the turn toward the new heading.
				Destroy(col.gameObject);
				_lookRotationTimer = 0;
            }
            else if (col.tag == Settings.GemTag)
            {
                var gem = col.gameObject.GetComponent<GemBase>();
                gem.OnBallContact(this);
            }
        }

        public void SetPlayerVisualEffect(bool value)
        {
            if (value)
            {
                VisualEffectForPlayer.Play();
            }
            else
            {
                VisualEffectForPlayer.Stop();

            }
        }

		private void LookForward() {
			// The plane normal is the up vector, so the ball's orientation follows the current
			// plane.
			var lookRotation = Quaternion.LookRotation(MoveDirection, _GameManager.GetPlaneNormal(_currentPlane));
			_lookRotationTimer += Time.deltaTime;
			// The timer keeps growing, and Quaternion.Slerp clamps t to 1. About one second after
			// a turn, the rotation snaps to the target each frame.
			CachedTransform.rotation = Quaternion.Slerp(CachedTransform.rotation, lookRotation, _lookRotationTimer);
		}

		private void setSpeed(float speed)
        {
			if (CachedRigidBody != null) {
				CachedRigidBody.velocity = MoveDirection * speed;
				if (IsRotateVisual) {
					// The visual spins about the ball's right axis at speed times RotationSpeed
					// degrees per second. With speed 5, RotationSpeed 3 and dt 0.02, that is 0.3
					// degrees per frame.
					_rendererTransform.Rotate(CachedTransform.right, speed * RotationSpeed * Time.deltaTime, Space.World);
				}
			}
		}

        public void RandomizeColor(BaseColor i_ForceColor = BaseColor.Blank)
        {
            // A non-zero forced color is applied directly, with no random draw and no sound.
            if (i_ForceColor != 0)
            {
                Color = i_ForceColor;
                return;
            }

            var color = Color;
			var values = Enum.GetValues(typeof(BaseColor));
			// Draws random enum values until one is non-zero and differs from the current color.
			// This needs at least one such value, or the loop never ends.
			while (color == Color || color == 0) {
				if (color != 0)
					SoundManager.PlaySFX(SoundManager.SoundFXColorChange);
                var randomIndex = Random.Range (0, values.Length);
                color = (BaseColor) values.GetValue (randomIndex);
			}
			Color = color;
		}
		
		private void OnPlatformRollover(Platform platform) {
			// Reaching a rainbow platform clears the rotation lock on whichever platform
			// _GameManager holds as locked.
			if (platform is RainbowPlatform && _GameManager.Instance.LockedPlatform != null) {
				_GameManager.Instance.LockedPlatform.IsRotatableLocked = false;
			}
			platform.OnBallContact(this);
		}

		public float GetRadius() {
			// Assumes the collider is a SphereCollider. It returns the world-space half width of
			// its bounds on x.
			return ((CachedCollider as SphereCollider).bounds.extents.x);
		}
		
		public void DirectTo(Vector3 position) {
			// If the target equals the current position, the normalized vector is zero and the
			// ball stops moving.
			MoveDirection = (position - CachedTransform.position).normalized;
		}

        public void HidePlayer()
        {
            this.gameObject.SetActive(false);
        }

		public void PausePlayer()
        {
			// Disabling the component stops Update, so velocity stays at the zero set here.
			this.enabled = false;
			this.Animator.enabled = false;
			setSpeed(0);
		}

		public void ShowPlayer()
        {
			this.gameObject.SetActive(true);
		}

		public void ResumePlayer()
        {
			this.enabled = true;
			this.Animator.enabled = true;
			// Speed is reset to the value captured in Start, not to the value it had before the
			// pause.
			Speed = m_OrginalSpeed;
			setSpeed(m_OrginalSpeed);
		}

        public void ExplodePlayerAndShakeObject()
        {
            if (this.MeshExploder != null)
            {
                this.MeshExploder.Explode();
            }
            // The camera shake runs even when no MeshExploder is assigned.
            Camera.main.DOShakePosition(ShakeDuration, ShakeStrength, ShakeVibration);
        }

        public void Kill()
        {
            HidePlayer();
            SoundManager.PlaySFX(SoundManager.BallKill);

            // Example: with 3 lives the revive path runs and lives become 2. With 1 life the
            // game-over path runs and lives become 0.
            if (m_PlayerLives >1)
            {
                // Explode Current Ball

                var ReviveBall = Instantiate(this, CachedTransform.position, CachedTransform.rotation);

                ReviveBall.ExplodePlayerAndShakeObject();

                // The revive signal is sent 0.6 s later, after the clone's explosion has played,
                // and the clone is then destroyed.
                DOVirtual.DelayedCall(0.6f, () =>
                {
                    Destroy(ReviveBall.gameObject);
                    SignalProvider.OnGameOverRevive.Dispatch();
                    Debug.LogError("OnGameOverRevive");
                });

                // The main camera's field of view is tweened back to _GameManager's normal value
                // over 0.2 s.
                Camera.main.DOFieldOfView(_GameManager.Instance.FieldOfViewNormal, 0.2f);
            }
            else
            {
                // Game Over
                this.ExplodePlayerAndShakeObject();

                DOVirtual.DelayedCall(0.6f, () =>
                {
                    Destroy(this.gameObject);
                    SignalProvider.OnGameOver.Dispatch();
                });

            }

            // The decrement runs after either branch has scheduled its delayed callback, before
            // those callbacks fire.
            m_PlayerLives--;
        }

        [Serializable]
		public struct PowerUp
        {
            public GameObject powerUp;
            public float AngleActivated;
		}
	}
}
