/*
 * Vector helpers: rotation about the Y axis in degrees, a unit vector for an angle, and float
 * comparison within Mathf.Epsilon.
 */
using UnityEngine;

namespace Sylania
{
    public static class MathUtils
    {
        public static Vector3 RotateY(Vector3 vec, float y)
        {
            return Quaternion.Euler(0, y, 0) * vec;
        }

        public static Vector2 Rotate2(float degree)
        {
            var origin = Vector2.right;
            var rad = degree * Mathf.Deg2Rad;
            // Rotating (1, 0) leaves (cos, sin), so 90 degrees gives about (0, 1).
            return new Vector2(origin.x * Mathf.Cos(rad) - origin.y * Mathf.Sin(rad), origin.x * Mathf.Sin(rad) + origin.y * Mathf.Cos(rad));
        }

        public static bool floatEquals(float a, float b)
        {
            return a >= b - Mathf.Epsilon && a <= b + Mathf.Epsilon;
        }
    }
}
