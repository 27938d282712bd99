/*
 * Moves the bullet along a normalized direction at speedH per second, with optional vertical
 * motion whose speed changes by gravity each step, so a negative gravity pulls it down. Optional X
 * borders either clamp the bullet or end the track. The track also ends when lifetime expires, or,
 * with vertical motion and stopAtGround, when the bullet reaches the ground.
 */
using System;
using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	public class StraightTrack : AbstractBulletTrack
	{
		private double _gravity;

		private Vec3 _direction;

		private double _speedHori;

		private double _speedVert;

		private bool _vertMove;

		private double _lifetime;

		private bool _battleAreaConstraint;

		private bool _stopOutArea;

		private bool _stopAtGround;
        //边界
		private double _RightBorder;
		private double _LeftBorder;

        //初始化
        public void init(Vec3 sourcePosition, Vec3 direction, double lifetime, double speedH, double speedV, double gravity, bool battleAreaConstraint, bool stopOutArea, bool stopAtGround,double LeftBorder,double RightBorder)
		{
            //重力
			this._gravity = gravity;
            //战斗边界
            this._battleAreaConstraint = battleAreaConstraint;
            
            this._stopOutArea = stopOutArea;
			this._stopAtGround = stopAtGround;
            //生命时间
			this._lifetime = lifetime;
            //初始化位置
			this._position = sourcePosition;
            //水平方向的速度
			this._speedHori = speedH;
            //垂直速度
			this._speedVert = speedV;
            // This is decided once here: with zero initial vertical speed, gravity never applies.
            this._vertMove = !Number.Approximately(this._speedVert, 0.0);
			this._direction = direction.normalized;
			this._RightBorder = RightBorder;
			this._LeftBorder = LeftBorder;
		}
        //update更新
		public override bool update(double dt)
		{
			this._lifetime -= dt;
            //距离=水平方向速度 * 时间
			double distance = this._speedHori * dt;
            Vec3 position = this._position + this._direction.normalized * distance;
			if (this._vertMove)
			{
				// Height uses the speed from before this step's gravity and never drops below 0.
				// For example, speedV 5, gravity −10 and dt 0.1 rise 0.5 and leave speedV at 4.
				double rise = this._speedVert * dt;
				this._speedVert += this._gravity * dt;
				position.y = Math.Max(this._position.y + rise, 0.0);
			}
			if (this._battleAreaConstraint)
			{
				if (position.x > this._RightBorder)
				{
					if (this._stopOutArea)
					{
						// Leaving the area with stopOutArea ends the track before the new position
						// is stored.
						return false;
					}
					position.x = this._RightBorder;
				}
				if (position.x < this._LeftBorder)
				{
					if (this._stopOutArea)
					{
						return false;
					}
					position.x = this._LeftBorder;
				}
			}
			this._position = position;
			if (this._lifetime <= 0.0)
			{
				return false;
			}
			if (this._vertMove && this._stopAtGround && position.y <= 0.0)
			{
				return false;
			}
			return true;
		}
	}
}
