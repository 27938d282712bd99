// Stand-in for BestHTTP: an HTTPRequest hands on to HttpClient; yielding what Send returns waits
// until the answer is in.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace BestHTTP
{
    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data;
        }

        public int StatusCode { get; }

        public byte[] Data { get; }
    }

    public class HTTPRequest : IEnumerator
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Uri _uri;
        private Task _task;

        public HTTPRequest(Uri uri)
        {
            _uri = uri;
        }

        public HTTPResponse Response { get; private set; }

        public Exception Exception { get; private set; }

        public HTTPRequest Send()
        {
            _task = Task.Run(async () =>
            {
                try
                {
                    using (var response = await Client.GetAsync(_uri))
                    {
                        Response = new HTTPResponse((int)response.StatusCode, await response.Content.ReadAsByteArrayAsync());
                    }
                }
                catch (Exception e)
                {
                    Exception = e;
                }
            });
            return this;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return _task != null && !_task.IsCompleted;
        }

        public void Reset()
        {
        }
    }
}
