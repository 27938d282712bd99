using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Model;

namespace MonoScript.Framework.Helper
{
    /// <summary>
    /// Requests to the game's API server.
    /// </summary>
    public class HttpRequestHelper
    {
        private static readonly HttpClient s_client = new HttpClient();

        /// <summary>
        /// Posts the parameters as a form to the api under the base url (EvvorioSDKConfig.baseUrl
        /// where set, else the branch's). cb runs on the main thread with 1 and the body, or with
        /// the HTTP status (-1 when there was no answer) and null.
        /// </summary>
        public static void reqHttpWithParam(string api, Dictionary<string, string> param, Action<int, string> cb)
        {
            string baseUrl = string.IsNullOrEmpty(EvvorioSDKConfig.baseUrl) ? EvvorioSDKConfig.getBaseUrl() : EvvorioSDKConfig.baseUrl;
            Task<Tuple<int, string>> task = Task.Run(async () =>
            {
                try
                {
                    var form = new FormUrlEncodedContent(param ?? new Dictionary<string, string>());
                    using (var response = await s_client.PostAsync(baseUrl + api, form))
                    {
                        string body = await response.Content.ReadAsStringAsync();
                        return response.IsSuccessStatusCode ? Tuple.Create(1, body) : Tuple.Create((int)response.StatusCode, (string)null);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning("request " + api + " failed: " + e.Message);
                    return Tuple.Create(-1, (string)null);
                }
            });
            CoroutineExecutor.DoStartCoroutine(waitAnswer(task, cb));
        }

        private static IEnumerator waitAnswer(Task<Tuple<int, string>> task, Action<int, string> cb)
        {
            while (!task.IsCompleted)
            {
                yield return null;
            }
            if (cb != null)
            {
                cb(task.Result.Item1, task.Result.Item2);
            }
        }
    }
}
