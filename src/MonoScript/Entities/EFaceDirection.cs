namespace MonoScript.Entities
{
	/// <summary>
	/// The way an entity faces; Unset until it is known.
	/// </summary>
	public enum EFaceDirection
	{
		Unset,
		Left,
		Right,
		FaceRight = Right,
	}
}
