/*
 * Boots the game from the launcher scene as a persistent App component. Start sets up logging,
 * language and the screen log, then continueInit plays the logo, reads the cached resource tag
 * and, after a short delay, asks for the update URL, retrying on failure. That URL feeds initRes,
 * which starts the resource manager; its completion saves the tag and starts GameLoading, whose
 * finish callback sets _resLoaded and calls initMain. initMainLogic loads the hotfix assembly and
 * injected patch, then binds Hotfix.Init methods that Update, LateUpdate and OnApplicationQuit
 * forward to. restartGame unbinds these, tears down UI and resources, destroys this object and
 * reloads the scene.
 */
using Assets.sources.Game.Loading;
using Sylania;
using FairyGUI;
using Sylania.Diagnostics;
using MonoScript;
using MonoScript.Dialogs;
using MonoScript.Game.Dialogs;
using MonoScript.Env;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using IFix;
using IFix.Core;
using UnityFS;
using UnityFS.Utils;
using System.Threading;
using MonoScript.Framework.Helper;
using MonoScript.Framework.Common;
using MonoScript.Framework.UIPackage;
using MonoScript.Framework.Preload;

namespace Model
{
    public class Init : App
    {
        /// <summary>
        /// 实例
        /// </summary>
        public static Init Instance;

        /// <summary>
        /// Only the first entry is read, as the default update URL in initUpdateUrl.
        /// </summary>
        public string[] resURLs = { "http://localhost:8080/" };
        /// <summary>
        /// Besides its own use, this flag also turns on the screen log in initScreenLog.
        /// </summary>
        public bool useDebugDll = false;
        public string loadDebugDll = "http://203.0.113.143/patch/test/Hotfix.dll.bytes";
        public bool enableProfile = false;
        /// <summary>
        /// Lock object for the static OnApplicationLogMessageReceived.
        /// </summary>
        private static object locker = new object();
        public string[] configStrs = new string[] { };

        /// <summary>
        /// Passed as the password both to the resource manager in initRes and to the manifest read
        /// in ReadLocalTag.
        /// </summary>
        private const string _pwd = "test";
        /// <summary>
        /// When true, the resource manager gets a list data path; otherwise it gets null.
        /// </summary>
        public bool accessAnalyzer = false;

        private bool _logoPlayed = false;
        /// <summary>
        /// Gates initMain, so main logic starts only after the resource load callback has set it.
        /// </summary>
        private bool _resLoaded = false;
        /// <summary>
        /// Holds the audit flag returned with the update URL; read through the audit property.
        /// </summary>
        private bool _audit = false;

        /// <summary>
        /// log对象
        /// </summary>
        public bool screenLog = false;
        public GameObject logPrefab;
        /// <summary>
        /// Keeps the single screen log instance so initScreenLog never creates a second one.
        /// </summary>
        private GameObject _screenLogObj;

        public LanguageType langType;
        public PlatFormType platFormType;

        /// <summary>
        /// Entry points bound from the hotfix assembly in initScript; they stay null until then,
        /// and resetGame sets update, lateUpdate and onApplicationQuit back to null so those
        /// callbacks stop.
        /// </summary>
        private IStaticMethod start;
        private IStaticMethod update;
        private IStaticMethod lateUpdate;
        private IStaticMethod onApplicationQuit;

        /// <summary>
        /// Bound in initScript with a parameter count of three.
        /// </summary>
        public IStaticMethod onCommand;

        /// <summary>
        /// Counts failed update URL requests in a row; reset only when the user taps retry in the
        /// dialog.
        /// </summary>
        private int _getUpdateCount = 0;

        public bool audit {
            get {
                return _audit;
            }
        }

        private void LoadObjects()
        {

        }

        public static string getActivePlatformName() {

            return null;
        }

