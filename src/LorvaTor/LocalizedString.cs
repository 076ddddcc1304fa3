/*
 * Asset that stores one text in three languages and returns the one matching a shared
 * CurrentLanguage asset.
 */
using UnityEngine;

namespace LorvaTor
{
    [CreateAssetMenu]
    public class LocalizedString : ScriptableObject
    {
        [Multiline]
        public string English;
        [Multiline]
        public string Spanish;
        [Multiline]
        public string German;
        public CurrentLanguage CurrentLanguage;

        //Setting the text based on the current language
        public string Value
        {
            get
            {
                // The language is read on every access, so changing CurrentLanguage.Current
                // switches every string without reloading it.
                switch (CurrentLanguage.Current)
                {
                    case Language.English:
                        return English;
                    case Language.Spanish:
                        return Spanish;
                    case Language.German:
                        return German;
                    // Any other language value falls back to the English text.
                    default:
                        return English;
                }
            }
        }
        ///////////////////////////////////////////////////////////////////////////////////////
        //INIT
        private void OnEnable()
        {
            // Checks the CurrentLanguage reference when the asset loads, since Value dereferences
            // it.
            CurrentLanguage.ReferenceCheck(name, "CurrentLanguage");
        }
    }
}
