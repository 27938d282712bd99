/*
 * Generic form of the load handles: a coroutine waits on it until SetContext stores a typed result
 * and error. Current exposes that result typed and, through the non-generic interface, as object.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sylania.Async {
  public class Request<T> : IEnumerator<T> {
    public Request () {
    }

    public bool isDone {
      get { return _done; }
    }

    public float progress {
      get { return _progress; }
    }

    public string error {
      get { return _error; }
    }

    public void SetContext (T obj, string error) {
      _obj = obj;
      _done = true;
      _progress = 1;
      _error = error;
    }

    public void SetProgress (float prog) {
      _progress = prog;
    }

    public T Current {
      get { return _obj; }
    }

    object IEnumerator.Current {
      get { return _obj; }
    }

    /// <summary>
    /// Resets the result to default(T) but keeps isDone and progress as they were.
    /// </summary>
    public void Dispose () {
      _obj = default(T);
      _error = null;
    }

    public bool MoveNext () {
      return !_done;
    }

    public void Reset () {
      _obj = default(T);
      _done = false;
      _progress = 0;
      _error = null;
    }

    private bool _done;
    private string _error;
    private float _progress;
    private T _obj = default(T);
  }
}
