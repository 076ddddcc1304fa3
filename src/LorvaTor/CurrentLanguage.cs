/*
 * Shared asset holding the selected language, English unless changed.
 */
using UnityEngine;

namespace LorvaTor
{
    [CreateAssetMenu]
    public class CurrentLanguage : ScriptableObject
    {
        public Language Current = Language.English;
    }
}
