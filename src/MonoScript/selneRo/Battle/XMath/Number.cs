/*
 * Shared double constants and small helpers for battle math. Sign builds on IsZero, so values
 * within kEpsilon of zero count as zero, while Approximately uses the far smaller epsilon.
 */
namespace MonoScript.selneRo.Battle.XMath
{
    using System;

    public static class Number
    {
        public static readonly double maxValue = 1.7976931348623157E+308;
        public static readonly double minValue = -1.7976931348623157E+308;
        public static readonly double epsilon = 1.401298E-45;
        public static readonly double half = 0.5;
        public static readonly double one = 1;
        public static readonly double zero = 0;
        public static readonly double ten = 10;
        public static readonly double hundred = 100;
        public static readonly double gravity = 9;
        /// A small value used when comparing floats.
        public static readonly double kEpsilon = 1E-05;
        public static readonly double kEpsilonNormalSqrt = 1e-15;
        public static readonly double k1OverSqrt2 = 0.7071067811865476;
        public static readonly double pi = 3.141592653589793;
        public static readonly double deg2rad = 0.017453292519943295;
        public static readonly double rad2deg = 57.29577951308232;

        /// <summary>
        /// The v &gt; 0 test runs first, so 1e-7 gives 1, while -1e-7 falls through to IsZero and
        /// gives 0.
        /// </summary>
        public static int Sign(double v)
        {
            return v > 0 ? 1 : (IsZero(v) ? 0 : -1);
        }

        public static bool IsZero(double value)
        {
            return System.Math.Abs(value) < kEpsilon;
        }

        /// <summary>
        /// The tolerance is epsilon (about 1.4e-45), not kEpsilon, so only a difference below that
        /// counts as equal.
        /// </summary>
        public static bool Approximately(double a, double b)
        {
            return System.Math.Abs(a - b) < epsilon;
        }

        /// <summary>
        /// p is not clamped: with a=0, b=10 and p=2 the result is 20.
        /// </summary>
        public static double Lerp(double a,  double b, double p)
        {
            return a + (b - a) * p;
        }

        /// <summary>
        /// Min runs before Max, so Clamp(5, 0, 3) gives Min(5,3)=3 and then Max(3,0)=3; if min &gt;
        /// max, the result is min.
        /// </summary>
        public static double Clamp(double a, double min, double max)
        {
            return System.Math.Max(System.Math.Min(a, max), min);
        }
    }
}
