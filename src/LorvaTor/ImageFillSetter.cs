using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor
{
    //If the value of this image is bigger than minimum value, we basically call this image as filled - see Image_Type in Unity3D
    public class ImageFillSetter : MonoBehaviour
    {
        [Tooltip("Value to use as the current ")]
        public FloatReference Variable;
        [Tooltip("Min value that Variable to have no fill on Image.")]
        public FloatReference Min;
        [Tooltip("Max value that Variable can be to fill Image.")]
        public FloatReference Max;
        [Tooltip("Image to set the fill amount on.")]
        public Image Image;

        //Update
        private void Update()
        {
            // Min 0, Max 100 and Variable 25 give a fill of 0.25. fillAmount only shows on Image
            // types that use filling.
            Image.fillAmount = Mathf.Clamp01(Mathf.InverseLerp(Min, Max, Variable));
        }
    }
}
