using UnityEngine;

namespace MonoScript.Framework.Helper
{
    public enum ELogType
    {
        ELT_ReqDataError,
    }

    /// <summary>
    /// Reports requests whose answers could not be used.
    /// </summary>
    public class HttpLogHelper
    {
        /// <summary>
        /// Writes the report to the log, which the file log and the remote log carry on.
        /// </summary>
        public static void reqHttpLog(string api, string content, ELogType type, int code, string extra = null)
        {
            Debug.LogErrorFormat("[http] {0} {1} {2}: {3} {4}", type, code, api, content, extra);
        }
    }
}
