/*
 * Bool version of GenericVariable, created from the Variables/Bool asset menu.
 */
using UnityEngine;

namespace LorvaTor
{
    [CreateAssetMenu(menuName = "Variables/Bool")]
    public class BoolVariable : GenericVariable<bool>
    {
    }
}
