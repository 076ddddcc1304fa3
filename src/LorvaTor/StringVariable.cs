/*
 * String version of GenericVariable, created from the Variables/String menu.
 */
using UnityEngine;

namespace LorvaTor
{
    [CreateAssetMenu(menuName = "Variables/String")]
    public class StringVariable : GenericVariable<string>
    { 
        public StringVariable(){}
    }
}
