/*
 * Same waiting pattern as the asset bundle handle, but for raw file bytes: MoveNext keeps a
 * yielding coroutine suspended until SetContext stores the bytes and error and marks it done.
 */
using System.Collections;
using UnityEngine;

namespace Sylania.Async {
  public class FileLoadRequest : IEnumerator {
    public FileLoadRequest () {
    }

    public bool isDone {
      get { return _done; }
    }

    public float progress {
      get { return _progress; }
    }

    public byte[] bytes {
      get { return _bytes; }
    }

    public string error {
      get { return _error; }
    }

    public void SetContext (byte[] bytes, string error) {
      _bytes = bytes;
      _done = true;
      _progress = 1;
      _error = error;
    }

    public void SetProgress (float prog) {
      _progress = prog;
    }

    /// <summary>
    /// Yields the loaded bytes, or null before completion, after Dispose or after Reset.
    /// </summary>
    public object Current {
      get { return _bytes; }
    }

    public void Dispose () {
      _bytes = null;
      _error = null;
    }

    public bool MoveNext () {
      return !_done;
    }

    public void Reset () {
      _bytes = null;
      _done = false;
      _progress = 0;
      _error = null;
    }

    private bool _done;
    private string _error;
    private float _progress;
    private byte[] _bytes;
  }
}
