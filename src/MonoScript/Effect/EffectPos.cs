namespace MonoScript.Effect
{
	/// <summary>
	/// How an effect is placed. A mounted effect is bound to its entity (FollowPos also takes the
	/// entity's facing); a shot flies as a bullet (ShootFollow also turns toward its motion).
	/// </summary>
	public enum EffectPos
	{
		Screen,
		WorldPos,
		Trail,
		BindMount,
		BindMountNoRot,
		Bullet,
		BulletNoRot,
		FollowPos = BindMount,
		RootPos = BindMountNoRot,
		ShootFollow = Bullet,
		ShootTarget = BulletNoRot,
	}
}
