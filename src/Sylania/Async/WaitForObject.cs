/*
 * Yields until an object is supplied. Constructing it with a non-null object completes it at once,
 * while the parameterless or null form waits for SetContext.
 */
using System.Collections;

namespace Sylania.Async {
  public class WaitForObject : IEnumerator {
    public WaitForObject () {
    }

    public WaitForObject (object obj) {
      _obj = obj;
      _done = (obj != null);
    }

    public object Current {
      get { return _obj; }
    }

    object IEnumerator.Current {
      get { return _obj; }
    }

    /// <summary>
    /// Marks the handle done even when obj is null.
    /// </summary>
    public void SetContext (object obj) {
      _obj = obj;
      _done = true;
    }

    public void Dispose () {
    }

    public bool MoveNext () {
      return !_done;
    }

    public void Reset () {
      _obj = null;
      _done = false;
    }

    private bool _done;
    private object _obj;
  }
}
