using System;
using System.Collections.Generic;
using UnityEngine;

namespace MonoScript.sources.Framework.Helper
{
    /// <summary>
    /// HTTP requests that the Java side of the SDK makes; its answers come back by tag.
    /// </summary>
    public static class JavaHttpRequest
    {
        [Serializable]
        private class Answer
        {
            public string tag;
            public string data;
        }

        private static readonly Dictionary<string, Action<string>> s_callbacks = new Dictionary<string, Action<string>>();

        public static void request(string url, string tag, Action<string> cb)
        {
            s_callbacks[tag] = cb;
            RensaVoSDK.requestHttp(url, tag);
        }

        /// <summary>
        /// The Java side's answer, {"tag": .., "data": ..}, goes to the request of that tag.
        /// </summary>
        public static void responseHttp(string json)
        {
            Answer answer = JsonUtility.FromJson<Answer>(json);
            Action<string> cb;
            if (answer != null && answer.tag != null && s_callbacks.TryGetValue(answer.tag, out cb))
            {
                s_callbacks.Remove(answer.tag);
                cb(answer.data);
            }
        }
    }
}
