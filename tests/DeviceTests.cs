/*
 * Boots the launcher as a device build and checks, from the outside, what it requests, shows,
 * saves and logs. The constructor makes a temporary folder with a res directory served by a
 * FileServer and points the persistent data path into that folder. It also writes a
 * password-protected code bundle and manifest.json. The server answers /API/Server/checkversion
 * with whatever the _answer delegate returns at request time, so a test can change the answer
 * before or during a run. Boot writes an appinfo file and starts the program, and tests poll with
 * Until for panels, log lines or request counts. Dispose resets the static state that the launcher
 * and the tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Assets.sources.Game.Dialogs;
using Assets.sources.Game.Loading;
using FairyGUI;
using ICSharpCode.SharpZipLib.Zip;
using Launcher;
using Model;
using MonoScript.Dialogs;
using MonoScript.Env;
using MonoScript.Game.Dialogs;
using UnityEngine;
using UnityFS.Manifest;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the launcher as a device build against a server on 127.0.0.1 that answers the version
    /// check and serves the resource bundles.
    /// </summary>
    public class DeviceTests : EngineTest
    {
        /// <summary>
        /// Each test object gets a fresh GUID-named folder, which keeps one test's bundles and
        /// persistent files away from the next.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
        private readonly FileServer _server;
        private readonly LoggedLines _log = new LoggedLines();
        private readonly BundleManifest _manifest = new BundleManifest { tag = "r1" };
        /// <summary>
        /// Invoked each time the server gets a version check, not when assigned. The failing-server
        /// test sets it to return null.
        /// </summary>
        private Func<string> _answer;

        public DeviceTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "res"));
            Application.persistentDataPath = Path.Combine(_dir, "persistent");
            // Any other API path gets null from this hook.
            _server = new FileServer(Path.Combine(_dir, "res")) { api = path => path == "/API/Server/checkversion" ? _answer() : null };
            // The default answer asks for no download and no audit, with resources from this same
            // server.
            _answer = () => Answer(_server.url);
            // Every test starts with a Startup bundle named code that holds the hotfix assembly
            // from the engine's data path.
            Bundle("code", UnityFS.BundleLoad.Startup, ("Assets/data/code/Hotfix.dll.bytes", File.ReadAllBytes(Path.Combine(Application.dataPath, "data/code/Hotfix.dll.bytes"))));
            // _simpleLoad and WaitDialog's statics are reset through reflection because static
            // fields keep their values from earlier tests in the same process.
            typeof(GameLoading).GetField("_simpleLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            ResetWaitDialog();
            GRoot.inst.Dispose();
        }

        public override void Dispose()
        {
            // The engine loop is stopped first, so no frame runs while the statics below are being
            // reset.
            EngineLoop.Quit();
            _log.Dispose();
            Application.isEditor = true;
            Application.platform = RuntimePlatform.LinuxEditor;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            AndroidJavaObject.ClearHandlers();
            EvvorioSDKConfig.baseUrl = string.Empty;
            EvvorioSDKConfig.appInfo = new SDKAppInfo();
            EvvorioSDKConfig.lang = "zh";
            (Screen.width, Screen.height) = (720, 1280);
            // ForcedUpdateShowsTheDialogThatOpensTheStore expects this parameter to have been set
            // to 1.
            GameConfig.s_globalCfg.intParams.setParam("force_update_pkg", 0);
            // A forced update leaves a downloader that never started; the next run must not find it.
            typeof(GameLoading).GetField("_packDownloader", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            _server.Dispose();
            base.Dispose();
        }

        private int Requests(string part)
        {
            // Counts by substring under a lock on the server's request list.
            // Requests("checkversion") therefore counts every version check, whatever follows the
            // path.
            lock (_server.requests)
            {
                return _server.requests.Count(r => r.Contains(part));
            }
        }

        /// <summary>
        /// Builds {status:1, msg:"", data:{updateData:{update:{download:false, audit, url}}}}.
        /// updateData.force is set to {download:true, url} only when forceUrl is given. The
        /// anonymous member name updateData becomes the JSON key.
        /// </summary>
        private static string Answer(string url, bool audit = false, string forceUrl = null)
        {
            var update = new Dictionary<string, object> { { "download", false }, { "audit", audit }, { "url", url } };
            var updateData = new Dictionary<string, object> { { "update", update } };
            if (forceUrl != null)
            {
                updateData["force"] = new Dictionary<string, object> { { "download", true }, { "url", forceUrl } };
            }
            return JsonSerializer.Serialize(new { status = 1, msg = "", data = new { updateData } });
        }

        /// <summary>A zip bundle with the password the launcher uses, listed in the server's manifest.</summary>
        private void Bundle(string name, UnityFS.BundleLoad load, params (string path, byte[] data)[] assets)
        {
            var zip = new MemoryStream();
            using (var zos = new ZipOutputStream(zip) { Password = "test" })
            {
                foreach (var (path, data) in assets)
                {
                    zos.PutNextEntry(new ZipEntry(path) { CompressionMethod = CompressionMethod.Stored });
                    zos.Write(data, 0, data.Length);
                }
            }
            File.WriteAllBytes(Path.Combine(_dir, "res", name), zip.ToArray());
            _manifest.bundles.RemoveAll(b => b.name == name);
            _manifest.bundles.Add(new BundleInfo { name = name, size = zip.ToArray().Length, load = load, assets = assets.Select(a => a.path).ToList() });
            File.WriteAllText(Path.Combine(_dir, "res", "manifest.json"), JsonSerializer.Serialize(_manifest, new JsonSerializerOptions { IncludeFields = true }));
        }

        /// <summary>
        /// Starts the program against this server and runs one frame before returning. The sdk
        /// value goes into the appinfo file.
        /// </summary>
        private Options Boot(string sdk = "none", NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork, string debugDll = null)
        {
            string appInfo = Path.Combine(_dir, "appinfo.json");
            File.WriteAllText(appInfo, JsonSerializer.Serialize(new { appId = "demo", branch = "1", sdk }));
            var options = new Options { device = true, apiUrl = _server.url, appInfoFile = appInfo, network = network, debugDll = debugDll };
            Program.Start(options);
            EngineLoop.Frame();
            return options;
        }

        private static bool HotfixStarted()
        {
            // The tests read WaitDialog's _dispose as the sign that the hotfix has started.
            // ResetWaitDialog clears it in the constructor.
            return (bool)typeof(WaitDialog).GetField("_dispose", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static void ResetWaitDialog()
        {
            typeof(WaitDialog).GetField("_dispose", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            typeof(WaitDialog).GetField("_uiPanel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static GComponent LoadingRoot()
        {
            // Returns null while the loading dialog object does not exist, so Until can poll it.
            return GameObject.Find("loadingdialogUI")?.GetComponent<LoadingDialog>().getUIRoot();
        }

        [Fact]
        public void VersionCheckAnswers()
        {
            // Calls PatchUpdateHelper.getUpdateUrl directly, as an Android non-editor build.
            // Before that it registers the appinfo file with JavaSide, creates SDKInterface and
            // initializes the SDK with this server as its base URL.
            Application.isEditor = false;
            Application.platform = RuntimePlatform.Android;
            EvvorioSDKConfig.baseUrl = _server.url;
            string appInfo = Path.Combine(_dir, "appinfo.json");
            File.WriteAllText(appInfo, "{\"appId\":\"demo\"}");
            JavaSide.Register(appInfo);
            new GameObject("SDKInterface").AddComponent<SDKInterface>();
            RensaVoSDK.initSDK();
            (int ret, string url, bool audit)? result = null;
            (int, string, bool) Check(string body)
            {
                _answer = () => body;
                result = null;
                PatchUpdateHelper.getUpdateUrl((ret, url, audit) => result = (ret, url, audit));
                Assert.True(Until(() => result != null));
                return result.Value;
            }

            // Expected results: a normal answer gives 1 with its url and audit flag, and a forced
            // update gives 99 with the force url. An empty body gives -2, a non-JSON body gives -3
            // plus a log line, status 0 gives -3, and a null answer gives 500 as the first value.
            Assert.Equal((1, "http://res/", true), Check(Answer("http://res/", audit: true)));
            Assert.Equal((99, "http://store/", false), Check(Answer("http://res/", forceUrl: "http://store/")));
            Assert.Equal((-2, "", false), Check(""));
            Assert.Equal((-3, "", false), Check("not json"));
            Assert.True(_log.Has("[http] ELT_ReqDataError 200 request: content:not json"));
            Assert.Equal((-3, "", false), Check("{\"status\":0,\"msg\":\"closed\"}"));
            Assert.Equal(500, Check(null).Item1);
            // The appId comes from the appinfo file registered above.
            Assert.Equal("demo", EvvorioSDKConfig.appInfo.appId);

            // The check installs the certificate callback, which refuses a chain to an unknown root.
            using var key = ECDsa.Create();
            // The self-signed certificate is valid from a day before now to a day after, so only
            // its unknown root, not its dates, makes chain.Build fail.
            using var forged = new CertificateRequest("CN=forged", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            using var chain = new X509Chain();
            Assert.False(chain.Build(forged));
#pragma warning disable SYSLIB0014
            Assert.False(ServicePointManager.ServerCertificateValidationCallback(null, forged, chain, SslPolicyErrors.RemoteCertificateChainErrors));
#pragma warning restore SYSLIB0014
        }

        [Fact]
        public void ForcedUpdateShowsTheDialogThatOpensTheStore()
        {
            _answer = () => Answer(_server.url, forceUrl: "http://127.0.0.1/store");
            // With a force url in the answer, the loading dialog is expected to show a panel with
            // btnApply and store the force flag and url in the global config. Clicking the button
            // should open that url, and the code bundle should never be requested.
            Boot();
            GButton apply = null;
            Assert.True(Until(() => (apply = FindButton(LoadingRoot())) != null));
            Assert.Equal(1, GameConfig.s_globalCfg.intParams.getParam("force_update_pkg"));
            Assert.Equal("http://127.0.0.1/store", GameConfig.s_globalCfg.strParams.getParam("force_update_url"));
            apply.onClick.Call();
            Assert.Equal("http://127.0.0.1/store", Application.openedURLs.Last());
            Assert.Equal(0, Requests("code"));
        }

        /// <summary>The button of the forceupdateUI panel that the loading dialog shows.</summary>
        private static GButton FindButton(GComponent root)
        {
            // Returns null until the panel's main child exists, which lets Until poll it.
            return root?.GetChild("main") is GComponent main ? main.GetChild("btnApply") as GButton : null;
        }

        [Fact]
        public void FailingServerIsRetriedThenTheRetryDialogTriesAgain()
        {
            // With no answer, the test expects six version checks before the retry button appears.
            // After the answer becomes valid and the button is clicked, one more check should
            // happen before the hotfix starts.
            _answer = () => null;
            Boot();
            GButton retry = null;
            Assert.True(Until(() => (retry = FindButton(LoadingRoot())) != null));
            Assert.Equal(6, Requests("checkversion"));
            Assert.Equal("重试", retry.title);
            _answer = () => Answer(_server.url);
            retry.onClick.Call();
            Assert.True(Until(HotfixStarted));
            Assert.Equal(7, Requests("checkversion"));
        }

        [Fact]
        public void DownloadsTheStartupBundlesWithProgressThenStartsTheHotfix()
        {
            // ui_base names extra as a dependency in its package XML, and the Normal bundle
            // ui_extra is expected among the requests. later is also Normal but is referenced by
            // nothing, and it is absent from the expected list.
            Bundle("ui_base", UnityFS.BundleLoad.Important, ("Assets/data/ui/common_fui.bytes", Encoding.UTF8.GetBytes("<package name=\"common\"><dependency id=\"1\" name=\"extra\"/></package>")));
            Bundle("ui_extra", UnityFS.BundleLoad.Normal, ("Assets/data/ui/extra_fui.bytes", Encoding.UTF8.GetBytes("<package name=\"extra\"/>")));
            Bundle("later", UnityFS.BundleLoad.Normal, ("Assets/data/later.bytes", new byte[] { 1 }));
            // 11 MiB of seeded random data, which the confirmation text is expected to show as
            // 11M. On a carrier data network the test expects that panel, and no request for big,
            // until btnAffirm is clicked.
            var big = new byte[11 * 1024 * 1024];
            new System.Random(1).NextBytes(big);
            Bundle("big", UnityFS.BundleLoad.Important, ("Assets/data/big.bytes", big));
            Boot(network: NetworkReachability.ReachableViaCarrierDataNetwork);

            GComponent affirm = null;
            Assert.True(Until(() => (affirm = LoadingRoot()?.GetChild("affirmTips") as GComponent) != null));
            Assert.Equal("版本更新需要下载资源11M", ((GTextField)affirm.GetChild("tfIntroduce")).text);
            Assert.Equal(0, Requests("big"));
            ((GComponent)affirm.GetChild("btnAffirm")).onClick.Call();

            var dialog = GameObject.Find("loadingdialogUI").GetComponent<LoadingDialog>();
            var bar = (GProgressBar)LoadingRoot().GetChild("prog_load");
            Assert.True(Until(HotfixStarted));
            // After the download the bar should read 100 to three decimal places. big, code,
            // manifest.json, ui_base and ui_extra should have been fetched, and the manifest tag
            // r1 should be saved in tagvalue.bin.
            Assert.Equal(100, bar.value, 3);
            Assert.Equal(new[] { "/big", "/code", "/manifest.json", "/ui_base", "/ui_extra" }, _server.requests.Where(r => !r.StartsWith("/API")).Distinct().OrderBy(r => r));
            Assert.Equal("r1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "bundles/tagvalue.bin")));
            Assert.Contains("Hotfix", ILScriptSystem.Instance().HotfixAssembly.FullName);
            // The speed label is checked only once more than 1.1 seconds of game time have passed
            // since the hotfix started. Its text should give a speed whose single decimal digit is
            // zero and a total size with two decimals, and the label should be hidden.
            float shown = Time.time;
            Assert.True(Until(() => Time.time > shown + 1.1f));
            Assert.Matches(@"^当前下载速度:\d+\.0KB/S 总下载大小\d+\.\d\dMB$", dialog.lab_downinfo.text);
            Assert.False(dialog.lab_downinfo.visible);

            // A second boot in the same folder is expected to reuse the saved bundles. The count
            // of bundle requests, leaving out API calls and manifest.json, must not grow, and the
            // saved tag must reach EvvorioSDKConfig.resVersion.
            EngineLoop.Quit();
            EngineLoop.Reset();
            int before = _server.requests.Count(r => !r.StartsWith("/API") && r != "/manifest.json");
            Boot();
            Assert.True(Until(() => ILScriptSystem.Instance().HotfixAssembly != null && _log.Has("init inject hotfix finished...")));
            Assert.Equal(before, _server.requests.Count(r => !r.StartsWith("/API") && r != "/manifest.json"));
            Assert.Equal("r1", EvvorioSDKConfig.resVersion);
        }

        [Fact]
        public void AuditModeDownloadsNothingAhead()
        {
            Bundle("ui_base", UnityFS.BundleLoad.Important, ("Assets/data/ui/common_fui.bytes", Encoding.UTF8.GetBytes("<package name=\"common\"/>")));
            // In audit mode the hotfix is expected to start with no download task logged and no
            // request for the Important ui_base bundle.
            _answer = () => Answer(_server.url, audit: true);
            Boot();
            Assert.True(Until(() => ILScriptSystem.Instance().HotfixAssembly != null && _log.Has("init inject hotfix finished...")));
            Assert.False(_log.Has("download task:"));
            Assert.Equal(0, Requests("ui_base"));
        }

        [Fact]
        public void SimpleLoadingShowsTheLoadingPictureUntilTheHotfixIsReady()
        {
            bool answer = false;
            // Version checks fail until answer turns true. This holds the launcher on the loading
            // screen while the splash and the background picture are checked.
            _answer = () => answer ? Answer(_server.url) : null;
            (Screen.width, Screen.height) = (1280, 720);
            Boot(sdk: "3k");
            // The 72x128 splash picture fits the wide screen whole.
            GLoader splash = null;
            Assert.True(Until(() => (splash = GameObject.Find("splashUI")?.GetComponent<UIPanel>().ui.GetChild(null) as GLoader) != null));
            // The 72x128 picture scaled to the 720-pixel screen height gets a width of 72 × 720 /
            // 128 = 405.
            Assert.Equal((405f, 720f), (splash.width, splash.height));
            Assert.True(Until(() => GameObject.Find("splashUI") == null));
            var bkg = (GComponent)GRoot.inst.GetChild("bkg");
            Assert.False(bkg.GetChild("bg").visible);
            // bg is hidden, and a second child is expected in bkg: the loading picture, whose
            // texture reads back 72 wide.
            Assert.True(Until(() => bkg.numChildren == 2));
            var picture = (GLoader)bkg.GetChild(null);
            Assert.Equal(72, picture.texture.nativeTexture.width);
            Assert.NotNull(GameObject.Find("loadingdialogUI"));
            answer = true;
            Assert.True(Until(() => GameObject.Find("loadingdialogUI") == null));
            Assert.True(HotfixStarted());
            // Once a version check succeeds, the loading dialog goes away, the hotfix starts and
            // bkg is removed from the root.
            Assert.Null(bkg.parent);
        }

        [Fact]
        public void DebugHotfixComesFromItsUrl()
        {
            // The real code bundle is moved aside, the raw assembly is served as debug.dll.bytes
            // and code is rebuilt with no assets. A loaded hotfix therefore shows that the debug
            // URL was used, and exactly one request with a version query is expected.
            File.Move(Path.Combine(_dir, "res", "code"), Path.Combine(_dir, "res", "debug.dll.bytes.zip"));
            File.Copy(Path.Combine(Application.dataPath, "data/code/Hotfix.dll.bytes"), Path.Combine(_dir, "res", "debug.dll.bytes"));
            Bundle("code", UnityFS.BundleLoad.Startup);
            Boot(debugDll: _server.url + "debug.dll.bytes");
            Assert.True(Until(() => ILScriptSystem.Instance().HotfixAssembly != null && _log.Has("init inject hotfix finished...")));
            Assert.Equal(1, Requests("/debug.dll.bytes?version="));
        }

        [Fact]
        public void DebugHotfixThatIsNotFoundIsLoggedAndTheFramesGoOn()
        {
            // A URL the server cannot serve is expected to end in a logged
            // BadImageFormatException. Five more frames then run and no hotfix assembly is set.
            Boot(debugDll: _server.url + "missing.dll.bytes");
            Assert.True(Until(() => _log.Has("BadImageFormatException")));
            EngineLoop.Run(5);
            Assert.Null(ILScriptSystem.Instance().HotfixAssembly);
        }

        [Fact]
        public void BundleOfAnotherSizeThanTheManifestsIsRefused()
        {
            var code = _manifest.bundles.Single(b => b.name == "code");
            // The manifest now claims ten bytes more than the zip holds. The error should give the
            // real size first and the manifest's size second, and nothing should be saved under
            // bundles.
            code.size += 10;
            File.WriteAllText(Path.Combine(_dir, "res", "manifest.json"), JsonSerializer.Serialize(_manifest, new JsonSerializerOptions { IncludeFields = true }));
            Boot();
            Assert.True(Until(() => _log.Has("resource manager: download code: " + (code.size - 10) + " bytes, the manifest says " + code.size)));
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "bundles", "code")));
        }

        [Fact]
        public void RestartLoadsTheLauncherSceneAgain()
        {
            Boot();
            Assert.True(Until(() => ILScriptSystem.Instance().HotfixAssembly != null && _log.Has("init inject hotfix finished...")));
            // restartGame is expected to log the resource leak dump and then create a new Init
            // whose hotfix loads again. The first instance then compares equal to null because
            // Unity's equality operator treats destroyed objects as null.
            var first = Init.Instance;
            _log.Clear();
            Init.restartGame();
            Assert.True(Until(() => _log.Has("Dump Resource Leaks End")));
            Assert.True(Until(() => Init.Instance != null && Init.Instance != first && ILScriptSystem.Instance().HotfixAssembly != null && _log.Has("init inject hotfix finished...")));
            Assert.True(first == null);
            Assert.True(_log.Has("OnInitialized"));
        }
    }
}
