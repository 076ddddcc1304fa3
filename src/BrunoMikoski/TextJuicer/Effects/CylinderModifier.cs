using UnityEngine;

namespace BrunoMikoski.TextJuicer.Effects
{
    [AddComponentMenu("UI/Text Juicer/Effects/Cylinder")]
    public class CylinderModifier : VertexModifier
    {
        [SerializeField]
        private float radius = 10;

        public override void Apply(CharacterData characterData, ref UIVertex uiVertex)
        {
            //NOTE: Get the character X and get a new position on a circle equivalent to it
            float newCharacterPositionX = uiVertex.position.x;
            // The radius grows with progress but never goes below 1. With radius 10 and progress
            // 0.3 it is 3.
            float currentRadiusAngleScale = Mathf.Clamp(radius * characterData.Progress, 1, radius);

            // X is treated as arc length on that circle, so angle = x / r. With r 5 and x 0, z is
            // -5 and x stays 0.
            uiVertex.position.z = -currentRadiusAngleScale * Mathf.Cos(newCharacterPositionX / currentRadiusAngleScale);
            uiVertex.position.x = currentRadiusAngleScale * Mathf.Sin(newCharacterPositionX / currentRadiusAngleScale);
        }
    }
}
