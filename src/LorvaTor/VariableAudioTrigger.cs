using UnityEngine;

namespace LorvaTor
{
    //Trigger an audiosource, if our float variable is below a threshhold
    public class VariableAudioTrigger : MonoBehaviour
    {
        public AudioSource AudioSource;
        public FloatVariable Variable;
        public FloatReference LowThreshold;

        //Update, cause our variable could change anytime
        private void Update()
        {
            //Is our variable below our low threshhold?
            if (Variable.Value < LowThreshold)
            {
                //Start audio clip if not playing
                if (AudioSource.isPlaying == false)
                {
                    // The isPlaying check keeps Play from restarting the clip every frame while
                    // the value stays low.
                    AudioSource.Play();
                }
            }
            //Variable not below our low threshhold!
            else
            {
                //Stop audio clip if playing
                if (AudioSource.isPlaying)
                {
                    // Also reached when the value equals LowThreshold exactly.
                    AudioSource.Stop();
                }
            }
        }
    }
}
