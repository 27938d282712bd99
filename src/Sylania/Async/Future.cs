/*
 * Makes a yielding coroutine wait until SetState is called; Current then holds the boxed success
 * flag, which reads false before completion and after Reset.
 */
using System.Collections;

namespace Sylania.Async {
  public class Future : IEnumerator {
    public Future () {
    }

    public object Current {
      get { return _succ; }
    }

    public void SetState (bool succ) {
      _succ = succ;
      _done = true;
    }

    public void Dispose () {
    }

    public bool MoveNext () {
      return !_done;
    }

    public void Reset () {
      _succ = false;
      _done = false;
    }

    private bool _done;
    private bool _succ;
  }
}
