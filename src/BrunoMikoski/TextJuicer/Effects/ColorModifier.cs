/*
 * Blends each vertex colour toward a palette colour picked by the character's order, weighted by a
 * curve of the character's progress.
 */
using UnityEngine;

namespace BrunoMikoski.TextJuicer.Effects
{
    [AddComponentMenu("UI/Text Juicer/Effects/Color")]
    public class ColorModifier : VertexModifier
    {
        [SerializeField]
        private AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0));

        [SerializeField] private Color[] colors;
        public override void Apply(CharacterData characterData, ref UIVertex uiVertex)
        {
            // Order wraps around the palette, so order 5 with 3 colours picks index 2.
            Color colorAtIndex = colors[characterData.Order % colors.Length];
            Color originalText = uiVertex.color;

            colorAtIndex *= curve.Evaluate(characterData.Progress);
            originalText *= (1 - curve.Evaluate(characterData.Progress));
            
            // The weights are w and 1−w, so a curve value of 0.25 gives 75% original colour plus
            // 25% palette colour.
            uiVertex.color = originalText + colorAtIndex;
        }
    }
}
