/*
 * Base MonoBehaviour that keeps one static instance, survives scene loads and resolves the cache
 * and asset-bundle storage directories. Awake sets the instance, creates the JobExecutor, asks the
 * subclass for a logger and flags low-memory devices. Only then does it call OnInitialized through
 * StartScript, so the subclass's startup hook runs after the instance and executor exist.
 */
using System;
using UnityEngine;
using System.IO;
using System.Linq.Expressions;
using Sylania.Diagnostics;
using Sylania.Async;

namespace Sylania {
  public abstract class App : MonoBehaviour {
    public const string PACKAGES_PATH = "Assetbundles/";
    public const string ConfigRoot = "Assets/data/db/";
    public const string ConfigExt = ".json";
    public const string LangRoot = "Assets/Data/Strings";
    public const string LangBase = "zhCN";

    private static string _cachePath;
    private static string _storagePath;
    public static float debugTimeScale = 1;

    protected App () {
    }

    public static App GetInstance () {
      return _instance;
    }

    /// <summary>
    /// Reads _instance without a check, so it throws if called before any App has run Awake.
    /// </summary>
    public static JobExecutor GetExecutor () {
      return _instance._exec;
    }

    public static string GetCachePath () {
      if (_cachePath == null) {
        // Falls back to persistentDataPath when the temporary cache path is empty; the choice is
        // kept for the rest of the run.
        _cachePath = string.IsNullOrEmpty(Application.temporaryCachePath) ? Application.persistentDataPath : Application.temporaryCachePath;
      }

      return _cachePath;
    }

    public static string GetStoragePath () {
      if (_storagePath == null) {
        // The directory is created only on the first call, when the path is first computed.
        _storagePath = Path.Combine(GetCachePath(), PACKAGES_PATH);
        DirectoryUtils.CreateDirectory(_storagePath);
      }

      return _storagePath;
    }

    private void Awake () {
      _instance = this;
      _exec = new JobExecutor(this);
      CreateLogger();
      DontDestroyOnLoad(this.gameObject);
      // systemMemorySize is in megabytes, so devices with 2 GB or less are marked small-memory.
      if (SystemInfo.systemMemorySize <= 2048) {
        isSmallMemory = true;
      }

      SetTracebackEnabled(debug);
      Debug.LogFormat("Cache Path: {0}", GetCachePath());
      StartScript();
    }

    public static void AddSearchPath (string path) {
    }

    public static void SetTracebackEnabled (bool bShow) {

    }

    protected abstract Sylania.Diagnostics.Logger CreateLogger ();
    protected abstract void OnInitialized();
    static protected App _instance;

    protected JobExecutor _exec;
    public bool debug;

    [HideInInspector]
    public bool isSmallMemory;
    public float asyncSimMin;
    public float asyncSimMax = 1;
    public int slow;

    /// <summary>
    /// The default reports success at once; a subclass can override it to run an update and call
    /// back with the outcome.
    /// </summary>
    public virtual void StartHotUpdate (Action<bool> finishedCallback) {
      if (finishedCallback != null) {
        finishedCallback(true);
      }
    }

    /// <summary>
    /// 是否使用assetdatabase直接来加载，代码应该都访问这里来确认是否使用db
    /// </summary>
    public bool IsUseAssetDatabase () {
      return false;
    }

    public bool useAssetDatabase = true;

    public bool standalone;
    public string appId;
    public string startupScript = "updater.lua";

    public void StartScript() {
      OnInitialized();
    }

    private void OnDestroy () {
    }
  }
}
