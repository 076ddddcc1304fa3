/*
 * Int version of GenericVariable whose set and add helpers return the updated value, so a call can
 * be used inside an expression.
 */
using UnityEngine;

namespace LorvaTor
{
    //Create an int variable to drag around to your scripts
    [CreateAssetMenu(menuName = "Variables/Int")]
    public class IntVariable : GenericVariable<int>
    {
        public int SetValue(IntVariable value)
        {
            Value = value.Value;
            return Value;
        }

        public int AddValue(int amount)
        {
            // Goes through the Value setter, so OnValueChanged fires with the new sum.
            Value += amount;
            return Value;
        }

        public int AddValue(IntVariable amount)
        {
            Value += amount.Value;
            return Value;
        }
    }
}
