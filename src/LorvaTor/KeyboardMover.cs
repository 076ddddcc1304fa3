/*
 * Moves this transform in the XY plane using two key pairs, at a speed read from a shared float
 * variable.
 */
using UnityEngine;

namespace LorvaTor
{
    public class KeyboardMover : MonoBehaviour
    {
        public FloatVariable MoveRate;

        public MoveAxis Horizontal = new MoveAxis(KeyCode.D, KeyCode.A);
        public MoveAxis Vertical = new MoveAxis(KeyCode.W, KeyCode.S);

        [System.Serializable]
        public class MoveAxis
        {
            public KeyCode Positive;
            public KeyCode Negative;

            public MoveAxis(KeyCode positive, KeyCode negative)
            {
                Positive = positive;
                Negative = negative;
            }

            /// <summary>
            /// Reads the keys at the moment of conversion: +1 for the positive key, -1 for the
            /// negative key, 0 when both or neither are held.
            /// </summary>
            public static implicit operator float(MoveAxis axis)
            {
                return (Input.GetKey(axis.Positive) ? 1.0f : 0.0f) - (Input.GetKey(axis.Negative) ? 1.0f : 0.0f);
            }
        }

        //Update, cause we want the attached transform to move in real time
        private void Update()
        {
            // Normalizing keeps diagonal speed equal to straight speed: D and W together give
            // (1,1,0), which becomes about (0.707,0.707,0).
            Vector3 movement = new Vector3(Horizontal, Vertical, 0).normalized;
            transform.position += movement * Time.deltaTime * MoveRate.Value;
        }
    }
}
