using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Assets.sources.Framework.Helper.FileLog
{
    /// <summary>
    /// Uploads a file as a multipart form post.
    /// </summary>
    public static class UploadFileHelper
    {
        private static readonly HttpClient s_client = new HttpClient();

        /// <summary>
        /// Posts the data as the form's "file" field; the callback gets the server's answer, or
        /// null when the upload failed.
        /// </summary>
        public static Task UploadDataAsync(string url, string fileName, byte[] data, Action<string> callback)
        {
            return Task.Run(async () =>
            {
                string ret = null;
                try
                {
                    var form = new MultipartFormDataContent();
                    form.Add(new ByteArrayContent(data), "file", fileName);
                    using (var response = await s_client.PostAsync(url, form))
                    {
                        ret = await response.Content.ReadAsStringAsync();
                    }
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("upload " + fileName + " failed: " + e.Message);
                }
                callback?.Invoke(ret);
            });
        }
    }
}
