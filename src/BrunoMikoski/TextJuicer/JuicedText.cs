using BrunoMikoski.TextJuicer.Effects;
using UnityEngine;
using UnityEngine.UI;

namespace BrunoMikoski.TextJuicer
{
    [RequireComponent(typeof(Text))]
    [AddComponentMenu("UI/Text Juicer/Juiced Text")]
    public class JuicedText : BaseMeshEffect
    {
        /// <summary>
        /// Animation time of each character. Must be above zero (see CharacterData).
        /// </summary>
        [SerializeField]
        private float duration = 0.1f;
        /// <summary>
        /// Each character starts this long after the one before it.
        /// </summary>
        [SerializeField]
        private float delay = 0.05f;

        private CharacterData[] charactersData = new CharacterData[0];
        private float internalTime;
        private bool isPlaying;

        private void OnEnable()
        {
            internalTime = 0;
            isPlaying = true;
            SetDirty();
        }

        private void Update()
        {
            if (!isPlaying)
                return;

            internalTime += Time.deltaTime;
            // Plays until the last character has run its whole animation time.
            isPlaying = internalTime < (((Text)graphic).text.Length - 1) * delay + duration;
            SetDirty();
        }

        public void SetDirty()
        {
            graphic.SetVerticesDirty();
        }

        /// <summary>
        /// Four vertices per character: each goes through every VertexModifier with its character's data.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh)
        {
            int characterCount = vh.currentVertCount / 4;
            if (charactersData.Length != characterCount)
            {
                charactersData = new CharacterData[characterCount];
                for (int i = 0; i < characterCount; i++)
                    charactersData[i] = new CharacterData(i * delay, duration, i);
            }

            for (int i = 0; i < characterCount; i++)
                charactersData[i].UpdateTime(internalTime);

            VertexModifier[] vertexModifiers = GetComponents<VertexModifier>();
            UIVertex uiVertex = new UIVertex();
            for (int i = 0; i < characterCount * 4; i++)
            {
                vh.PopulateUIVertex(ref uiVertex, i);
                for (int j = 0; j < vertexModifiers.Length; j++)
                    vertexModifiers[j].Apply(charactersData[i / 4], ref uiVertex);
                vh.SetUIVertex(uiVertex, i);
            }
        }
    }
}
