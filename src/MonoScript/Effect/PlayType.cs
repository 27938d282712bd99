namespace MonoScript.Effect
{
	/// <summary>
	/// Single effects stop after their animation sequence; Loop effects loop its last entry.
	/// </summary>
	public enum PlayType
	{
		Single,
		Loop,
	}
}
