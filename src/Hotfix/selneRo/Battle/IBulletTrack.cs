using MonoScript.selneRo.Battle.XMath;

namespace Hotfix.selneRo.Battle
{
	/// <summary>
	/// A bullet's path: update moves it by dt seconds and returns false once the flight ends.
	/// </summary>
	public interface IBulletTrack
	{
		bool update(double dt);

		Vec3 position { get; }
	}

	public abstract class AbstractBulletTrack : IBulletTrack
	{
		protected Vec3 _position;

		public Vec3 position
		{
			get
			{
				return this._position;
			}
		}

		public abstract bool update(double dt);
	}

	public enum EParabolicType
	{
		Parab_InitVelocity,
		Parab_TargetPoint,
		Parab_PeakPoint,
		Parab_PeakAndTargetPoint,
	}

	/// <summary>
	/// What a parabolic bullet does when it reaches the left or right border.
	/// </summary>
	public enum EBoarderEvent
	{
		BorderEvt_Destroy,
		BorderEvt_Drop,
		BorderEvt_Bound,
	}
}
