/*
 * Stretches each vertex's x by a curve of the character's progress and leaves y alone; the default
 * key at 1 keeps the text unchanged.
 */
using UnityEngine;

namespace BrunoMikoski.TextJuicer.Effects
{
    [AddComponentMenu("UI/Text Juicer/Effects/X")]
    public class XModifier : VertexModifier
    {
        [SerializeField]
        private AnimationCurve curve = new AnimationCurve(new Keyframe(0, 1));

        public override void Apply(CharacterData characterData, ref UIVertex uiVertex)
        {
            uiVertex.position.x *= curve.Evaluate(characterData.Progress);
        }
    }
}