        /// <summary>
        /// Asks for the update URL and passes it with the audit flag to cb. Code 1 passes the
        /// returned URL; 99 records a forced package update and passes an empty URL; any other code
        /// retries after one second, and from the sixth failure in a row shows a retry dialog
        /// instead.
        /// </summary>
        void initUpdateUrl(Action <string, bool> cb)
        {
            // With no entries the default URL keeps whatever value it already had.
            if (resURLs.Length > 0) {
                PatchUpdateHelper.defUpdateUrl = resURLs[0];
            }
            
            RensaVoSDK.logEvent("req_version", string.Empty);
            Log.Info("start get update url...");
            PatchUpdateHelper.getUpdateUrl((ret, url, audit) =>
            {
                if (ret == 1) {
                    RensaVoSDK.logEvent("sdk_init", string.Empty);
                    RensaVoSDK.logEvent("version_suc", string.Empty);
                    if (cb != null) {
                        cb(url, audit);
                    }
                      
                }
                else if (ret == 99) {
                    // Read later in initRes: a force_update_pkg above zero makes the resource
                    // manager use the base manifest.
                    GameConfig.s_globalCfg.intParams.setParam("force_update_pkg", 1);
                    GameConfig.s_globalCfg.strParams.setParam("force_update_url", url);
                    cb(string.Empty, audit);
                }
                else {
                    _getUpdateCount++;
                    // Example: the first failure makes the count 1 and retries on a timer; the
                    // sixth makes it 6, which is above 5, so the dialog is shown and its button
                    // resets the count to 0.
                    if (_getUpdateCount > 5) {
                        RetryDialog.show("获取版本信息失败...", "重试", () =>
                        {
                            _getUpdateCount = 0;
                            initUpdateUrl(cb);
                        });
                    }
                    else {
                        StartCoroutine(reGetUpdateUrl(cb));
                    }
                   
                    Log.Error("start get update url failed:" + ret);
                }
            });
        }

        /// <summary>
        /// Waits one second before asking again so retries are spaced out.
        /// </summary>
        IEnumerator reGetUpdateUrl(Action<string, bool> cb) {
            yield return new WaitForSeconds(1);
            initUpdateUrl(cb);
        }

        public void loadStandaloneTexture(string path, Action<Texture, string> cb) {
            loadStandaloneTexture(path, cb, false);
        }

        /// <summary>
        /// Loads a texture from a URL or path in a coroutine; cb gets the texture and the error
        /// text.
        /// </summary>
        public void loadStandaloneTexture(string path, Action<Texture, string> cb, bool highPriority) {
            StartCoroutine(_loadStandalone(path, cb, highPriority));
        }

        IEnumerator _loadStandalone(string path, Action<Texture, string> cb, bool highPriority) {
            WWW www = new WWW(path);
            if (highPriority) {
                www.threadPriority = UnityEngine.ThreadPriority.High;
            }
            // Resumes when the request ends, success or not, so cb runs in both cases and the
            // error string tells them apart.
            yield return www;

            Debug.LogFormat("load {0} {1}", path, www.error);
            cb(www.texture, www.error);
        }

        /// <summary>
        /// Runs on the launcher object, which survives scene loads; Instance is set before the
        /// calls below that may read it.
        /// </summary>
        void Start()
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;

            FileLogger.init();
            // Start runs again when the launcher scene is loaded again, so the handler is taken off first.
            Application.logMessageReceived -= FileLogger.log;
            Application.logMessageReceived += FileLogger.log;
            initLanguage();
            initScreenLog();
            RensaVoSDK.callJava("initUnityMsgBridge");
            RensaVoSDK.callJava("showPrivacy");

            // 接下来的操作
            continueInit();

        }

        void initLanguage() {
            Language.setLanguage(EvvorioSDKConfig.lang);
        }

        /// <summary>
        /// Starts three things that do not wait on each other: the logo coroutine, the read of the
        /// cached tag into the SDK config, and a coroutine that requests the update URL half a
        /// second later. Main logic waits only on the resource load, not on the logo.
        /// </summary>
        public void continueInit() {
            Log.Info("start init sdk...");
            RensaVoSDK.initSDK();
            RensaVoSDK.getOaid();

            StartCoroutine(playLogoAni());
            initJPush();
            initLocalTag(delegate(string tag){
                EvvorioSDKConfig.resVersion = tag;
                Debug.Log("gversion:" + EvvorioSDKConfig.resVersion);
            });
            StartCoroutine(initUpdateUrl());
        }

        public void initScreenLog() {
            // The screen log appears if either flag is set, and only when a prefab is assigned and
            // none exists yet.
            if(this.screenLog || this.useDebugDll)
            {
                if (null != this.logPrefab && null == this._screenLogObj)
                {
                    this._screenLogObj = UnityEngine.Object.Instantiate(this.logPrefab);
                }
            }
        }

        IEnumerator initUpdateUrl() {
            yield return new WaitForSeconds(0.5F);
            // initRes receives the URL and the audit flag.
            initUpdateUrl(initRes);
        }

