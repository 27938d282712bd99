/*
 * Holds a fixed position and calls the action after time seconds, then again after each interval.
 * update returns false after the repeat-th call, so repeat 3 gives three calls, and a dt spanning
 * several intervals still fires only once.
 */
using System;
using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	public class StaticTrack : AbstractBulletTrack
	{
		private Action _action;

		private double _time;

		private double _interval;

		private int _repeat;

		public void init(double time, double interval, int repeat, Vec3 sourcePosition, Action action)
		{
			this._time = time;
			this._interval = interval;
			this._repeat = repeat;
			this._position = sourcePosition;
			this._action = action;
		}

		public override bool update(double dt)
		{
			this._time -= dt;
			if (this._time <= 0.0)
			{
				this._time += this._interval;
				this._repeat--;
				if (this._action != null)
				{
					this._action();
				}
				return this._repeat > 0;
			}
			return true;
		}
	}
}
