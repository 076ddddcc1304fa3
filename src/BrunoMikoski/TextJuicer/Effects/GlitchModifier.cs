/*
 * Jitters each vertex sideways by a random offset whose range is rangeAmount scaled by a curve of
 * the character's progress.
 */
using UnityEngine;

namespace BrunoMikoski.TextJuicer.Effects
{
    [AddComponentMenu("UI/Text Juicer/Effects/Glitch")]
    public class GlitchModifier : VertexModifier
    {
        [SerializeField]
        private AnimationCurve forceCurve;
        [SerializeField]
        private float rangeAmount = 10;
        
        public override void Apply(CharacterData characterData, ref UIVertex uiVertex)
        { 
            float curveValue = rangeAmount * forceCurve.Evaluate(characterData.Progress);
            // A new offset is drawn for every vertex on every call; with a range of 10 and a curve
            // value of 0.5 it falls in [-5, 5].
            uiVertex.position.x += Random.Range(-curveValue, curveValue);
        }
    }
}