        /// <summary>
        /// Shows the logo for its full duration, then switches to the loading UI and a wait dialog
        /// that notifyInitFinished later removes.
        /// </summary>
        IEnumerator playLogoAni() {
            UILogoHelper.playLogoAni();
            yield return new WaitForSeconds(UILogoHelper.getLogoAniDuration());
            _logoPlayed = true;

            GameLoading.initLoading();
            UILogoHelper.hideLogoView();
            WaitDialog.show();
        }

        private void initMain()
        {
            // Called from OnStartupsLoaded just after _resLoaded is set, so the check passes on
            // that path.
            if (_resLoaded) {
                initMainLogic();
            }
        }

        /// <summary>
        /// Static so the loading flow can call it without Instance; closes the wait dialog opened
        /// in playLogoAni.
        /// </summary>
        public static void notifyInitFinished() {
            WaitDialog.destroy();
            GameLoading.notifyInitFinsihed();
        }

        /// <summary>
        /// Starts the resource manager on the given URL, caching files under a bundles folder in
        /// the data path. When loading completes, the tag goes to the SDK, is saved locally, and
        /// GameLoading starts with OnUnityFSLoaded as its finish callback.
        /// </summary>
        private void initRes(string url, bool audit) {
            Log.Info("start init res...");
            var urls = Helpers.URLs(new string[] { url });
            string appPath = Utilities.getDataPath();
            string localPathRoot = Path.Combine(appPath, "bundles");
            Debug.Log(string.Format("open localPathRoot: {0}", localPathRoot));
            // Set to 1 in initUpdateUrl when the server answers 99.
            int forcePk = GameConfig.s_globalCfg.intParams.getParam("force_update_pkg");
            string password = _pwd;
            _audit = audit;
            ResourceManager.SetListener(new ResWatcher());
            // Download limits are 2 MiB per second (1024 * 1024 * 2) and 512 KiB per second for
            // bytesPerSecondIdle, with a 4 KiB buffer.
            ResourceManager.Initialize(new ResourceManagerArgs(){
                useBaseManifest = forcePk > 0,
                listDataPath = (this.accessAnalyzer ? "unityfs_asset_list" : null),
                devMode = useAssetDatabase,
                bytesPerSecond = 1024 * 1024 * 2,
                bytesPerSecondIdle = 1024 * 512,
                bufferSize = 1024 * 4,
                localPathRoot = localPathRoot,
                assetPathTransformer = (value) =>
                {
                    // Asset paths are lowercased, so lookups do not depend on letter case.
                    return value.ToLower();
                },
                urls = urls,
                asyncSimMin = asyncSimMin,
                asyncSimMax = asyncSimMax,
                password = password,
                oninitialize = () =>
                {
                },
                oncomplete = () =>
                {
                    string tagValue = ResourceManager.tag;
                    RensaVoSDK.callJava("setGVersion", new string[] { tagValue });
                    // Caches the tag so the next launch can read it in ReadLocalTag without
                    // opening the manifest.
                    UpdateLocalTag(localPathRoot, tagValue);
                    GameLoading._patchDlFinishedCb = OnUnityFSLoaded;
                    GameLoading.startLoading();
                }
            });

        }

        private void initLocalTag(Action<string> callback) {
            var appPath = Utilities.getDataPath();
            var localPathRoot = Path.Combine(appPath, "bundles");
            ReadLocalTag(localPathRoot, _pwd, callback);
        }

        /// <summary>
        /// Prefers the plain text tag file; if it is missing, empty or unreadable, it falls back to
        /// reading the manifest with the password and passes its tag, or null when no manifest
        /// comes back.
        /// </summary>
        private void ReadLocalTag(string localPathRoot, string password, Action<string> callback)
        {
            var targetLocalTagFilePath = Path.Combine(localPathRoot, "tagvalue.bin");
            try
            {
                if (File.Exists(targetLocalTagFilePath))
                {
                    var chars = File.ReadAllText(targetLocalTagFilePath);
                    if (!string.IsNullOrEmpty(chars))
                    {
                        callback(chars);
                        return;
                    }
                }
                else
                {
                    
                }
            }
            catch (Exception ex)
            {
                
            }

            JobScheduler.Initialize();
            Helpers.ReadSAManifest(password, (manifest, fileEntry) =>
            {
                callback(manifest == null ? null : manifest.tag);
            });
        }

