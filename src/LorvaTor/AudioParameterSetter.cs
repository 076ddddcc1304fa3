using UnityEngine;
using UnityEngine.Audio;

namespace LorvaTor
{
    // Maps a variable between a min and max, then looks up a value in an animation curve to get a value in a different float range
    // and sends it to an audio mixer. This is useful for aligning a parameter like sirens speed with a variable like police distance
    // in a non-linear way. 
    public class AudioParameterSetter : MonoBehaviour
    {
        /// <summary>
        /// Runs every frame and sets the mixer even when the Variable has not changed.
        /// </summary>
        [Tooltip("Mixer to set the parameter in.")]
        public AudioMixer Mixer;
        [Tooltip("Variable to send to the mixer parameter.")]
        public FloatVariable Variable;
        [Tooltip("Name of the parameter to set in the mixer.")]
        public string ParameterName = string.Empty;
        [Tooltip("Minimum value of the Variable that is mapped to the curve.")]
        public FloatReference Min;
        [Tooltip("Maximum value of the Variable that is mapped to the curve.")]
        public FloatReference Max;
        /// <summary>
        /// With Min 100 and Max 200, a Variable of 150 samples the curve at 0.5. Values outside the
        /// range are held at the ends, and Min equal to Max always samples 0.
        /// </summary>
        [Tooltip("Curve to evaluate in order to look up a final value to send as the parameter.\nT=0 is when Variable == Min\nT=1 is when Variable == Max")]
        public AnimationCurve Curve;

        //Update, cause our variable could change anytime
        private void Update()
        {
            // Get a T value of where the Variable sits between Min and Max.
            // e.g. if Variable is 0 and Min/max are 100 and 200 then our T is 0, if Variable is 200 our T is 1.
            float t = Mathf.InverseLerp(Min.Value, Max.Value, Variable.Value);

            // Sample the curve using the T value we calculated.
            float value = Curve.Evaluate(Mathf.Clamp01(t));
            // The name must match a parameter exposed on the mixer.
            Mixer.SetFloat(ParameterName, value);
        }
    }
}
