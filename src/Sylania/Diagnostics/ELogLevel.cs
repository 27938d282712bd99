namespace Sylania.Diagnostics
{
	/// <summary>
	/// Log levels from the least to the most severe, so a logger set to a level passes that level
	/// and every one above it.
	/// </summary>
	public enum ELogLevel
	{
		DEBUG,
		INFO,
		WARN,
		ERROR,
		FATAL,
	}
}
