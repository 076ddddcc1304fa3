/*
 * Converts a linear float variable to decibels each frame and writes the result to a mixer
 * parameter.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace LorvaTor
{
    public class AudioVolumeSetter : MonoBehaviour
    {
        public AudioMixer Mixer;
        public FloatVariable Variable;
        public string ParameterName = string.Empty;

        //Update, cause our variable could change anytime
        private void Update()
        {
            // 1 gives 0 dB and 0.5 about -6 dB; zero or negative input maps to -80 dB instead of
            // taking the log of zero.
            float value = Variable.Value > 0 ? (20 * Mathf.Log10(Variable.Value)) : -80;

            Mixer.SetFloat(ParameterName, value);
        }
    }
}
