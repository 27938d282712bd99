/*
 * Flies a bullet from its source to a point, then fires a repeating effect there. Before arrival,
 * _x grows from 0 to 1 at 1/delay per second; XZ is interpolated linearly and y follows
 * sin(_x·pivot)·height. When _x reaches 1, onReach runs once and the position stays at the last
 * interpolated one. After that, each full interval calls onApply, passing true only on the first
 * call because the post-decremented value still equals _repeats, and update returns false once
 * _repeating hits 0.
 */
using System;
using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	public class ParaCurveExplodeTrack : AbstractBulletTrack
	{
		private double _delay;

		private bool _reached;

		private int _repeating;

		private int _repeats;

		private double _interval;

		private double _elapsed;

		private Vec3 _point;

		private Vec3 _start;

		private double _x;

		private double _speed;

		private double _height;

		private double _pivot;

		private Action _onReach;

		private Action<bool> _onApply;

		public void init(Vec3 sourcePosition, Vec3 point, int repeat, double delay, double interval, double sinBase, double expHeight, Action onReach, Action<bool> onApply)
		{
			this._position = sourcePosition;
			this._delay = delay;
			this._repeating = repeat;
			this._repeats = repeat;
			this._interval = interval;
			this._elapsed = 0.0;
			this._point = point;
			this._start = this._position;
			this._speed = 1.0 / this._delay;
			this._x = 0.0;
			this._pivot = Number.pi * sinBase;
			// At _x = 1 the height is sin(pivot)·height = expHeight. With sinBase 0.5 the pivot is
			// π/2 and sin is 1, so the arc climbs steadily to expHeight on arrival.
			this._height = expHeight / Math.Sin(this._pivot);
			this._onReach = onReach;
			this._onApply = onApply;
		}

		public override bool update(double dt)
		{
			if (this._reached)
			{
				this._elapsed += dt;
				while (this._elapsed >= this._interval)
				{
					int repeating = this._repeating--;
					this._elapsed -= this._interval;
					this._onApply(repeating == this._repeats);
					if (this._repeating == 0)
					{
						return false;
					}
				}
				return true;
			}
			this._x = Number.Clamp(this._x + this._speed * dt, 0.0, 1.0);
			if (this._x >= 1.0)
			{
				this._reached = true;
				this._onReach();
			}
			else
			{
				Vec3 position = Vec3.LerpXZ(this._start, this._point, this._x);
				position.y = Math.Sin(this._x * this._pivot) * this._height;
				this._position = position;
			}
			return true;
		}
	}
}
