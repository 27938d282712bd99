/*
 * Simulates a projectile under constant downward gravity in small time steps. Its starting
 * velocity comes from one of four setups: a given velocity, a target reached in a given time under
 * given gravity, a peak reached in a given time, or a peak height plus a target and time. In the
 * last two setups gravity is derived rather than passed in. update advances elapsed time, tests
 * the end conditions, then applies gravity to velocity and velocity to position. Crossing the left
 * or right X border clamps x and switches to the chosen border behaviour. The set…Args methods
 * recompute the velocity in mid-flight.
 */
using System;
using UnityEngine;
using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	public class ParabolicTrack : IBulletTrack
	{
		protected EParabolicType _type;

		protected EBoarderEvent _borderEvt;

		protected double _flyTime;

		protected double _flyElapsed;

		protected Vec3 _initVelocity;

		protected double _gravity;

		protected Vec3 _curVelocity;

		protected Vec3 _curPosition;

		protected Vec3 _sourcePt;

		protected double _borderL;

		protected double _borderR;

		protected bool _hitBorder;

		protected double _hitBorderDropSpeed_y = -10;

		protected double _hitBorderBoundCoef_x = 0.3;

		protected bool _stopAtTarget = true;

		/// <summary>
		/// This flag is read only for types other than Parab_InitVelocity. True ends the flight
		/// once _flyTime has elapsed; false ends it when the bullet is at or below y 0 and falling.
		/// </summary>
		public bool stopAtTarget
		{
			get
			{
				return this._stopAtTarget;
			}
			set
			{
				this._stopAtTarget = value;
			}
		}

		public Vec3 position
		{
			get
			{
				return this._curPosition;
			}
		}

		public double gravity
		{
			get
			{
				return this._gravity;
			}
			set
			{
				this._gravity = value;
			}
		}

		public Vec3 curVelocity
		{
			get
			{
				return this._curVelocity;
			}
			set
			{
				this._curVelocity = value;
			}
		}

		public Vec3 currentPosition
		{
			get
			{
				return this._curPosition;
			}
			private set
			{
			}
		}

		public void addVelocity(Vec3 addVel)
		{
			this._curVelocity = this._curVelocity + addVel;
		}

		public double hitBorderDropSpeed
		{
			get
			{
				return this._hitBorderDropSpeed_y;
			}
			set
			{
				this._hitBorderDropSpeed_y = value;
			}
		}

		public double hitBorderBoundCoef
		{
			get
			{
				return this._hitBorderBoundCoef_x;
			}
			set
			{
				this._hitBorderBoundCoef_x = value;
			}
		}

		/// <summary>
		/// No fly time is set here, so this type ends only on touching the ground while falling.
		/// </summary>
		public void init_4InitVelocity(EBoarderEvent borderEvt, Vec3 source, Vec3 velocity, double gravity, double LeftBorder, double RightBorder)
		{
			this._type = EParabolicType.Parab_InitVelocity;
			this._borderEvt = borderEvt;
			this._gravity = gravity;
			this._initVelocity = velocity;
			this._curVelocity = this._initVelocity;
			this._curPosition = source;
			this._sourcePt = source;
			this._flyElapsed = 0.0;
			this.initBorder(LeftBorder, RightBorder);
		}

		/// <summary>
		/// _gravity, _sourcePt and _curPosition are assigned before calcInitVelocity2Target because
		/// it reads all three.
		/// </summary>
		public void init_4TargetPoint(EBoarderEvent borderEvt, Vec3 source, Vec3 target, double gravity, double flyTime, double LeftBorder, double RightBorder)
		{
			this._type = EParabolicType.Parab_TargetPoint;
			this._borderEvt = borderEvt;
			this._gravity = gravity;
			this._curPosition = source;
			this._sourcePt = source;
			this._flyElapsed = 0.0;
			this._curVelocity = this.calcInitVelocity2Target(target, flyTime);
			this.initBorder(LeftBorder, RightBorder);
		}

		/// <summary>
		/// XZ is recomputed from the current position, but Y is recomputed from the original source
		/// height, and the existing gravity is kept.
		/// </summary>
		public void setTargetPointArgs(Vec3 target, double flyTime)
		{
			this._curVelocity = this.calcInitVelocity2Target(target, flyTime);
		}

		public void init_4PeakPoint(EBoarderEvent borderEvt, Vec3 source, Vec3 peakPoint, double flyTime, double LeftBorder, double RightBorder)
		{
			this._type = EParabolicType.Parab_PeakPoint;
			this._borderEvt = borderEvt;
            this._curPosition = source;
			this._sourcePt = source;
			this._flyElapsed = 0.0;
            this._curVelocity = this.calcInitVelocity2Peak(peakPoint, flyTime);
			this.initBorder(LeftBorder, RightBorder);
		}

		public void setPeakPointArgs(Vec3 peakPoint, double flyTime)
		{
			this._curVelocity = this.calcInitVelocity2Peak(peakPoint, flyTime);
		}

		public void init_4PeakAndTargetPoint(EBoarderEvent borderEvt, Vec3 source, Vec3 target, double peakY, double flyTime, double LeftBorder, double RightBorder)
		{
			this._type = EParabolicType.Parab_PeakAndTargetPoint;
			this._borderEvt = borderEvt;
			this._curPosition = source;
			this._sourcePt = source;
			this._curVelocity = this.calcInitVelocity2TargetWithPeak(peakY, target, flyTime);
			this._flyElapsed = 0.0;
			this.initBorder(LeftBorder, RightBorder);
		}

		public void setPeakAndTargetPointArgs(double peakY, Vec3 target, double flyTime)
		{
			this._curVelocity = this.calcInitVelocity2TargetWithPeak(peakY, target, flyTime);
		}

		/// <summary>
		/// The calc methods are called here only for their side effects on _initVelocity, _flyTime
		/// and, in the peak variants, _gravity; their return values are discarded.
		/// </summary>
		private void init(EParabolicType parabType, EBoarderEvent borderEvt, double gravity, Vec3 initVel, Vec3 sourcePt, Vec3 targetPt, Vec3 peakPt, double flyTime, double LeftBorder, double RightBorder)
		{
			this._type = parabType;
			this._borderEvt = borderEvt;
			this._gravity = gravity;
			this._initVelocity = initVel;
			this._curVelocity = this._initVelocity;
			this._flyElapsed = 0.0;
			this._curPosition = sourcePt;
			this._sourcePt = sourcePt;
			if (parabType == EParabolicType.Parab_PeakPoint)
			{
				this.calcInitVelocity2Peak(peakPt, flyTime);
			}
			else if (parabType == EParabolicType.Parab_TargetPoint)
			{
				this.calcInitVelocity2Target(targetPt, flyTime);
			}
			else if (parabType == EParabolicType.Parab_PeakAndTargetPoint)
			{
				this.calcInitVelocity2TargetWithPeak(peakPt.y, targetPt, flyTime);
			}
			this.initBorder(LeftBorder, RightBorder);
		}

		protected void initBorder(double LeftBorder, double RightBorder)
		{
			this._borderL = LeftBorder;
			this._borderR = RightBorder;
		}

		public bool update(double dt)
		{
            //更新时间
			this._flyElapsed += dt;
            
			// End conditions are tested before moving, so the frame that meets one leaves the
			// position unchanged.
			if (this._type == EParabolicType.Parab_InitVelocity)
			{
				if (this._curPosition.y <= 0.0 && this._curVelocity.y < 0.0)
				{
					return false;
				}
			}
			else if (this._stopAtTarget)
			{
				if (this._flyElapsed >= this._flyTime)
				{
					return false;
				}
			}
			else if (this._curPosition.y <= 0.0 && this._curVelocity.y < 0.0)
			{
				return false;
			}
			// After a border hit, Destroy ends the track. Other events keep applying gravity, with
			// no further border checks, until y reaches 0.
			if (this._hitBorder)
			{
				if (this._borderEvt == EBoarderEvent.BorderEvt_Destroy)
				{
					return false;
				}
                this._curVelocity.y = this._curVelocity.y - dt * this._gravity;
				this._curPosition = this._curPosition + this._curVelocity * dt;
				if (this._curPosition.y <= 0.0)
				{
					return false;
				}
			}
			else
			{
                //速度=速度 - （时间 * 重力）
                this._curVelocity.y = this._curVelocity.y - dt * this._gravity;
                this._curPosition = this._curPosition + this._curVelocity * dt;
				if (this._curPosition.x <= this._borderL)
				{
					this.onHitBorder(this._borderL);
				}
				if (this._curPosition.x >= this._borderR)
				{
					this.onHitBorder(this._borderR);
				}
			}
			return true;
		}

		/// <summary>
		/// Snaps x onto the border. Drop zeroes horizontal velocity and sets y velocity to the drop
		/// speed. Bound reverses x and scales it by the coefficient (vx 8 with 0.3 becomes −2.4),
		/// keeps z, and also sets the drop speed. Any other event only clamps x and flags the hit.
		/// </summary>
		protected void onHitBorder(double border)
		{
			this._hitBorder = true;
			this._curPosition.x = border;
			if (this._borderEvt == EBoarderEvent.BorderEvt_Drop)
			{
				this._curVelocity.x = (this._curVelocity.z = 0.0);
				this._curVelocity.y = this._hitBorderDropSpeed_y;
			}
			else if (this._borderEvt == EBoarderEvent.BorderEvt_Bound)
			{
				this._curVelocity.x = -this._curVelocity.x * this._hitBorderBoundCoef_x;
				this._curVelocity.y = this._hitBorderDropSpeed_y;
			}
		}

		/// <summary>
		/// Horizontal velocity covers the distance in flyTime. Setting vy = 2·Δy/T and g = vy/T
		/// makes the vertical speed reach zero exactly at T after rising Δy; for example, Δy 10 and
		/// T 1 give vy 20, g 20 and a gain of 20·1/2 = 10. The delta uses _curPosition, so a set
		/// call works from where the bullet is now.
		/// </summary>
		protected Vec3 calcInitVelocity2Peak(Vec3 peakPt, double flyTime)
		{
			this._flyTime = flyTime;
			Vec3 delta = peakPt - this._curPosition;
			this._initVelocity.x = delta.x / flyTime;
			this._initVelocity.z = delta.z / flyTime;
			this._initVelocity.y = 2.0 * delta.y / flyTime;
			this._gravity = this._initVelocity.y / flyTime;
			return this._initVelocity;
		}

		/// <summary>
		/// Solves sourceY + vy·T − g·T²/2 = targetY with the current gravity, which must be
		/// nonzero. peakTime is vy/g: sourceY 0, targetY 5, g 10 and T 1 give peakTime 1 and vy 10,
		/// landing at 10 − 5 = 5.
		/// </summary>
		protected Vec3 calcInitVelocity2Target(Vec3 targetPt, double flyTime)
		{
			this._flyTime = flyTime;
			Vec3 delta = targetPt - this._curPosition;
			this._initVelocity.x = delta.x / flyTime;
			this._initVelocity.z = delta.z / flyTime;
			double sourceY = this._sourcePt.y;
			double targetY = targetPt.y;
			double peakTime = (targetY - sourceY) / this._gravity / flyTime + 0.5 * flyTime;
			// A negative apex time means a downward throw. With sourceY 20, targetY 0, g 10 and T
			// 1, peakTime is −1.5, then 20 − 5 = 15 is negated to vy −15, and 20 − 15 − 5 = 0.
			if (peakTime < 0.0)
			{
				this._initVelocity.y = Math.Abs(targetPt.y - this._sourcePt.y) / flyTime - 0.5 * this._gravity * flyTime;
				this._initVelocity.y = -Math.Abs(this._initVelocity.y);
			}
			else
			{
				this._initVelocity.y = this._gravity * peakTime;
			}
			return this._initVelocity;
		}

		/// <summary>
		/// Derives the fly time from gravity instead of taking it, with each leg lasting
		/// sqrt(2h/g). Rise 5 and fall 20 with g 10 give 1 s + 2 s = 3 s and vy 10. The peak must
		/// be above both ends; otherwise it logs and returns the zero vector.
		/// </summary>
		protected Vec3 calcInitVelocity2TargetWithPeakEx(double peakY, Vec3 targetPt)
		{
			if (peakY <= this._sourcePt.y || peakY <= targetPt.y)
			{
				Debug.LogErrorFormat("calcInitVelocity2TargetWithPeak calc error: source_y{0}, peakY{1}, targetY{2}", new object[]
				{
					this._sourcePt.y,
					peakY,
					targetPt.y
				});
				return Vec3.zero;
			}
			double riseHeight = peakY - this._sourcePt.y;
			double fallHeight = peakY - targetPt.y;
			double riseTime = Math.Sqrt(riseHeight * 2.0 / this._gravity);
			double fallTime = Math.Sqrt(fallHeight * 2.0 / this._gravity);
			this._flyTime = riseTime + fallTime;
			Vec3 delta = targetPt - this._sourcePt;
			this._initVelocity.x = delta.x / this._flyTime;
			this._initVelocity.z = delta.z / this._flyTime;
			this._initVelocity.y = this._gravity * riseTime;
			return this._initVelocity;
		}

		/// <summary>
		/// Both legs share one gravity, so their times scale with the square root of their heights.
		/// With rise 5, fall 20 and T 3: ratio 0.5, riseTime 1, vy = 2·5/1 = 10 and g = 10/1 = 10.
		/// On a bad peak it logs and returns zero before _flyTime or _gravity changes.
		/// </summary>
		protected Vec3 calcInitVelocity2TargetWithPeak(double peakY, Vec3 targetPt, double flyTime)
		{
			if (peakY <= this._sourcePt.y || peakY <= targetPt.y)
			{
				Debug.LogErrorFormat("calcInitVelocity2TargetWithPeak calc error: source_y{0}, peakY{1}, targetY{2}", new object[]
				{
					this._sourcePt.y,
					peakY,
					targetPt.y
				});
				return Vec3.zero;
			}
			this._flyTime = flyTime;
			double riseHeight = peakY - this._sourcePt.y;
			double fallHeight = peakY - targetPt.y;
			double ratio = Math.Sqrt(riseHeight / fallHeight);
			double riseTime = ratio * flyTime / (1.0 + ratio);
			double fallTime = flyTime - riseTime;
			Vec3 delta = targetPt - this._sourcePt;
			this._initVelocity.x = delta.x / this._flyTime;
			this._initVelocity.z = delta.z / this._flyTime;
			this._initVelocity.y = 2.0 * riseHeight / riseTime;
			this._gravity = this._initVelocity.y / riseTime;
			return this._initVelocity;
		}
	}
}
