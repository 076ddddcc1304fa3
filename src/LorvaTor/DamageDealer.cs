/*
 * Damage amount that SimpleUnitHealth reads from objects entering its trigger.
 */
using UnityEngine;

namespace LorvaTor
{
    public class DamageDealer : MonoBehaviour
    {
        public FloatReference DamageAmount;
    }
}
