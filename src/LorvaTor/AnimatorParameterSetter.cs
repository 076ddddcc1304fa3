/*
 * Copies a shared float variable into an Animator float parameter every frame, addressing the
 * parameter by a hash cached from its name.
 */
using UnityEngine;

namespace LorvaTor
{
    // Sends the value of a variable to an animator parameter.
    public class AnimatorParameterSetter : MonoBehaviour
    {
        [Tooltip("Variable to read from and send to the Animator as the specified parameter.")]
        public FloatVariable Variable;
        [Tooltip("Animator to set parameters on.")]
        public Animator Animator;
        [Tooltip("Name of the parameter to set with the value of Variable.")]
        public string ParameterName;

        [SerializeField]
        private int parameterHash;

        /// <summary>
        /// Runs in the editor whenever inspector fields change, so the serialized hash is
        /// recomputed each time ParameterName is edited.
        /// </summary>
        private void OnValidate()
        {
            parameterHash = Animator.StringToHash(ParameterName);
        }

        //Update Animator value every frame.
        private void Update()
        {
            Animator.SetFloat(parameterHash, Variable.Value);
        }
    }
}