        /// <summary>
        /// A null tag is logged and not written, so any older file stays; write errors are logged
        /// rather than thrown.
        /// </summary>
        private void UpdateLocalTag(string localPathRoot, string tagValue)
        {
            try
            {
                if (tagValue != null)
                {
                    Debug.LogFormat("UnityFS.ResourceManager.tag write: {0}", tagValue);
                    var targetLocalTagFilePath = Path.Combine(localPathRoot, "tagvalue.bin");
                    File.WriteAllText(targetLocalTagFilePath, tagValue);
                }
                else
                {
                    Debug.LogError("UnityFS.ResourceManager.tag == null");
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("UnityFS.ResourceManager.tag write failed: {0}", ex);
            }
        }

        void OnUnityFSLoaded() {
            Debug.Log("unityfs loaded");
            OnStartupsLoaded();
        }

        /// <summary>
        /// Marks resources as loaded, then tries to start main logic.
        /// </summary>
        void OnStartupsLoaded() {
            RensaVoSDK.logEvent("load_filelist", "");
            _resLoaded = true;
            initMain();
        }

        /// <summary>
        /// Order matters: the hotfix assembly loads first, then the injected patch, then
        /// initFixTest and initScript, each inside the previous step's callback. Only exceptions
        /// thrown before the first callback returns are caught here; those raised inside later
        /// callbacks are not.
        /// </summary>
        private void initMainLogic() {
            try
            {
                ILScriptSystem.Instance().enableProfile = enableProfile;
                DllHelper.LoadHotfixAssembly(() =>
                {
                    RensaVoSDK.logEvent("load_main", string.Empty);
                    initInjectHotFix(() =>
                    {
                        initFixTest();
                        initScript();
                    });
                });
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }

        }

        /// <summary>
        /// Loads the patch bytes as an asset; on completion it loads the patch if bytes came back,
        /// and cb runs even when loading threw, so startup goes on without the patch.
        /// </summary>
        void initInjectHotFix(Action cb) {
            Debug.Log("begin load inject hotfix");
            
            UAsset asset = ResourceManager.LoadAsset("Assets/data/code/Assembly-CSharp.patch.bytes");
            asset.completed += (self) => {
                byte[] bytes = asset.ReadAllBytes();
                try {
                    if (bytes != null) {
                        PatchManager.Load(new MemoryStream(bytes));
                    }
                }
                catch(Exception e) {
                    Debug.LogError("inject hotfix exception:" + e.Message);
                }
              
                Debug.Log("init inject hotfix finished...");
                if (cb != null) {
                    cb();
                }
            };
            
        }

        /// <summary>
        /// Runs after the injected patch is loaded and before initScript.
        /// </summary>
        [Patch]
        private void initFixTest() {
        }

        private void initJPush() {
        }

        private void initScript()
        {
            // Physics stepping is turned off here and done by hand in LateUpdate.
            UnityEngine.Physics.autoSimulation = false;

            ObjectEvents.Instance.Add("Model", typeof(Init).Assembly);

            start = ILScriptSystem.Instance().getStaticMethod("Hotfix.Init", "Start");
            update = ILScriptSystem.Instance().getStaticMethod("Hotfix.Init", "Update");
            lateUpdate = ILScriptSystem.Instance().getStaticMethod("Hotfix.Init", "LateUpdate");
            onApplicationQuit = ILScriptSystem.Instance().getStaticMethod("Hotfix.Init", "OnApplicationQuit");
            // OnCommand is looked up with three parameters, unlike the other entry points.
            onCommand = ILScriptSystem.Instance().getStaticMethod("Hotfix.Init", "OnCommand", 3);
            // OnInitializing runs before the hotfix Start, so a subclass gets to act first.
            OnInitializing();

            start.Run();
            // Closes any retry dialog left from failed update URL requests.
            MonoScript.Game.Dialogs.RetryDialog.destroy();
        }

        void Update()
        {
            // Does nothing until initScript binds update and again after resetGame clears it.
            if (update != null)
                update.Run();
        }

        void LateUpdate()
        {
            if(lateUpdate != null)
                lateUpdate.Run();

            // Steps physics once per frame by the fixed time from the game config, because
            // initScript turned automatic simulation off.
            if (!UnityEngine.Physics.autoSimulation)
            {
                UnityEngine.Physics.Simulate(MonoScript.Env.GameConfig.s_fphyFixedTime);
            }
            GameLoading.update();
        }

        void OnApplicationQuit()
        {
            // Cleared first; the hotfix quit method still runs after the logger and object events
            // are closed.
            Instance = null;

            FileLogger.destroy();

            ObjectEvents.Close();

            if (onApplicationQuit != null)
            {
                onApplicationQuit.Run();
            }
            DllHelper.destroy();
        }

        protected override Sylania.Diagnostics.Logger CreateLogger()
        {
            return gameObject.AddComponent<Sylania.Game.GameLogger>();
        }

        protected virtual void OnInitializing()
        {
        }

        void Application_logMessageReceived(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Assert)
            {
                Debug.LogError(stackTrace);
            }
        }

