namespace Hotfix
{
	/// <summary>
	/// The hotfix's entry, which the launcher runs once the assembly is loaded.
	/// </summary>
	public static class Init
	{
		public static void Start()
		{
			Model.Init.notifyInitFinished();
		}
	}
}
