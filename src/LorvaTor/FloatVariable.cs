using UnityEngine;

namespace LorvaTor
{
    //Create a float variable to drag around to your scripts
    [CreateAssetMenu(menuName = "Variables/Float")]
    public class FloatVariable : GenericVariable<float> 
    {
        public void AddValue(float amount)
        {
            // Goes through the Value setter, so listeners get one notification with the new total.
            Value += amount;
        }

        public void AddValue(FloatVariable amount)
        {
            Value += amount.Value;
        }
    }
}
