/*
 * Moves the bullet in a straight line from its source toward the target's XZ copy at constant
 * speed, without stopping at the target. The track ends only when lifetime runs out, after that
 * frame's move.
 */
using System;
using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	public class StraightTargetHoriTrack : AbstractBulletTrack
	{
		private Vec3 _targetPosition;

		private Vec3 _direction;

		private double _speedHori;

		private double _radius;

		private double _lifetime;

		public void init(Vec3 sourcePosition, Vec3 targetPosition, double speed, double radius, double lifetime)
		{
			this._position = sourcePosition;
			this._lifetime = lifetime;
			this._targetPosition = Vec3.CloneXZ(targetPosition);
			double offsetX = 0.0;
			this._targetPosition.x = this._targetPosition.x + offsetX;
			this._speedHori = speed;
			this._radius = radius + Math.Abs(offsetX);
			Vec3 delta = this._targetPosition - this._position;
			double magnitude = delta.magnitude;
			// When source and target coincide, the direction is left unset.
			if (magnitude > 0.0)
			{
				this._direction = delta / magnitude;
			}
		}

		public override bool update(double dt)
		{
			this._lifetime -= dt;
			double distance = this._speedHori * dt;
			this._position = this._position + this._direction * distance;
			if (this._lifetime <= 0.0)
			{
				return false;
			}
			return true;
		}
	}
}
