/*
 * Base for effects that rewrite a single vertex from its character's animation data; editing any
 * effect in the Inspector marks the sibling JuicedText dirty so it rebuilds.
 */
using UnityEngine;

namespace BrunoMikoski.TextJuicer.Effects
{
    [RequireComponent(typeof(JuicedText))]
    public abstract class VertexModifier : MonoBehaviour
    {
        private JuicedText juicedText;
        

        public abstract void Apply(CharacterData characterData, ref UIVertex uiVertex);
        
        private void OnValidate()
        {
            // RequireComponent guarantees that the lookup finds a JuicedText, and the result is
            // cached after the first validation.
            if (juicedText == null)
            {
                juicedText = GetComponent<JuicedText>();
            }
            
            juicedText.SetDirty();
        }
    }
}