        /// <summary>
        /// Maps exception and error to a type name under the lock; every other log type leaves it
        /// null.
        /// </summary>
        static void OnApplicationLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            lock (locker)
            {
                string types = null;
                if (type == LogType.Exception)
                {
                    types = "exception";
                }
                else if (type == LogType.Error)
                {
                    types = "error";
                }
                if (types != null)
                {
                }
            }
        }

        /// <summary>
        /// Picks the canvas match so the narrower side leads: wider than 16:9 matches height (1),
        /// narrower matches width (0), exactly 16:9 keeps the current value. Example: 2340x1080
        /// gives about 2.17, above 1.78, so matchWidthOrHeight becomes 1.
        /// </summary>
        protected override void OnInitialized()
        {
            Debug.Log("OnInitialized");
            GameObject content = GameObject.Find("gui/root");
            CanvasScaler canvasScaler = content.GetComponent<CanvasScaler>();
            // 自动适配UI
            float canvasRatio = (float)Screen.width / Screen.height;
            if (canvasRatio > 16f / 9)
            {
                canvasScaler.matchWidthOrHeight = 1;
            } else if (canvasRatio < 16f/9)
            {
                canvasScaler.matchWidthOrHeight = 0;
            }
        }

        /// <summary>
        /// Runs the reset through CoroutineExecutor rather than this component, since the reset
        /// destroys this object.
        /// </summary>
        public static void restartGame()
        {
            CoroutineExecutor.DoStartCoroutine(resetGame());
        }

        static IEnumerator resetGame()
        {
            // Unbinding first stops the hotfix frame and quit callbacks before teardown begins.
            Instance.update = null;
            Instance.lateUpdate = null;
            Instance.onApplicationQuit = null;

            yield return new WaitForEndOfFrame();

            clearResource();

            yield return new WaitForSeconds(0.2F);

            UIPackage.RemoveAllPackages();
            // Reloads the active scene by its name, so startup runs again from the beginning.
            reloadLauncherScene();
        }

        /// <summary>
        /// Forces a collection and waits for finalizers before disposing the UI managers, root,
        /// tweens, stage and timers.
        /// </summary>
        static void destroyFairyGUI() {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            Singleton<UIAssetMgr>.Instance.removeAll();
            Singleton<UILoaderMgr>.Instance.removeAll();
            GRoot.inst.Dispose();
            GTween.Clean();
            Stage.inst.Dispose();
            Timers.dispose();
        }

        static void clearResource()
        {
            DllHelper.destroy();

            destroyFairyGUI();

            Helpers.RemoveAll();

            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Unity destroys the object at the end of the frame, so the dump below still runs.
            GameObject.Destroy(Instance.gameObject);

            var assetPaths = new List<string>();
            var bundleNames = new List<string>();
            // Whatever the resource manager still holds after teardown is logged between the begin
            // and end markers as leaks.
            ResourceManager.Dump(assetPaths, bundleNames);

            Debug.LogFormat("Dump Resource Leaks Begin");
            assetPaths.ForEach(delegate (string assetPath)
            {
                Debug.LogFormat("Dump AssetPath: {0}", assetPath);
            });
            bundleNames.ForEach(delegate (string bundleName)
            {
                Debug.LogFormat("Dump BundleName: {0}", bundleName);
            });
            Debug.LogFormat("Dump Resource Leaks End");
        }

        static void reloadLauncherScene()
        {
            var scene = SceneManager.GetActiveScene();
            string curSceneName = scene.name;
            SceneManager.LoadSceneAsync(curSceneName);
        }
    }
}
