// Stand-in for the Bugly crash reporting agent: its log keeps the lines it is given.
using System.Collections.Generic;

public enum LogSeverity
{
    Log,
    LogWarning,
    LogError,
}

public static class BuglyAgent
{
    /// <summary>The lines printed so far, with their severity.</summary>
    public static readonly List<(LogSeverity level, string text)> log = new List<(LogSeverity, string)>();

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        log.Add((level, args == null || args.Length == 0 ? format : string.Format(format, args)));
    }
}
