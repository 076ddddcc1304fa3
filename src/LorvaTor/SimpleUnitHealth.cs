/*
 * Keeps a unit's health in a shared float variable, optionally resets it at start, and subtracts
 * damage when a DamageDealer enters the trigger.
 */
using UnityEngine;

namespace LorvaTor
{
    public class SimpleUnitHealth : MonoBehaviour
    {
        public FloatVariable HP;
        public bool ResetHP;
        public FloatReference StartingHP;

        private void Start()
        {
            if (ResetHP)
            {
                HP.SetValue(StartingHP);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();

            if (damageDealer != null)
            {
                // The FloatReference converts implicitly to float, so 10 damage adds -10.
                HP.AddValue(-damageDealer.DamageAmount);
            }
        }
    }
}
