// Stand-in for the Unity engine's UnityWebRequest: hands on to HttpClient, and reads file:// urls
// from disk.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }

    public class UnityWebRequest
    {
        private static readonly HttpClient Client = new HttpClient();
        private Task _task;

        public string url { get; }

        public bool useHttpContinue { get; set; } = true;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public string error { get; private set; }

        public bool isDone
        {
            get { return _task != null && _task.IsCompleted; }
        }

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, whose SendWebRequest returns a
        /// UnityWebRequestAsyncOperation to yield on; callers here must poll isDone.
        /// </summary>
        public void SendWebRequest()
        {
            _task = Task.Run(async () =>
            {
                try
                {
                    var uri = new Uri(url);
                    if (uri.IsFile)
                    {
                        downloadHandler.data = File.ReadAllBytes(uri.LocalPath);
                        return;
                    }
                    var request = new HttpRequestMessage(HttpMethod.Get, uri);
                    request.Headers.ExpectContinue = useHttpContinue;
                    using (var response = await Client.SendAsync(request))
                    {
                        downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }
}
