/*
 * Double-precision 2D vector math: a mutable value type with length, normalization, dot products,
 * angles, rotation and arithmetic operators, plus implicit conversions to and from
 * UnityEngine.Vector3. The angle helpers come in two forms, one taking Vec2 values and one taking
 * raw components, which compute the same results. Because Vec2 is a struct, the mutators
 * Normalize, Scale and Set change only the copy they are called on.
 */
using System;
using UnityEngine;

namespace MonoScript.selneRo.Battle.XMath
{
    public struct Vec2
    {
        // 注意这里xy都是double
        public double x, y;

        public Vec2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        
        public double magnitude
        {
            get { return System.Math.Sqrt(x * x + y * y); }
        }
        
        public double sqrMagnitude
        {
            get { return x * x + y * y; }
        }
        
        /// <summary>
        /// Returns a unit-length copy, or the zero vector when the length is zero, so the division
        /// by zero is avoided.
        /// </summary>
        public Vec2 normalized
        {
            get
            {
                var len = magnitude;
                var cof = len > 0 ? 1 / len : 0;
                return new Vec2(x * cof, y * cof);
            }
        }

        /// <summary>
        /// In-place counterpart of normalized with the same zero-length rule, e.g. (3,4) becomes
        /// (0.6,0.8).
        /// </summary>
        public void Normalize()
        {
            var len = magnitude;
            var cof = len > 0 ? 1 / len : 0;
            x *= cof;
            y *= cof;
        }

        public void Scale(double v)
        {
            x *= v;
            y *= v;
        }
        
        public void Set(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        
        public static double Distance(Vec2 a, Vec2 b)
        {
            return (a - b).magnitude;
        }

        public static double Dot(Vec2 a, Vec2 b)
        {
            return a.x * b.x + a.y * b.y;
        }
        
        /// <summary>
        /// Returns the unsigned angle between a and b from acos of dot/(|a||b|), scaled by
        /// Number.rad2deg. The denominator is computed as one square root of the product of the
        /// squared lengths. If either vector is near zero, it returns 0. The dot is clamped to
        /// [-1,1] because rounding can push it slightly outside, and Acos would then return NaN.
        /// </summary>
        public static double Angle(Vec2 a, Vec2 b)
        {
            double denominator = System.Math.Sqrt((a.x * a.x + a.y * a.y) * (b.x * b.x + b.y * b.y));
            // normalize too small.
            if (denominator < Number.kEpsilonNormalSqrt)
                return 0;
            double dot = Vec2.Dot(a, b) / denominator;
            // normalized dot.
            if (dot > 1)
                dot = 1;
            else if (dot < -1)
                dot = -1;
            // calculate angle from normalized dot.
            return System.Math.Acos(dot) * Number.rad2deg;
        }
        
        /// <summary>
        /// Takes its sign from the 2D cross product: for a=(1,0) it is positive for b=(0,1) (cross
        /// 1) and negative for b=(0,-1) (cross -1). Parallel or zero vectors give cross 0 and count
        /// as positive.
        /// </summary>
        public static double SignedAngle(Vec2 a, Vec2 b)
        {
            double unsigned_angle = Vec2.Angle(a, b);
            double sign = (a.x * b.y - a.y * b.x) >= 0f ? 1f : -1f;
            return unsigned_angle * sign;
        }
        
        /// <summary>
        /// Component-wise versions of Dot, Angle and SignedAngle that avoid building Vec2 values.
        /// They follow the same clamping and zero rules.
        /// </summary>
        public static double Dot_(double ax, double ay, double bx, double by)
        {
            return ax * bx + ay * by;
        }
        
        public static double Angle_(double ax, double ay, double bx, double by)
        {
            double denominator = Math.Sqrt((ax * ax + ay * ay) * (bx * bx + by * by));
            // normalize too small.
            if (denominator < Number.kEpsilonNormalSqrt)
                return 0;
            double dot = Vec2.Dot_(ax, ay, bx, by) / denominator;
            // normalized dot.
            if (dot > 1)
                dot = 1;
            else if (dot < -1)
                dot = -1;
            // calculate angle from normalized dot.
            return System.Math.Acos(dot) * Number.rad2deg;
        }
        
        public static double SignedAngle_(double ax, double ay, double bx, double by)
        {
            double unsigned_angle = Angle_(ax, ay, bx, by);
            double sign = (ax * by - ay * bx) >= 0f ? 1f : -1f;
            return unsigned_angle * sign;
        }

        /// <summary>
        /// Standard rotation matrix with the angle in radians, counterclockwise for positive
        /// values, e.g. Rotate((1,0), π/2) ≈ (0,1).
        /// </summary>
        public static Vec2 Rotate(Vec2 v, double angle)
        {
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            var nx = v.x * cos - v.y * sin;
            var ny = v.x * sin + v.y * cos;
            return new Vec2(nx, ny);
        }

        public static Vec2 operator +(Vec2 a, Vec2 b)
        {
            return new Vec2(a.x + b.x, a.y + b.y);
        }

        public static Vec2 operator -(Vec2 a, Vec2 b)
        {
            return new Vec2(a.x - b.x, a.y - b.y);
        }

        [IFix.Core.IDTag(0)]
        public static Vec2 operator *(Vec2 a, double b)
        {
            return new Vec2(a.x * b, a.y * b);
        }
        
        [IFix.Core.IDTag(1)]
        public static Vec2 operator *(double b, Vec2 a)
        {
            return new Vec2(a.x * b, a.y * b);
        }

        [IFix.Core.IDTag(0)]
        public static Vec2 operator /(Vec2 a, double b)
        {
            return new Vec2(a.x / b, a.y / b);
        }
        
        [IFix.Core.IDTag(1)]
        public static Vec2 operator /(double b, Vec2 a)
        {
            return new Vec2(a.x / b, a.y / b);
        }

        /// <summary>
        /// Narrows x and y to float and leaves z at 0, so precision is lost on a round trip.
        /// </summary>
        [IFix.Core.IDTag(0)]
        public static implicit operator Vector3(Vec2 v)
        {
            return new Vector3((float)(v.x), (float)(v.y));
        }
        
        [IFix.Core.IDTag(1)]
        public static implicit operator Vec2(Vector3 v)
        {
            return new Vec2(v.x, v.y);
        }

        public override string ToString()
        {
            return String.Format("Vec2({0}, {1})", x, y);
        }

        public static readonly Vec2 right = new Vec2(1, 0);
        public static readonly Vec2 left = new Vec2(-1, 0);
        public static readonly Vec2 up = new Vec2(0, 1);
        public static readonly Vec2 down = new Vec2(0, -1);
        public static readonly Vec2 zero = new Vec2(0, 0);
    }
}
