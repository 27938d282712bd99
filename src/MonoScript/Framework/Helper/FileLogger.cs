/*
 * Static front for one ThreadLog. init creates and initialises it, and destroy tears it down and
 * forgets it. log and sumbLogFile forward to it, and before init or after destroy they do nothing.
 * A second init replaces the current instance without destroying it.
 */
using Assets.sources.Framework.Helper.FileLog;
using MonoScript.Framework;

namespace MonoScript.Framework.Helper
{

    public class FileLogger
    {
        private static ThreadLog s_threadLog = null;

        public static void init()
        {
            s_threadLog = new ThreadLog();
            s_threadLog.init();
        }

        public static void destroy()
        {
            if (null == s_threadLog)
            {
                return;
            }
            s_threadLog.destroy();
            s_threadLog = null;
        }

        /// <summary>
        /// Its parameters have the same shape as Unity's log message callback: message text, stack
        /// trace and log type.
        /// </summary>
        public static void log(string condition, string stackTrace, UnityEngine.LogType type)
        {
            if (null == s_threadLog)
            {
                return;
            }
            s_threadLog.log(condition, stackTrace, type);
        }

        public static void sumbLogFile()
        {
            if (null == s_threadLog)
            {
                return;
            }
            s_threadLog.sumbLogFile();
        }
    }
}
