/*
 * Mirrors a float variable into a UI slider each frame, in edit mode too, and skips while either
 * reference is unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor
{
    [ExecuteInEditMode]
    public class SliderSetter : MonoBehaviour
    {
        public Slider Slider;
        public FloatVariable Variable;

        private void Update()
        {
            if (Slider != null && Variable != null)
            {
                Slider.value = Variable.Value;
            }
        }
    }
}
