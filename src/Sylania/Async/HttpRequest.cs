/*
 * Starts an HTTP GET as soon as it is constructed and lets a coroutine wait on it, because
 * MoveNext returns true until the UnityWebRequest finishes. The text, bytes and error properties
 * read straight from that request.
 */
using System.Collections;
using UnityEngine.Networking;

namespace Sylania.Async {
  public class HttpRequest : IEnumerator {
    public HttpRequest (string url) {
      _url = url;
      _webRequest = UnityWebRequest.Get(_url);
      _webRequest.useHttpContinue = false;
      _webRequest.SendWebRequest();
    }

    public string text {
      get { return _webRequest.downloadHandler.text; }
    }

    public byte[] bytes {
      get { return _webRequest.downloadHandler.data; }
    }

    public string error {
      get { return _webRequest.error; }
    }

    public object Current {
      get { return _webRequest; }
    }

    public bool MoveNext () {
      return !_webRequest.isDone;
    }

    /// <summary>
    /// Sends a fresh GET to the same URL rather than rewinding the old request.
    /// </summary>
    public void Reset () {
      _webRequest = UnityWebRequest.Get(_url);
      _webRequest.useHttpContinue = false;
      _webRequest.SendWebRequest();
    }

    private string _url;
    private UnityWebRequest _webRequest;
  }
}
