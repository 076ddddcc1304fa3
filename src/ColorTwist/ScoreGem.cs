/*
 * A collectible gem placed on a platform. Initialize positions and parents it and tints it by its
 * score. On ball contact it plays effects, shows the awarded amount and pays diamonds scaled by
 * the score multiplier, then destroys itself.
 */
using UnityEngine;

namespace ColorTwist
{
    public class ScoreGem : GemBase
    {
        [System.Serializable]
        public struct ColorScheme
        {
            /// <summary>
            /// Score value this tint applies to; Initialize and the floating number both use the
            /// first entry with a matching Score.
            /// </summary>
            public int Score;
            public Color Color;
        }

        [SerializeField] public ParticleSystem ParticleDestruction;
        [SerializeField] protected GameObject FloatingNumber;
        [SerializeField] protected float PlatformOffset;
        [SerializeField] public ColorScheme[] Colors;

        public int Score;

        public void Initialize(int value, Platform p, Transform i_Parent)
        {
            AlignToPlatform(p);
            // Parented after positioning; Unity's parent setter keeps the world position just set.
            this.transform.parent = i_Parent;
            Score = value;
            foreach (var colorScheme in Colors)
            {
                if (colorScheme.Score != Score)
                {
                    continue;
                }
                
                // Reading material gives this renderer its own material copy, so only this gem is
                // tinted.
                GetComponentInChildren<Renderer>().material.color = colorScheme.Color;
                return;
            }
            
            // Reached only when no scheme matches, leaving the gem in its default colour.
            Debug.LogErrorFormat("No color found for ScoreGem. Score {0}", Score);
        }

        private void AlignToPlatform(Platform platform)
        {
            var platformPosition = platform.CachedTransform.position;
            var planeNormal = _GameManager.GetPlaneNormal(platform.Plane);
            // Lifts the gem off the platform along the plane normal by PlatformOffset.
            var planeNormalOffset = planeNormal * PlatformOffset;
            this.transform.position = platformPosition + planeNormalOffset;
            this.transform.LookAt(transform.position + platform.MoveDirection, planeNormal);
        }

        public override void OnBallContact(PlayerBall ball)
        {
            if (ParticleDestruction != null)
            {
                ParticleSystem ps = Instantiate(ParticleDestruction, transform.position, Quaternion.identity);
                GetComponentInChildren<MeshExploder>().Explode();
                Destroy(ps.gameObject, 2.5f);
            }
            if(FloatingNumber != null)
            {
                // With Score 5 and a multiplier of 2, the text reads 10, 10 diamonds are paid and
                // the double-money sound plays.
                FloatingNumber.GetComponent<TextMesh>().text = (Score*ScoreManager.Instance.MultiplicationScoreFactor).ToString();
                // When no entry matches, Array.Find returns a default ColorScheme, whose colour is
                // fully transparent.
                FloatingNumber.GetComponent<TextMesh>().color = System.Array.Find(Colors, i_Scheme => i_Scheme.Score == Score).Color;
                Instantiate(FloatingNumber, transform.position, Quaternion.identity);
                if (ScoreManager.Instance.MultiplicationScoreFactor > 1)
                    SoundManager.PlaySFX(SoundManager.GemMoneyDouble);
                else
                    SoundManager.PlaySFX(SoundManager.GemCollect);
            }
            ScoreManager.Instance.AddDiamonds(Score*ScoreManager.Instance.MultiplicationScoreFactor, false);
            Destroy(gameObject);
        }
    }
}
