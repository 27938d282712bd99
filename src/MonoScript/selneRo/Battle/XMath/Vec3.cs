/*
 * Double-precision 3D vector offering in-place and returning variants of normalize, scale and
 * rotation, plus helpers that work only on the x/z plane. It converts implicitly to and from
 * Unity's float Vector3, and each component is cast to float on the way out, so precision is lost
 * there. Equality compares each component within a tolerance rather than exactly.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace MonoScript.selneRo.Battle.XMath 
{
    public struct Vec3
    {
        public double x;
        public double y;
        public double z;

        public static readonly Vec3 right = new Vec3(1, 0, 0);
        public static readonly Vec3 left = new Vec3(-1, 0, 0);
        public static readonly Vec3 up = new Vec3(0, 1, 0);
        public static readonly Vec3 down = new Vec3(0, -1, 0);
        public static readonly Vec3 zero = new Vec3(0, 0, 0);

        public Vec3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double magnitude => Math.Sqrt(x * x + y * y + z * z);

        public double sqrMagnitude => x * x + y * y + z * z;

        public Vec3 normalized
        {
            get
            {
				double mag = magnitude;
				// A zero vector stays zero instead of dividing by zero; for example, (3,0,4) has
				// magnitude 5 and becomes (0.6,0,0.8).
				double _mag = mag > 0 ? 1 / mag : 0;
				return new Vec3(x * _mag, y * _mag, z * _mag);
			}
        }

        public static Vec3 CloneXZ(Vec3 other)
		{
			return new Vec3(other.x, 0, other.z);
		}

        /// <summary>
        /// Mutates in place, and Vec3 is a struct, so calling this on a copy, such as a property's
        /// return value, leaves the original unchanged.
        /// </summary>
        public void Normalize()
		{
			double mag = magnitude;
			double _mag = mag > 0 ? 1 / mag : 0;
			this.x *= _mag;
			this.y *= _mag;
			this.z *= _mag;
		}

		public void Scale(double v)
		{
			this.x *= v;
			this.y *= v;
			this.z *= v;
		}

		/// <summary>
		/// Rotates about the y axis by angle in radians and keeps y; for example, (1,0,0) rotated
		/// by π/2 gives x = 1·0 − 0·1 = 0 and z = 1·1 + 0·0 = 1, which is (0,0,1).
		/// </summary>
		public void RotateXZ(double angle)
		{
			double cos = Math.Cos(angle);
			double sin = Math.Sin(angle);
			// The old x is saved because the new z still needs it after x has been overwritten.
			double oldX = this.x;
			this.x = oldX * cos - this.z * sin;
			this.z = oldX * sin + this.z * cos;
		}

		public static Vec3 RotateXZ(Vec3 v, double angle)
		{
			double cos = Math.Cos(angle);
			double sin = Math.Sin(angle);
			double x = v.x * cos - v.z * sin;
			double z = v.x * sin + v.z * cos;
			return new Vec3(x, v.y, z);
		}

		/// <summary>
		/// Interpolates only x and z and sets y to 0; t goes straight to Number.Lerp.
		/// </summary>
		public static Vec3 LerpXZ(Vec3 a, Vec3 b, double t)
		{
			return new Vec3(Number.Lerp(a.x, b.x, t), 0, Number.Lerp(a.z, b.z, t));
		}

		/// <summary>
		/// Subtracts like the minus operator but forces y to 0, giving a difference on the x/z
		/// plane.
		/// </summary>
		public static Vec3 SubXZ(Vec3 a, Vec3 b)
		{
			return new Vec3(a.x - b.x, 0, a.z - b.z);
		}

        public void Set(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static double Distance(Vec3 a, Vec3 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// Ignores y, so two points stacked vertically are at distance 0.
        /// </summary>
        public static double DistanceXZ(Vec3 a, Vec3 b)
        {
            double dx = a.x - b.x, dz = a.z - b.z;
            return Math.Sqrt(dx * dx +  dz * dz);
        }
		
        public static double Dot(Vec3 a, Vec3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }
		
        public static Vec3 operator +(Vec3 a, Vec3 b)
        {
            return new Vec3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vec3 operator -(Vec3 a, Vec3 b)
        {
            return new Vec3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vec3 operator *(Vec3 a, double b)
        {
            return new Vec3(a.x * b, a.y * b, a.z * b);
        }

        public static Vec3 operator *(double b, Vec3 a)
        {
			return new Vec3(a.x * b, a.y * b, a.z * b);
        }

        public static Vec3 operator /(Vec3 a, double b)
        {
            return new Vec3(a.x / b, a.y / b, a.z / b);
        }

        public static Vec3 operator /(double b, Vec3 a)
        {
            return new Vec3(a.x / b, a.y / b, a.z / b);
        }

        public static implicit operator Vector3(Vec3 v)
        {
            return new Vector3((float)(v.x), (float)(v.y), (float)(v.z));
        }

        public static implicit operator Vec3(Vector3 v)
        {
            return new Vec3(v.x, v.y, v.z);
        }

        public override string ToString()
        {
            return string.Format("Vec3({0}, {1}, {2})", x, y, z);
        }

        /// <summary>
        /// Each component may differ by up to Number.kEpsilon, so vectors whose fields differ
        /// slightly still compare equal.
        /// </summary>
        public static bool operator ==(Vec3 lhs, Vec3 rhs)
        {
			double diff_x = Math.Abs(lhs.x - rhs.x);
			double diff_y = Math.Abs(lhs.y - rhs.y);
			double diff_z = Math.Abs(lhs.z - rhs.z);
			return diff_x <= Number.kEpsilon && diff_y <= Number.kEpsilon && diff_z <= Number.kEpsilon;
        }

        public static bool operator !=(Vec3 lhs, Vec3 rhs)
        {
			return !( lhs == rhs );
        }
    }
}
