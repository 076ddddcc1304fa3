/*
 * Hides platforms that sit between the camera and the ball or the upcoming platforms, and shows
 * them again once they stop blocking. A coroutine started in Start loops until the ball is gone.
 * Each pass sphere-casts from the camera toward the ball, then optionally toward the next path
 * platform and the next rotatable platform, and gathers blocking platforms and their path
 * neighbours into one list. It then reconciles that list with OptimizedPlatforms, the set hidden
 * on earlier passes. Pauses between casts spread the work over frames and shrink as the ball
 * speeds up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ColorTwist
{
    /// <summary>
    /// Emits raycast from camera to player and following platform, and deactivates overlaping platforms
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        [SerializeField] protected Transform MainCamera;
        [SerializeField] protected PlayerBall Ball;        
        [SerializeField] protected _GameManager GManager;
        /// <summary>
        /// Total pause for one full pass before speed scaling; CalculateWaitDuration splits it
        /// across the yields of a pass.
        /// </summary>
        [SerializeField, Tooltip("Duration in seconds for iteration. Bigger value - less load on CPU. Will be scaled with ball speed.")] protected float WaitDuration = 0.2f;
        [SerializeField, Tooltip("Spherecast radius for ball")] protected float BallHitAreaSize = 0.4f;
        [SerializeField, Tooltip("Spherecast radius for platforms")] protected float PlatformHitAreaSize = 1;        
        /// <summary>
        /// Compared as a path-index window, bounds included: with pathPosition 10 and a value of 7,
        /// platforms 3 through 17 are never hidden by that cast.
        /// </summary>
        [SerializeField, Tooltip("Platforms around cast target that will not be deactivated")] protected float NearestPlatforms = 7;
        /// <summary>
        /// A blocking platform at index 20 with a value of 5 also hides indices 15 through 24,
        /// because the loop's upper bound is exclusive.
        /// </summary>
        [SerializeField, Tooltip("Platforms around overlaping platform that will be deactivated")] protected int DeactivationNearest = 5;

        [SerializeField] protected int DebugRenderSteps = 40;
        [SerializeField] protected bool CastToNextPlatform = true;
        [SerializeField] protected bool CastToNextRotatable = true;
        [SerializeField] protected bool DebugOverlaps = true;


        /// <summary>
        /// Platforms this controller has hidden and must show again when they no longer block; only
        /// the coroutine changes it.
        /// </summary>
        protected List<Platform> OptimizedPlatforms = new List<Platform>();


        private void Start()
        {
            StartCoroutine(ProcessOverlaps());
        }

        private IEnumerator ProcessOverlaps()
        {
            List<Platform> platformsToShow = new List<Platform>();
            List<Platform> foundPlatforms = new List<Platform>();
            // Keeps foundPlatforms free of duplicates, since overlapping casts and neighbour
            // ranges often report the same platform.
            System.Action<Platform> addFound = p =>
            {
                if (!foundPlatforms.Contains(p))
                    foundPlatforms.Add(p);
            };

            // Runs one cast from the camera toward targetPos and adds each qualifying platform;
            // pathPosition is the target's path index, used to spare platforms close to it along
            // the path.
            System.Action<Vector3, int, float> collectHits = (targetPos, pathPosition, radius) =>
            {
                Vector3 cameraPos = MainCamera.position;
                // Squared distance, compared only with other squared distances below, so no square
                // root is taken.
                float dist = (targetPos - cameraPos).sqrMagnitude;

                var hits = CastSphere(targetPos, dist, radius);
                foreach (var hit in hits)
                {
                    var sceneObject = hit.transform.gameObject;
                    if (sceneObject.tag != Settings.PlatformTag)
                        continue;

                    var hitPosition = sceneObject.transform.position;
                    // A platform at exactly the target position is the target itself and must not
                    // hide itself.
                    if (hitPosition == targetPos)
                        continue;

                    float dist2 = (hitPosition - cameraPos).sqrMagnitude;
                    // Hits farther from the camera than the target lie behind it and cannot block
                    // the view.
                    if (dist2 > dist)
                        continue;

                    var platform = sceneObject.GetComponent<Platform>();
                    if (platform.PathIdx <= NearestPlatforms + pathPosition && platform.PathIdx >= pathPosition - NearestPlatforms)
                        continue;

                    addFound(platform);

                    // Neighbours skip the NearestPlatforms check, and the range includes the
                    // blocker itself, which addFound ignores as a duplicate.
                    for (int id = platform.PathIdx - DeactivationNearest; id < platform.PathIdx + DeactivationNearest; id++)
                    {
                        var neighbourPlatform = GManager.GetPlatformByIdx(id);
                        if (neighbourPlatform == null)
                            continue;
                        addFound(neighbourPlatform);
                    }
                }
            };

            while (true)
            {
                // Unity's null check also matches a destroyed ball, which ends the coroutine.
                if (Ball == null)
                    break;

                // One WaitForSeconds is built per pass and reused for every yield in that pass.
                var wait = CalculateWaitDuration();
                foundPlatforms.Clear();
                collectHits(Ball.CachedTransform.position, Ball.PathPosition, BallHitAreaSize);
                yield return wait;
                if (CastToNextPlatform)
                {
                    // The platform one index past the ball; if none is found, this cast and its
                    // yield are skipped, shortening the pass.
                    var nextPlatform = GManager.GetPlatformByIdx(Ball.PathPosition + 1);
                    if (nextPlatform)
                    {
                        collectHits(nextPlatform.CachedTransform.position, nextPlatform.PathIdx, PlatformHitAreaSize);
                        yield return wait;
                    }
                }
                if (CastToNextRotatable)
                {
                    var nextRotatable = GManager.GetNextRotatablePlatform();
                    if (nextRotatable)
                    {
                        collectHits(nextRotatable.CachedTransform.position, nextRotatable.PathIdx, PlatformHitAreaSize);
                        yield return wait;
                    }
                }

                platformsToShow.Clear();
                // Anything hidden earlier but not found on this pass is shown again and marked for
                // removal from the hidden set.
                foreach (var checkPlatform in OptimizedPlatforms)
                {
                    if (foundPlatforms.Contains(checkPlatform))
                        continue;

                    if (checkPlatform)
                        checkPlatform.Show();

                    platformsToShow.Add(checkPlatform);
                }

                if (foundPlatforms.Count > 0)
                {
                    foreach (var platform in foundPlatforms)
                    {
                        if (platform)
                            platform.Hide();
                    }

                    // Shown platforms leave the hidden set first, then newly found ones join it
                    // without duplicates.
                    OptimizedPlatforms.RemoveAll((platform1) => platformsToShow.Contains(platform1));
                    foreach (var platform in foundPlatforms)
                    {
                        if (OptimizedPlatforms.Contains(platform) || platformsToShow.Contains(platform))
                            continue;
                        OptimizedPlatforms.Add(platform);
                    }

                    
                }

                yield return wait;
            }
        }

        private YieldInstruction CalculateWaitDuration()
        {
            // The base of 2 counts the yield after the ball cast and the closing yield, and each
            // enabled optional cast adds one. With 0.2 s, both flags on and ball speed 2, each
            // yield waits 0.2 / 4 / 2 = 0.025 s, so a pass takes about 0.1 s; speeds below 1 count
            // as 1.
            float hitsCount = 2;
            if (CastToNextPlatform)
                hitsCount++;
            if (CastToNextRotatable)
                hitsCount++;

            return new WaitForSeconds(WaitDuration / hitsCount / Mathf.Max(Ball.Speed, 1f));
        }

        private RaycastHit[] CastSphere(Vector3 position, float distance, float radius)
        {
            // The ray starts at the camera and points at the target; Ray normalizes the direction
            // itself.
            var ray = new Ray(MainCamera.position, position - MainCamera.position);
            RaycastHit[] hits = Physics.SphereCastAll(ray, radius, distance);
            return hits;
        }

        private void OnDrawGizmos()
        {
            // Draws the three cast paths only in play mode, with a ball and DebugOverlaps on; it
            // ignores the CastToNext flags.
            if (!Application.isPlaying)
                return;
            if (!Ball)
                return;
            if (!DebugOverlaps)
                return;


            Gizmos.color = Color.blue;

            var ballp = Ball.CachedTransform.position;
            var mainp = MainCamera.position;

            DrawCameraLook(mainp, ballp, BallHitAreaSize);

            var nextPlatform = GManager.GetPlatformByIdx(Ball.PathPosition + 1);
            if (nextPlatform)
                DrawCameraLook(mainp, nextPlatform.CachedTransform.position, PlatformHitAreaSize);

            var nextRotatable = GManager.GetNextRotatablePlatform();
            if (nextRotatable)
                DrawCameraLook(mainp, nextRotatable.CachedTransform.position, PlatformHitAreaSize);
        }

        private void DrawCameraLook(Vector3 from, Vector3 to, float radius)
        {
            // Spheres run from the camera toward the target, with t stopping at (steps-1)/steps.
            // With 40 steps the last sphere sits at t = 0.975, so the target point itself gets
            // none.
            for (int i = 0; i < DebugRenderSteps; i++)
            {
                var p = Vector3.Lerp(from, to, (float)i / DebugRenderSteps);
                Gizmos.DrawWireSphere(p, radius);
            }
        }
    }
}
