using UnityEngine;
using UnityEngine.UI;
namespace LorvaTor
{
    public class TextReplacerInt : MonoBehaviour
    {
        public Text Text;
        public IntVariable Variable;
        public bool AlwaysUpdate = false;

        #region Life Cycle
        private void OnEnable() {
            // Writes the current value once so the text is right before the first change.
            if (Variable != null)
                Text.text = Variable.Value.ToString();

            // AlwaysUpdate polls in Update instead of subscribing, which also catches changes such
            // as inspector edits that bypass the Value setter.
            if (AlwaysUpdate == false && Variable != null)
                Variable.OnValueChanged += onValueChanged;
        }

        private void OnDisable() {
            // Removing a handler that was never added does nothing, so no AlwaysUpdate check is
            // needed.
            if (Variable != null)
                Variable.OnValueChanged -= onValueChanged;
        }
        #endregion

        #region Callbacks
        private void onValueChanged(int i_Value) {
            Text.text = i_Value.ToString();
        }
        #endregion

        // #### Hack ####
        // VARIABLES: If the value or the struct member changes, make sure to call SetValue()/SetMember(). Create your own wrapper if needed!
        private void Update() {
            if (AlwaysUpdate && Variable != null)
                Text.text = Variable.Value.ToString();
        }
    }
}
