/*
 * Checks the battle bullet tracks by stepping each one in fixed 1 ms frames until its update
 * returns false. It then compares the flight time, end position and callback counts with values
 * worked out by hand from the init arguments. Fly and Near are the shared helpers: Fly counts only
 * the frames that returned true and fails any track still running after its limit, and Near
 * compares two vectors within a distance tolerance.
 */
using System;
using Hotfix.selneRo.Battle;
using MonoScript.selneRo.Battle.XMath;
using Xunit;

namespace Tests
{
    public class BulletTrackTests
    {
        /// <summary>
        /// Every time asserted below is a multiple of this step, so it can be off by about one
        /// step; the asserted ranges leave room for that.
        /// </summary>
        private const double Dt = 0.001;

        /// <summary>Moves the track frame by frame until it ends; returns the flight time.</summary>
        private static double Fly(IBulletTrack track, double limit = 100)
        {
            double t = 0;
            while (track.update(Dt))
            {
                t += Dt;
                // The check runs every frame, so a track that never ends fails once limit seconds
                // are counted instead of hanging the test run.
                Assert.True(t < limit, "track never ended");
            }
            return t;
        }

        private static void Near(Vec3 expected, Vec3 actual, double tolerance = 0.05)
        {
            Assert.True(Vec3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");
        }

        [Fact]
        public void StaticTrackFiresEachIntervalUntilRepeatsAreUsed()
        {
            var track = new StaticTrack();
            int fired = 0;
            track.init(0.1, 0.2, 3, new Vec3(1, 2, 3), () => fired++);
            double t = Fly(track);
            Assert.Equal(3, fired);
            // 0.5 s is 0.1 plus the two 0.2 gaps between three firings.
            Assert.InRange(t, 0.49, 0.51);
            Near(new Vec3(1, 2, 3), track.position);
        }

        [Fact]
        public void TargetedTrackHomesOnTheTargetUntilItHits()
        {
            var track = new TargetedTrack();
            track.init(Vec3.zero, () => new Vec3(3, 0, 4), 10, 0.5, 2);
            double t = Fly(track);
            // The target is 5 away and the track stops 0.5 short of it. At speed 10 that takes (5
            // − 0.5) / 10 = 0.45 s and leaves it at 0.9 of (3, 0, 4), which is (2.7, 0, 3.6).
            Assert.InRange(t, 0.44, 0.46);
            Near(new Vec3(2.7, 0, 3.6), track.position, 0.02);

            // A step longer than the way left ends on the target.
            var close = new TargetedTrack();
            close.init(Vec3.zero, () => new Vec3(3, 0, 4), 10, 0, 0);
            // A single step of 1 s at speed 10 covers 10, more than the 5 to the target, so this
            // one update both arrives and returns false.
            Assert.False(close.update(1));
            Near(new Vec3(3, 0, 4), close.position, 1e-9);
        }

        [Fact]
        public void StraightTargetHoriTrackFliesTowardTheTargetOnTheGround()
        {
            var track = new StraightTargetHoriTrack();
            track.init(new Vec3(0, 0, 0), new Vec3(8, 5, 6), 5, 0.5, 1);
            Fly(track);
            // The target's height of 5 plays no part: (4, 0, 3) lies 5 from the origin along the
            // ground direction (0.8, 0, 0.6) toward (8, 6).
            Near(new Vec3(4, 0, 3), track.position);
        }

        [Fact]
        public void StraightTrackFallsToTheGroundOrLeavesTheArea()
        {
            var falling = new StraightTrack();
            falling.init(Vec3.zero, new Vec3(2, 0, 0), 10, 1, 5, -10, true, false, true, -100, 100);
            double t = Fly(falling);
            // The numbers fit a speed of 1 along x with a vertical start of 5 under −10: y = 5t −
            // 5t² is back at 0 at t = 1, when x is 1.
            Assert.InRange(t, 0.98, 1.02);
            Assert.Equal(0, falling.position.y);
            Assert.InRange(falling.position.x, 0.98, 1.02);

            var clamped = new StraightTrack();
            clamped.init(Vec3.zero, Vec3.right, 1, 2, 0, 0, true, false, true, -1, 0.5);
            Fly(clamped);
            // Moving right at 2, the track would pass the upper bound 0.5, and it must end exactly
            // on that bound.
            Near(new Vec3(0.5, 0, 0), clamped.position, 1e-9);

            var leaving = new StraightTrack();
            leaving.init(Vec3.zero, Vec3.left, 10, 2, 0, 0, true, true, true, -0.5, 1);
            // Moving left at 2, it crosses the lower bound −0.5 after 0.5 / 2 = 0.25 s.
            Assert.InRange(Fly(leaving), 0.24, 0.26);
        }

        [Fact]
        public void ParaCurveExplodeTrackArcsToThePointThenAppliesEachInterval()
        {
            var track = new ParaCurveExplodeTrack();
            double peak = 0;
            int reached = 0;
            var applied = new System.Collections.Generic.List<bool>();
            track.init(Vec3.zero, new Vec3(10, 0, 0), 2, 1, 0.5, 0.5, 3, () => reached++, first => applied.Add(first));
            double t = 0;
            while (track.update(Dt))
            {
                // The peak is sampled once a frame, so it can only fall short of the true apex;
                // that is why the asserted range stops at 3.0.
                peak = Math.Max(peak, track.position.y);
                t += Dt;
            }
            Assert.Equal(1, reached);
            // There are exactly two applications, and only the first is flagged true.
            Assert.Equal(new[] { true, false }, applied);
            Assert.InRange(t, 1.99, 2.01);
            Assert.InRange(peak, 2.99, 3.0);
            Assert.InRange(track.position.x, 9.9, 10);
        }

        [Fact]
        public void ParabolicTrackReachesItsTargetForEachInitKind()
        {
            var byVelocity = new ParabolicTrack();
            byVelocity.init_4InitVelocity(EBoarderEvent.BorderEvt_Destroy, Vec3.zero, new Vec3(1, 10, 0), 10, -100, 100);
            // With gravity 10, y = 10t − 5t² returns to 0 at t = 2, by which time x = 1 × 2 = 2.
            Assert.InRange(Fly(byVelocity), 1.99, 2.02);
            Assert.InRange(byVelocity.position.x, 1.98, 2.02);

            var toTarget = new ParabolicTrack();
            toTarget.init_4TargetPoint(EBoarderEvent.BorderEvt_Destroy, Vec3.zero, new Vec3(4, 1, 2), 10, 2, -100, 100);
            Assert.InRange(Fly(toTarget), 1.99, 2.01);
            Near(new Vec3(4, 1, 2), toTarget.position);

            var toPeak = new ParabolicTrack();
            toPeak.init_4PeakPoint(EBoarderEvent.BorderEvt_Destroy, Vec3.zero, new Vec3(2, 5, 0), 1, -100, 100);
            Fly(toPeak);
            // Rising 5 to the peak in 1 s needs g = 2 × 5 / 1² = 10.
            Assert.Equal(10, toPeak.gravity, 6);
            Near(new Vec3(2, 5, 0), toPeak.position);

            var overPeak = new ParabolicTrack();
            overPeak.init_4PeakAndTargetPoint(EBoarderEvent.BorderEvt_Destroy, Vec3.zero, new Vec3(6, 0, 0), 5, 2, -100, 100);
            Assert.InRange(Fly(overPeak), 1.99, 2.01);
            Near(new Vec3(6, 0, 0), overPeak.position);
        }

        [Fact]
        public void ParabolicTrackBorderEventsDestroyDropOrBounce()
        {
            var destroyed = new ParabolicTrack();
            destroyed.init_4InitVelocity(EBoarderEvent.BorderEvt_Destroy, Vec3.zero, new Vec3(5, 10, 0), 10, -1, 1);
            Assert.InRange(Fly(destroyed), 0.19, 0.21);
            // x moves at 5, so it reaches the border at 1 after 0.2 s and is left exactly on it.
            Assert.Equal(1, destroyed.position.x);

            var dropped = new ParabolicTrack();
            dropped.init_4InitVelocity(EBoarderEvent.BorderEvt_Drop, Vec3.zero, new Vec3(5, 10, 0), 10, -1, 1);
            Fly(dropped);
            Assert.Equal(1, dropped.position.x);
            // x stays on the border while the track keeps falling. With gravity 10, vy = 10 − 10t
            // drops below −10 only after t = 2.
            Assert.True(dropped.curVelocity.y < -10);

            var bounced = new ParabolicTrack();
            bounced.init_4InitVelocity(EBoarderEvent.BorderEvt_Bound, Vec3.zero, new Vec3(5, 10, 0), 10, -1, 1);
            Fly(bounced);
            // The x speed of 5 comes back reversed and at 0.3 of its size, −1.5, so the track ends
            // inside the border.
            Assert.Equal(-1.5, bounced.curVelocity.x, 6);
            Assert.True(bounced.position.x < 1);
        }
    }
}
