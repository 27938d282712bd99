namespace MonoScript.Effect
{
	/// <summary>
	/// The height on the entity that an effect is played at, above its base height.
	/// </summary>
	public enum PlayerPosType
	{
		None,
		HurtHeight,
		TextHeight,
		BloodHeight,
		BuffHeight,
	}
}
