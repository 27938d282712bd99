/*
 * Exercises the Android bridge of RensaVoSDK and SDKInterface against fake Java objects whose
 * methods are registered handlers. Each handler records the call in _calls and returns a canned
 * answer, so the tests check both what reached the Java side and what came back. The activity
 * cached inside RensaVoSDK is cleared by reflection around every test, and Dispose restores the
 * platform and SDK configuration a test changed. SDKBridge is the hotfix type that receives
 * forwarded Java messages once the test assembly is set as the hotfix assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MonoScript.sources.Framework.Helper;
using UnityEngine;
using Xunit;

namespace Hotfix.selneRo.System.SDK
{
    /// <summary>A hotfix's SDK bridge, for the script system to find.</summary>
    public static class SDKBridge
    {
        /// <summary>
        /// Fully qualified with global:: because inside Hotfix.selneRo.System.SDK a bare System
        /// would resolve to the enclosing Hotfix.selneRo.System namespace. The field is static, so
        /// it gathers messages across every test in the run.
        /// </summary>
        public static readonly global::System.Collections.Generic.List<string> received = new global::System.Collections.Generic.List<string>();

        public static void receivedMsg(string json)
        {
            received.Add(json);
        }
    }
}

namespace Tests
{
    public class SdkTests : EngineTest
    {
        /// <summary>
        /// Class name the fake currentActivity answers with; every per-method handler is registered
        /// on it.
        /// </summary>
        private const string Activity = "com.unity3d.player.UnityPlayerActivity";
        private readonly List<string> _calls = new List<string>();

        public SdkTests()
        {
            Application.platform = RuntimePlatform.Android;
            AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", "currentActivity", (o, a) => new AndroidJavaObject(Activity));
            // Each iteration gets its own name variable, so every handler records and answers for
            // its own method. sum adds the int arguments, echo concatenates them, getVar answers
            // only for sdk, and fail throws as a Java exception would.
            foreach (var name in new[] { "logEvent", "initSDK", "getOaid", "sum", "ready", "echo", "getVar", "fail" })
            {
                AndroidJavaObject.Register(Activity, name, (o, args) =>
                {
                    _calls.Add(name + "(" + string.Join(",", args) + ")");
                    switch (name)
                    {
                        case "sum": return args.Cast<int>().Sum();
                        case "ready": return true;
                        case "echo": return string.Concat(args);
                        case "getVar": return (string)args[0] == "sdk" ? "mf" : null;
                        case "fail": throw new AndroidJavaException("java.lang.IllegalStateException");
                        default: return null;
                    }
                });
            }
            // RensaVoSDK caches the activity in a private static field; clearing it makes each
            // test fetch currentActivity again through the handlers registered above.
            SetActivity(null);
        }

        /// <summary>
        /// SDK state, handlers and platform are static and outlive a single test instance, so every
        /// one of them is put back here.
        /// </summary>
        public override void Dispose()
        {
            Application.platform = RuntimePlatform.LinuxEditor;
            AndroidJavaObject.ClearHandlers();
            SetActivity(null);
            EvvorioSDKConfig._oaid = string.Empty;
            EvvorioSDKConfig.appInfo = new SDKAppInfo();
            base.Dispose();
        }

        private static void SetActivity(AndroidJavaObject activity)
        {
            typeof(RensaVoSDK).GetField("_mActivity", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, activity);
        }

        /// <summary>
        /// Failing or unknown Java methods must not throw into C#, and callJavaInt gives 0 on an
        /// exception. Off Android, and on Android with no activity, calls return defaults without
        /// reaching any handler, as the unchanged _calls count proves.
        /// </summary>
        [Fact]
        public void CallsReachTheJavaSideAndReturnItsAnswers()
        {
            RensaVoSDK.initSDK();
            RensaVoSDK.logEvent("login", "ok");
            Assert.Equal(new[] { "initSDK()", "logEvent(login,ok)" }, _calls);
            Assert.Equal(5, RensaVoSDK.callJavaInt("sum", new object[] { 2, 3 }));
            Assert.True(RensaVoSDK.callJavaBool("ready"));
            Assert.Equal("ab", RensaVoSDK.callJavaString("echo", new object[] { "a", "b" }));
            Assert.Equal("mf", RensaVoSDK.getVar("sdk"));
            Assert.Null(RensaVoSDK.getVar("other"));
            Assert.Equal(0, RensaVoSDK.callJavaInt("fail"));
            RensaVoSDK.callJava("fail");
            RensaVoSDK.callJava("missing");

            Application.platform = RuntimePlatform.LinuxEditor;
            int before = _calls.Count;
            Assert.Equal(0, RensaVoSDK.callJavaInt("sum", new object[] { 2, 3 }));
            Assert.Null(RensaVoSDK.getVar("sdk"));
            Assert.Equal(before, _calls.Count);

            Application.platform = RuntimePlatform.Android;
            SetActivity(null);
            // Replaces the activity lookup with one that yields null after the cache was cleared,
            // so no activity can be obtained.
            AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", "currentActivity", (o, a) => null);
            Assert.False(RensaVoSDK.callJavaBool("ready"));
            Assert.Equal(before, _calls.Count);
        }

        /// <summary>
        /// callNative looks up the named static on the class, then calls the method on that object
        /// with the activity and the argument text, which got captures.
        /// </summary>
        [Fact]
        public void CallNativeAndBuglyLog()
        {
            var activity = new AndroidJavaObject(Activity);
            (object, object) got = default;
            AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", "currentActivity", (o, a) => activity);
            AndroidJavaObject.Register("com.game.Share", "instance", (o, a) => new AndroidJavaObject("com.game.ShareImpl"));
            AndroidJavaObject.Register("com.game.ShareImpl", "share", (o, a) => got = (a[0], a[1]));
            RensaVoSDK.callNative("com.game.Share", "instance", "share", "{\"text\":\"hi\"}");
            Assert.Same(activity, got.Item1);
            Assert.Equal("{\"text\":\"hi\"}", got.Item2);

            // logErrorEvent formats its arguments like string.Format and logs the result to
            // BuglyAgent at error severity.
            RensaVoSDK.logErrorEvent("load {0} failed", "map");
            Assert.Equal((LogSeverity.LogError, "load map failed"), BuglyAgent.log.Last());
        }

        /// <summary>
        /// oaid starts empty while a request goes to Java, and the JSON in the ongetOaid reply then
        /// sets it. Network state fills appInfo, and ad messages reach the static callback with
        /// type 0. An HTTP reply reaches the request waiting on the same tag. Java messages reach
        /// the hotfix bridge only while HotfixAssembly is set, so only id 2 arrives.
        /// </summary>
        [Fact]
        public void SdkInterfaceMessagesDoWhatTheySay()
        {
            var sdk = new GameObject("SDKInterface").AddComponent<SDKInterface>();
            SetActivity(new AndroidJavaObject(Activity));
            Assert.Equal(string.Empty, RensaVoSDK.getOaid());
            Assert.Contains("getOaid()", _calls);
            sdk.SendMessage("ongetOaid", "{\"oaid\":\"abc\"}");
            Assert.Equal("abc", RensaVoSDK.getOaid());

            sdk.SendMessage("ongetNetState", "{\"network_type\":4}");
            Assert.Equal(4, EvvorioSDKConfig.appInfo.network_type);

            var ads = new List<(int, string)>();
            Action<int, string> onAd = (t, p) => ads.Add((t, p));
            SDKInterface.callback += onAd;
            sdk.SendMessage("receiveFromAd", "shown");
            // callback is a static event, so the handler is removed at once to keep it from firing
            // in later tests.
            SDKInterface.callback -= onAd;
            Assert.Equal(new[] { (0, "shown") }, ads);

            string answer = null;
            AndroidJavaObject.Register(Activity, "requestHttp", (o, a) => null);
            JavaHttpRequest.request("http://127.0.0.1/x", "t1", data => answer = data);
            sdk.SendMessage("onReceivedHttpResponse", "{\"tag\":\"t1\",\"data\":\"body\"}");
            Assert.Equal("body", answer);

            sdk.SendMessage("onReceivedJavaMsg", "{\"id\":1}");
            ILScriptSystem.Instance().HotfixAssembly = typeof(Hotfix.selneRo.System.SDK.SDKBridge).Assembly;
            sdk.SendMessage("onReceivedJavaMsg", "{\"id\":2}");
            ILScriptSystem.Instance().HotfixAssembly = null;
            Assert.Equal(new[] { "{\"id\":2}" }, Hotfix.selneRo.System.SDK.SDKBridge.received);
        }

        /// <summary>
        /// Each branch is read twice, once per value of the flag. Branch 3 gives the same address
        /// either way, and a null branch gives branch 1's default address for both.
        /// </summary>
        [Fact]
        public void BaseUrlPerBranch()
        {
            var urls = new List<string>();
            foreach (var branch in new[] { "1", "2", "3", null })
            {
                EvvorioSDKConfig.appInfo.branch = branch;
                urls.Add(EvvorioSDKConfig.getBaseUrl());
                urls.Add(EvvorioSDKConfig.getBaseUrl(true));
            }
            Assert.Equal(new[] { "https://qa.api.example/V1/", "http://203.0.113.10/V1/", "https://cn.api.example/V1/", "http://203.0.113.11/V1/",
                "https://en.api.example/V1/", "https://en.api.example/V1/", "https://qa.api.example/V1/", "https://qa.api.example/V1/" }, urls);
        }
    }
}
