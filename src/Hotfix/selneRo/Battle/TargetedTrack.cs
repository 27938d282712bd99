/*
 * Homes on a target whose position the delegate supplies afresh on each update, moving at most
 * speed·dt per step.
 */
using System;
using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	public class TargetedTrack : AbstractBulletTrack
	{
		private Func<Vec3> _target;

		private double _speed;

		private double _radius;

		private double _lifetime;

		public void init(Vec3 sourcePosition, Func<Vec3> target, double speed, double radius, double lifetime)
		{
			this._position = sourcePosition;
			this._target = target;
			this._speed = speed;
			this._radius = radius;
			this._lifetime = lifetime;
		}

		public override bool update(double dt)
		{
			// A step never goes past the target, and the track ends once it is within the radius.
			Vec3 toTarget = this._target() - this._position;
			double step = Math.Min(this._speed * dt, toTarget.magnitude);
			this._position = this._position + toTarget.normalized * step;
			if (toTarget.magnitude - step <= this._radius)
			{
				return false;
			}
			// A lifetime of zero or less means no time limit. For the end test above: 5 away,
			// speed 10 and dt 0.1 give step 1, so the track ends if the radius is at least 4.
			if (this._lifetime > 0.0)
			{
				this._lifetime -= dt;
				if (this._lifetime < 0.0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
