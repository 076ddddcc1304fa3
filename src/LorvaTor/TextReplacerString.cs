/*
 * Shows a string variable in a UI Text, either by polling every frame or by reacting to the
 * variable's change event.
 */
using UnityEngine;
using UnityEngine.UI;
namespace LorvaTor
{
    public class TextReplacerString : MonoBehaviour
    {
        public Text Text;
        public StringVariable Variable;
        public bool AlwaysUpdate = false;

        #region Life Cycle
        /// <summary>
        /// Writes the current value once on enable. With AlwaysUpdate off, it then subscribes so
        /// that later changes rewrite the text.
        /// </summary>
        private void OnEnable() {
            if (Variable != null)
                Text.text = Variable.Value.ToString();

            if (AlwaysUpdate == false && Variable != null)
                Variable.OnValueChanged += onValueChanged;
        }

        /// <summary>
        /// Unsubscribes regardless of AlwaysUpdate; removing a handler that was never added leaves
        /// the delegate unchanged.
        /// </summary>
        private void OnDisable() {
            if (Variable != null)
                Variable.OnValueChanged -= onValueChanged;
        }
        #endregion

        #region Callbacks
        private void onValueChanged(string i_Text) {
            Debug.LogError("RANK VALUE CALLBACK");

            Text.text = i_Text;
        }
        #endregion

        // #### Hack ####
        // VARIABLES: If the value or the struct member changes, make sure to call SetValue()/SetMember(). Create your own wrapper if needed!
        private void Update() {
            // Polling path, which also catches changes that bypass the Value setter and so raise
            // no event.
            if (AlwaysUpdate && Variable != null)
                Text.text = Variable.Value;
        }
    }
}
