using System;
using UnityEngine;

namespace LorvaTor
{
    [Serializable]
    public class FloatReference
    {
        /// <summary>
        /// True by default, so a new field reads ConstantValue until switched. When false, Variable
        /// must be assigned.
        /// </summary>
        public bool UseConstant = true;
        public float ConstantValue;
        public FloatVariable Variable;

        //The constructor needs to reflect? the casting type, here FLOAT and it is called FloatReference
        public FloatReference()
        { }

        public FloatReference(float value)
        {
            UseConstant = true;
            ConstantValue = value;
        }

        //Does this value got assigned INSIDE the inspector (by the keyword of INSPECTOR) so UseConstant is true? or is it a reference to a variable, so UseConstant is false?
        public float Value
        {
            get { return UseConstant ? ConstantValue : Variable.Value; }
        }

        /// <summary>
        /// Lets a reference stand in for a float in comparisons and Mathf calls.
        /// </summary>
        public static implicit operator float(FloatReference reference)
        {
            return reference.Value;
        }
    }
}
