/*
 * Awaitable handle for an asset bundle load. A coroutine that yields it keeps waiting while
 * MoveNext returns true, which lasts until the loader calls SetContext with the bundle, raw bytes
 * and error.
 */
using System.Collections;
using UnityEngine;

namespace Sylania.Async {
  public class AssetBundleLoadRequest : IEnumerator {
    public AssetBundleLoadRequest () {
    }

    public bool isDone {
      get { return _done; }
    }

    public float progress {
      get { return _progress; }
    }

    public AssetBundle assetBundle {
      get { return _assetBundle; }
    }

    public byte[] bytes {
      get { return _bytes; }
    }

    public string error {
      get { return _error; }
    }

    /// <summary>
    /// Completion always sets progress to 1, even when an error is passed.
    /// </summary>
    public void SetContext (AssetBundle ab, byte[] bytes, string error) {
      _assetBundle = ab;
      _bytes = bytes;
      _done = true;
      _progress = 1;
      _error = error;
    }

    public void SetProgress (float prog) {
      _progress = prog;
    }

    public object Current {
      get { return _assetBundle; }
    }

    /// <summary>
    /// Drops the references but leaves the done flag, so isDone stays true; only Reset returns the
    /// handle to pending.
    /// </summary>
    public void Dispose () {
      _assetBundle = null;
      _bytes = null;
      _error = null;
    }

    public bool MoveNext () {
      return !_done;
    }

    public void Reset () {
      _assetBundle = null;
      _bytes = null;
      _done = false;
      _progress = 0;
      _error = null;
    }

    private bool _done;
    private string _error;
    private float _progress;

    private AssetBundle _assetBundle;
    private byte[] _bytes;
  }
}
