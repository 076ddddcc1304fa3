/*
 * Models one cube on the ball's path: its place in the path, its orientation, the coloured sides
 * it can show and how it rotates between them. Awake gives each instance an Id, caches its spacing
 * offset and reads the starting colour. Initialize must then run to place it in the path, pick a
 * random side, orient the cube, its texture and arrow, set the sign of the rotation step and
 * precompute the colours one and two twists away. Rotate and RandomizeRotation change the logical
 * rotation held in TargetRotation, and DetectColor maps it back to a Side.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace ColorTwist
{
    public class Platform : SceneElementBase
	{
        [Serializable]
        public struct BlankPlatFormTextures
        {
            public Vector3 CubesPostion;
            public PlaneType Plane;
            public Vector3 CubesDirection;
        }

        [Serializable]
        public struct Side
        {
            public BaseColor Color;
            public int Rotation;
            public GameObject PowerUp3DObject;
        }

        /// <summary>
        /// Shared by all platforms and only ever incremented, so each instance gets a distinct Id
        /// while the counter lives.
        /// </summary>
        protected static int IdCounter = 0;

        public _GameManager GameManager;        
        public PlayerBall Player;
        public Vector3 RotateTextureToFitArea;
        public BlankPlatFormTextures[] BlankCubeTextures;
        public Sprite[] Texture;
        [SerializeField] public SpriteRenderer CubeTexture;
        public GameObject FloatingNumber;
        public int RotationStep = 90;
        public float RotationDuration = 0.1f;
        public Color ScoreColor;
        /// <summary>
        /// Each side's Rotation is matched exactly against the normalized Rotation value to decide
        /// the current colour.
        /// </summary>
        [SerializeField] public Side[] Sides;
        [SerializeField] public Renderer PlatformRenderer;
        [SerializeField] protected Transform TargetTransform;
        [SerializeField] protected Transform Arrow;

        [SerializeField] public SpriteRenderer PlayerPlane;

        [SerializeField] public PlayerPlaneRenderer PlayerPlaneRenderer;
        [SerializeField] public Platform PrevPlatform;
        [SerializeField] public Platform NextPlatform;
        public PlaneType Plane;

        [SerializeField] public int Score = 5;
        [HideInInspector] public bool AvailableForOutfit = true;


        /// <summary>
        /// Logical orientation. Only its z changes on rotation, and it moves ahead of the visible
        /// transform while a rotate tween plays.
        /// </summary>
        protected Vector3 TargetRotation;

        [SerializeField] public bool IsColored;
        [SerializeField] public bool IsPowerUpCube;
        [SerializeField] public bool IsTurnPlatform;
        [HideInInspector] public bool IsRotatableLocked;
        
        [SerializeField, Tooltip("Duration in seconds that platform will try to find player")] protected float TryToLockDuration = 0.75f;

        [HideInInspector] public int Id;

        public Vector3 MoveDirection;
        /// <summary>
        /// A RotationStep of 0 marks a platform that never rotates.
        /// </summary>
        public bool IsRotatable => RotationStep != 0;

		public BaseColor CurrentColor { get; protected set; }
		public Side CurrentSide { get; protected set; }
        public int Rotation
		{
            // The stored z can build up past one turn through repeated Rotate calls; the getter
            // normalizes it with NGUIMath.WrapAngle360 before it is compared with side rotations.
            get { return NGUIMath.WrapAngle360((int)TargetRotation.z); }
            set { TargetRotation.z = value; }
        }

        /// <summary>
        /// Filled by Initialize for rotatable coloured platforms and read by ColoredPlatform when
        /// it chooses the ball's next colour.
        /// </summary>
        protected BaseColor OneTwistColor, TwoTwistColor;

        private Vector3 _planeNormal;
        private float _cachedOffset;

        /// <summary>
        /// Position along the path, set by Initialize; CameraController compares these indices to
        /// spare nearby platforms.
        /// </summary>
        public int PathIdx { get; protected set; }
        
        protected void Awake()
        {
            Id = IdCounter++;
            // Renderer depth plus the manager's cube spacing; GetOffset returns it unchanged.
            _cachedOffset = PlatformRenderer.bounds.size.z + _GameManager.Instance.CubeSpace;
            // Captures the starting orientation so later rotations change only z on top of it.
            TargetRotation = TargetTransform.eulerAngles;
            DetectColor();
        }

        /// <summary>
        /// Flips the sign of RotationStep for plane X platforms moving along ±z or ±y, and for
        /// plane Z platforms moving along ±x; other combinations keep it. Only the first matching
        /// component, checked as +z, +y, +x, −z, −y, −x, decides. The negation is in place, so a
        /// second call undoes the first.
        /// </summary>
        public void SetRotationStep()
        {
            if (IsRotatable)
            {
                // Rotatable platforms are unlocked each time the step is set.
                IsRotatableLocked = false;
                if (MoveDirection.z == 1)
                {
                    switch (Plane)
                    {
                        case PlaneType.X:
                            RotationStep = -RotationStep;
                            break;
                        case PlaneType.Y:
                            break;
                        case PlaneType.Z:
                            break;
                    }
                }

                else if (MoveDirection.y == 1)
                {
                    switch (Plane)
                    {
                        case PlaneType.X:
                            RotationStep = -RotationStep;
                            break;
                        case PlaneType.Y:
                            break;
                        case PlaneType.Z:
                            break;
                    }
                }

                else if (MoveDirection.x == 1)
                {
                    switch (Plane)
                    {
                        case PlaneType.X:
                            break;
                        case PlaneType.Y:
                            break;
                        case PlaneType.Z:
                            RotationStep = -RotationStep;
                            break;
                    }
                }

                else if (MoveDirection.z == -1)
                {
                    switch (Plane)
                    {
                        case PlaneType.X:
                            RotationStep = -RotationStep;
                            break;
                        case PlaneType.Y:
                            break;
                        case PlaneType.Z:
                            break;
                    }
                }
                else if (MoveDirection.y == -1)
                {
                    switch (Plane)
                    {
                        case PlaneType.X:
                            RotationStep = -RotationStep;
                            break;
                        case PlaneType.Y:
                            break;
                        case PlaneType.Z:
                            break;
                    }
                }
                else if (MoveDirection.x == -1)
                {
                    switch (Plane)
                    {
                        case PlaneType.X:
                            break;
                        case PlaneType.Y:
                            break;
                        case PlaneType.Z:
                            RotationStep = -RotationStep;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. Player must be set before RandomizeRotation, which returns early
        /// without it, and MoveDirection and Plane must be set before InitCubeTexture and
        /// SetRotationStep read them.
        /// </summary>
        public void Initialize(int idx, Transform parent, Vector3 moveDirecion, PlaneType plane, Vector3 planeNormal, PlayerBall i_PlayerBall, bool arrowVisible, bool isTurnPlatform)
        {
            name = "Platform" + idx;
            PathIdx = idx;
            Plane = plane;

            CachedTransform.parent = parent;

            Player = i_PlayerBall;

            if (IsRotatable)
                RandomizeRotation();

            MoveDirection = moveDirecion;
            _planeNormal = planeNormal;
            InitCubeTexture(isTurnPlatform);

            // Absolute values are used only for the cube's LookAt, so platforms moving along −x
            // and +x face the same way; the MoveDirection field keeps the sign for the arrow and
            // the rotation step.
            moveDirecion.x = Mathf.Abs(moveDirecion.x);
            moveDirecion.y = Mathf.Abs(moveDirecion.y);
            moveDirecion.z = Mathf.Abs(moveDirecion.z);

            CachedTransform.LookAt(CachedTransform.position + moveDirecion * 10, planeNormal);

            IsTurnPlatform = isTurnPlatform;

            InitArrow(arrowVisible);

            
            if (PlayerPlaneRenderer != null)
            {
                PlayerPlaneRenderer.Init(this, Player);
            }

            

            // Runs after MoveDirection and Plane are set and before the twist colours, so those
            // use the corrected sign.
            SetRotationStep();

            if (IsRotatable && IsColored)
            {
                // With Rotation 90 and a step of 90, the one- and two-twist sides are looked up at
                // 180 and 270; a rotation with no matching side gives Blank.
                var firstTwist = NGUIMath.WrapAngle360(Rotation + RotationStep);
                var secondTwist = NGUIMath.WrapAngle360(Rotation + 2 * RotationStep);
                OneTwistColor = DetectColorByRotation(firstTwist);
                TwoTwistColor = DetectColorByRotation(secondTwist);
            }
        }

        public virtual void OnBallContact(PlayerBall ball)
        {
            if (PlayerPlaneRenderer != null)
            {
                PlayerPlaneRenderer.RenderPlane(this);
            }            
            
            // Runs on every contact, including when a subclass goes on to kill the ball.
            _GameManager.Instance.ShowTutorial2(NextPlatform);
        }

        /// <summary>
        /// Walks NextPlatform links until it meets a ColoredPlatform, and returns null when the
        /// chain ends without one.
        /// </summary>
        public ColoredPlatform GetNextColoredPlatform()
        {
            var next = NextPlatform;
            var nextColored = next as ColoredPlatform;
            while (nextColored == null && next.NextPlatform != null)
            {
                next = next.NextPlatform;
                nextColored = next as ColoredPlatform;
            }
            return nextColored;
        }

        private void InitCubeTexture(bool isTurnPlatform)
        {
            // Turn platforms get no texture. For others, the first BlankCubeTextures entry
            // matching both MoveDirection and Plane places a random sprite, so Texture must be
            // non-empty. The entry's position is added to the platform's world position without
            // rotation.
            if(isTurnPlatform == false)
            {
                foreach (var blankCube in BlankCubeTextures )
                {                    
                    if(blankCube.CubesDirection == MoveDirection && Plane == blankCube.Plane)
                    {
                        CubeTexture.gameObject.SetActive(true);
                        CubeTexture.sprite = Texture[UnityEngine.Random.Range(0, Texture.Length)];
                        CubeTexture.transform.position = new Vector3(blankCube.CubesPostion.x + CachedTransform.position.x , blankCube.CubesPostion.y + CachedTransform.position.y , blankCube.CubesPostion.z + CachedTransform.position.z );
                        CubeTexture.transform.Rotate(RotateTextureToFitArea);
                        break;
                    }
                }
            }
        }

        private void InitArrow(bool arrowVisible)
        {
            // Platforms without an arrow skip this, and a hidden arrow is not re-aimed.
            if (!Arrow) return;

            Arrow.gameObject.SetActive(arrowVisible);

            if (!arrowVisible)
                return;

            // Uses the signed MoveDirection, so the arrow points the way the ball travels.
            Arrow.LookAt(Arrow.position + MoveDirection * 10, _planeNormal);
        }


	    public void RandomizeRotation()
	    {
	        // Needs sides and an assigned Player, so it does nothing before Initialize sets
	        // Player.
	        if (Sides == null || Sides.Length == 0 || Player == null)
	            return;

	        int idx = UnityEngine.Random.Range(0, Sides.Length);
	        
            Rotation = Sides[idx].Rotation;
	        // Applied instantly with no tween, since this sets up the starting side.
	        TargetTransform.eulerAngles = TargetRotation;

            DetectColor();
	    }

	    /// <summary>
	    /// Distance reserved for this cube along the path, cached once in Awake.
	    /// </summary>
	    public float GetOffset()
	    {
	        return _cachedOffset;
	    }

        public void Hide()
        {
            // Only the visual child is toggled; this component and its object stay active.
            TargetTransform.gameObject.SetActive(false);
        }

        public void Show()
        {
            TargetTransform.gameObject.SetActive(true);
        }

	    public virtual void Rotate(Action i_RotateFinishedCallback = null)
	    {
	        // The logical rotation advances at once, while the transform tweens to its current
	        // angles plus one step on z.
	        Rotation += RotationStep;
	        Vector3 target = TargetTransform.eulerAngles + new Vector3(0, 0, RotationStep);
            // In the tutorial the duration becomes 0.5 s and stays that way for later rotations of
            // this platform.
            if (_GameManagerGUI.Instance.TutorialController.IsShown)
                RotationDuration = .5f;
	        TargetTransform.DORotate(target, RotationDuration).OnComplete(() =>
	        {
	            // The input lock is cleared only when the tween completes; the callback, if any,
	            // runs after that.
	            _InputManager.Instance.IsRotationLocked = false;
	            if(i_RotateFinishedCallback != null)
	                i_RotateFinishedCallback();
	        });

	        // Runs before the tween ends, so CurrentColor already reports the side the cube is
	        // turning to.
	        DetectColor();
	    }

        public Side? GetSideByRotation(int i_Rotation)
        {
            Side? side = null;
	        // Scans every side; if several share a rotation, the last one wins. Returns null when
	        // none matches.
	        for (int i = 0; i < Sides.Length; i++)
	        {
	            if (i_Rotation == Sides[i].Rotation)
	            {
	                side = Sides[i];
	            }
	        }

            return side;
	    }

	    private void DetectColor()
	    {
            var side = GetSideByRotation(Rotation);
            // With no matching side, the previous CurrentColor and CurrentSide are kept.
            if (side.HasValue)
	        {
	            CurrentColor = side.Value.Color;
                CurrentSide = side.Value;
	        }
	    }

	    public BaseColor DetectColorByRotation(int i_Rotation)
	    {
	        // Blank is returned when no side has this rotation.
	        BaseColor color = BaseColor.Blank;
            var side = GetSideByRotation(i_Rotation);
            if (side.HasValue)
	        {
	            color = side.Value.Color;
	        }

	        return color;
	    }

	    public void SetMaterial(Material blankPlatformSpecialMat)
	    {
	        // Resets the visual child to face world forward with world up before the material is
	        // swapped.
	        TargetTransform.LookAt(TargetTransform.position + Vector3.forward * 10, Vector3.up);
	        PlatformRenderer.material = blankPlatformSpecialMat;

	    }
	}
}
