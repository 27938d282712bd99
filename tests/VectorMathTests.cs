/*
 * Unit tests for the Vec2, Vec3 and Number helpers, covering angles, rotation, XZ-plane
 * operations, equality, normalizing zero vectors and the scalar rules. Floating results are
 * compared to nine decimal places.
 */
using System;
using MonoScript.selneRo.Battle.XMath;
using Xunit;

namespace Tests
{
    public class VectorMathTests
    {
        [Fact]
        public void Vec2AnglesRotationAndNormalizing()
        {
            Assert.Equal(90, Vec2.Angle(Vec2.right, Vec2.up), 9);
            Assert.Equal(90, Vec2.SignedAngle(Vec2.right, Vec2.up), 9);
            Assert.Equal(-90, Vec2.SignedAngle(Vec2.up, Vec2.right), 9);
            // Takes raw components: turning from (1,0) to (1,-1) is clockwise, so the angle is
            // negative.
            Assert.Equal(-45, Vec2.SignedAngle_(1, 0, 1, -1), 9);
            Assert.Equal(0, Vec2.Angle(Vec2.zero, Vec2.up));
            var r = Vec2.Rotate(Vec2.right, Math.PI / 2);
            Assert.Equal(0, r.x, 9);
            Assert.Equal(1, r.y, 9);
            var z = Vec2.zero;
            // Normalizing a zero vector must leave it at zero length.
            z.Normalize();
            Assert.Equal(0, z.magnitude);
            Assert.Equal(1, new Vec2(3, 4).normalized.magnitude, 9);
        }

        [Fact]
        public void Vec3RotationXZEqualityAndNormalizing()
        {
            var v = Vec3.RotateXZ(new Vec3(1, 7, 0), Math.PI / 2);
            Assert.True(v == new Vec3(0, 7, 1));
            var w = new Vec3(1, 2, 0);
            w.RotateXZ(Math.PI);
            Assert.True(w == new Vec3(-1, 2, 0));
            // A 0.001 difference in y still makes the vectors unequal.
            Assert.True(new Vec3(0, 0, 0) != new Vec3(0, 0.001, 0));
            Assert.Equal(0, Vec3.zero.normalized.magnitude);
            // Y is ignored: sqrt(3² + 4²) = 5.
            Assert.Equal(5, Vec3.DistanceXZ(new Vec3(0, 9, 0), new Vec3(3, -9, 4)), 9);
            // The result's y is 0, although both inputs have y = 5.
            Assert.True(Vec3.LerpXZ(new Vec3(0, 5, 0), new Vec3(4, 5, 8), 0.25) == new Vec3(1, 0, 2));
        }

        [Fact]
        public void NumberRules()
        {
            Assert.Equal(1, Number.Sign(1e-9));
            // Small negatives give 0, not -1.
            Assert.Equal(0, Number.Sign(-1e-9));
            Assert.Equal(-1, Number.Sign(-1));
            // t is not clamped, so 2 + (4 - 2) * 1.5 = 5.
            Assert.Equal(5, Number.Lerp(2, 4, 1.5));
            Assert.Equal(3, Number.Clamp(1, 3, 2));
            Assert.True(Number.Approximately(0.1 + 0.2, 0.3) == false);
            Assert.True(Number.Approximately(1, 1));
        }
    }
}
