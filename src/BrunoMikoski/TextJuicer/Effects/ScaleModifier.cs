/*
 * Scales each vertex's x and y by the same curve value of the character's progress.
 */
using UnityEngine;

namespace BrunoMikoski.TextJuicer.Effects
{
    [AddComponentMenu("UI/Text Juicer/Effects/Scale")]
    public class ScaleModifier : VertexModifier
    {
        [SerializeField]
        private AnimationCurve curve = new AnimationCurve(new Keyframe(0, 1));

        public override void Apply(CharacterData characterData, ref UIVertex uiVertex)
        {
            // Raw positions are multiplied, so scaling is about the mesh origin; the default key
            // at value 1 leaves vertices unchanged.
            uiVertex.position.y *= curve.Evaluate(characterData.Progress);
            uiVertex.position.x *= curve.Evaluate(characterData.Progress);
        }
    }
}
