/*
 * Small helpers: a color lookup that logs an error and falls back to white, and comparisons of
 * floats and vectors that ignore sign.
 */
using Sirenix.Serialization;
using UnityEngine;

namespace ColorTwist
{
    public static class Utils
    {

        public static Color ParseColor(BaseColor color)
        {
            if (Settings.ColorTable.ContainsKey(color))
            {
                return Settings.ColorTable[color];
            }
            Debug.LogErrorFormat("Color not found for BaseColor {0}", color);
            return Color.white;
        }

        public static bool AbsEqual(Vector3 a, Vector3 b)
        {
            return AbsEqual(a.x, b.x) && AbsEqual(a.y, b.y) && AbsEqual(a.z, b.z);
        }

        public static Vector3 AbsVector3(Vector3 a)
        {
            return new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
        }

        public static bool AbsEqual(float a, float b)
        {
            // Compares magnitudes, so -2 and 2 count as equal; the Vector3 overload applies this
            // per axis, which makes (-1, 2, 0) equal to (1, -2, 0).
            return Mathf.Approximately(Mathf.Abs(a), Mathf.Abs(b));
        }
    }
}
