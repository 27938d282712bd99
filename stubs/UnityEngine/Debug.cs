// Stand-in for the Unity engine's Debug and its logger: every line goes through
// Debug.unityLogger.logHandler, whose default prints to the console.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);

        void LogException(Exception exception, Object context);
    }

    public interface ILogger
    {
        ILogHandler logHandler { get; set; }
    }

    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler)
        {
            this.logHandler = logHandler;
        }

        public ILogHandler logHandler { get; set; }
    }

    internal class ConsoleLogHandler : ILogHandler
    {
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string text = string.Format(format, args);
            // The stack trace is always passed empty, unlike Unity, which can supply one with each
            // message.
            Application.RaiseLog(text, logType);
            (logType == LogType.Log ? Console.Out : Console.Error).WriteLine(logType == LogType.Log ? text : logType + ": " + text);
        }

        public void LogException(Exception exception, Object context)
        {
            Console.Error.WriteLine("Exception: " + exception);
            Application.RaiseLog(exception.ToString(), LogType.Exception);
        }
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger(new ConsoleLogHandler());

        /// <summary>
        /// Messages go straight to the handler, unlike Unity's logger, which first checks
        /// logEnabled and filterLogType.
        /// </summary>
        private static void Write(LogType type, object message)
        {
            unityLogger.logHandler.LogFormat(type, null, "{0}", message == null ? "Null" : message);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            unityLogger.logHandler.LogException(exception, null);
        }

        public static void LogFormat(string format, params object[] args)
        {
            unityLogger.logHandler.LogFormat(LogType.Log, null, format, args);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            unityLogger.logHandler.LogFormat(LogType.Warning, null, format, args);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            unityLogger.logHandler.LogFormat(LogType.Error, null, format, args);
        }
    }
}
