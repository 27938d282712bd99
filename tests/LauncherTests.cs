/*
 * Exercises the launcher and the systems it brings up: a full launch from splash to hotfix and a
 * clean quit; script-method lookup and the type lists built from registered assemblies; the file
 * logger uploading to a local HTTP listener; and the generated CLR bindings run directly on an
 * interpreter stack. Each LauncherTests instance points Application.persistentDataPath at its own
 * temp folder, so one test's log.txt never shows up in another. Dispose quits the engine loop
 * while log capture is still hooked, then unhooks it and resets the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Assets.sources.Framework.Helper.FileLog;
using Assets.sources.Game.Dialogs;
using Assets.sources.Game.Loading;
using IFix.Core;
using Launcher;
using Model;
using MonoScript;
using MonoScript.Dialogs;
using MonoScript.Framework.Helper;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>Static methods for the script system to find.</summary>
    public static class Scripted
    {
        /// <summary>
        /// getStaticMethod finds this only when asked with a parameter count of 2; the lookup
        /// without a count returns null.
        /// </summary>
        public static int Add(int a, int b)
        {
            return a + b;
        }

        public static string Hello()
        {
            return "hello";
        }
    }

    public class Counter
    {
        /// <summary>
        /// The running total lives on the instance, so repeated Add calls on one ILInstanceMethod
        /// accumulate: Add(4) then Add(3) returns 7.
        /// </summary>
        public int total;

        public int Add(int n)
        {
            return total += n;
        }
    }

    public class LauncherTests : EngineTest
    {
        private readonly LoggedLines _log = new LoggedLines();
        private readonly string _persistent = Path.Combine(Path.GetTempPath(), "persistent-" + Guid.NewGuid().ToString("N"));

        public LauncherTests()
        {
            Application.persistentDataPath = _persistent;
        }

        public override void Dispose()
        {
            EngineLoop.Quit();
            _log.Dispose();
            base.Dispose();
        }

        private static void Launch(Options options)
        {
            // One frame right after Start lets the first update run before callers begin polling.
            Program.Start(options);
            EngineLoop.Frame();
        }

        private static bool HotfixStarted()
        {
            // Reads WaitDialog's private static _dispose flag by reflection; these tests take its
            // turning true as the hotfix having started.
            return (bool)typeof(WaitDialog).GetField("_dispose", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void LaunchBootsToTheHotfixThenQuits()
        {
            string patch = Path.Combine(Application.dataPath, "data/code/Assembly-CSharp.patch.bytes");
            // The patch count is taken before the file is written, so the later asserts can check
            // that exactly one patch was added.
            int patches = PatchManager.patches.Count;
            File.WriteAllBytes(patch, new byte[] { 1, 2, 3 });
            try
            {
                Launch(new Options());
                float start = Time.time;
                Assert.True(Until(() => GameObject.Find("splashUI") == null));
                // The splash screen should last about one second of engine time; the range allows
                // for the 1 ms frame steps.
                Assert.InRange(Time.time - start, 0.99f, 1.1f);
                var dialog = GameObject.Find("loadingdialogUI").GetComponent<LoadingDialog>();
                Assert.Equal(Language.getText(0), dialog.lab_initinfo.text);
                Assert.True(Until(() => HotfixStarted()));
                Assert.False(dialog.lab_downinfo.visible);
                Assert.Equal("Hotfix", ILScriptSystem.Instance().HotfixAssembly.GetName().Name);
                Assert.Equal(new byte[] { 1, 2, 3 }, PatchManager.patches.Last());
                Assert.Equal(patches + 1, PatchManager.patches.Count);
                Assert.True(_log.Has("start init res..."));
                Assert.True(_log.Has("run in mono mode"));
                Assert.True(_log.Has("init inject hotfix finished..."));
            }
            finally
            {
                File.Delete(patch);
            }

            // The file log writes a line each 10 ms on its own thread.
            Thread.Sleep(1500);
            // Takes the captured lines starting from the first one containing initUnityMsgBridge;
            // each of them must appear in log.txt in the "condition: ...\r\n" form.
            string[] lines = _log.lines.SkipWhile(l => !l.Contains("callSDK func:initUnityMsgBridge")).ToArray();
            EngineLoop.Quit();
            // Quitting the loop unloads the hotfix assembly.
            Assert.Null(ILScriptSystem.Instance().HotfixAssembly);
            string text = File.ReadAllText(Path.Combine(_persistent, "log.txt"));
            // Each log.txt entry has a level header, a condition line, a stack trace line and a
            // dashed separator, all ending in \r\n.
            Assert.Contains(":Log: \r\ncondition: [", text);
            Assert.Contains("start init res...\r\nstackTrace: \r\n--------------------------------------\r\n", text);
            Assert.All(lines, l => Assert.Contains("condition: " + l + "\r\n", text));

            // On a second launch in the same process, the hotfix loads again but the patch count
            // stays at patches + 1, because the patch file was deleted after the first run.
            Launch(new Options());
            Assert.True(Until(() => ILScriptSystem.Instance().HotfixAssembly != null && _log.Has("init inject hotfix finished...")));
            Assert.Equal(patches + 1, PatchManager.patches.Count);
        }

        [Fact]
        public void ScriptSystemFindsAndRunsMethods()
        {
            var scripts = ILScriptSystem.Instance();
            scripts.HotfixAssembly = typeof(Scripted).Assembly;
            // The trailing 2 is the parameter count used in the lookup; Run(2, 3) returns 5.
            Assert.Equal(5, scripts.getStaticMethod("Tests.Scripted", "Add", 2).Run(2, 3));
            Assert.Equal("hello", scripts.getStaticMethod("Tests.Scripted", "Hello").Run());
            // Without the matching count, the lookup finds nothing, just as it does for an unknown
            // method or type.
            Assert.Null(scripts.getStaticMethod("Tests.Scripted", "Add"));
            Assert.Null(scripts.getStaticMethod("Tests.Scripted", "None", 1));
            Assert.Null(scripts.getStaticMethod("Tests.Missing", "Add", 2));
            Assert.Equal(0u, PluginUtility.playAudio("click"));

            var domain = new ILRuntime.Runtime.Enviorment.AppDomain();
            domain.LoadAssembly(typeof(Counter).Assembly);
            // Binds Counter.Add on one instance, so the second Run continues from the first call's
            // total.
            var add = new ILInstanceMethod(domain, typeof(Counter), "Add");
            add.Run(4);
            Assert.Equal(7, add.Run(3));

            // Counter becomes visible to GetMonoTypes through the assembly registered under
            // "Tests"; GetHotfixTypes reads the assembly set as HotfixAssembly.
            ObjectEvents.Instance.Add("Tests", typeof(Scripted).Assembly);
            ObjectEvents.Instance.HotfixAssembly = typeof(Hotfix.Init).Assembly;
            Assert.Contains(typeof(Hotfix.Init), DllHelper.GetHotfixTypes());
            Assert.Contains(typeof(Counter), DllHelper.GetMonoTypes());
            // unloadDll drops the hotfix assembly, so a lookup that worked above now returns null.
            DllHelper.unloadDll();
            Assert.Null(scripts.getStaticMethod("Tests.Scripted", "Hello"));
        }

        [Fact]
        public void FileLogUploadsAndGoesOnInTheSameFile()
        {
            var listener = new HttpListener();
            // ProcessId % 20000 is between 0 and 19999, so the port falls in 21000–40999 and
            // separate test processes tend to differ.
            string url = "http://127.0.0.1:" + (21000 + Environment.ProcessId % 20000) + "/upload/";
            listener.Prefixes.Add(url);
            listener.Start();
            string received = null;
            // Accepts a single request and keeps its body. If the listener is closed before a
            // request arrives, GetContext throws HttpListenerException and the thread ends
            // quietly.
            var server = new Thread(() =>
            {
                try
                {
                    var ctx = listener.GetContext();
                    received = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.Close();
                }
                catch (HttpListenerException)
                {
                }
            });
            server.Start();
            // Sends uploads to the local listener; the finally block restores
            // S_ReportUploadUrlBase.
            ThreadLog.s_reportUploadUrl = url;
            try
            {
                FileLogger.init();
                Application.logMessageReceived += FileLogger.log;
                Debug.Log("before upload");
                // Gives the logger's writer thread time to write the line into log.txt before the
                // file is uploaded.
                Thread.Sleep(100);
                FileLogger.sumbLogFile();
                Assert.True(server.Join(5000));
                Assert.Contains("condition: before upload", received);
                Assert.Contains("filename=", received);
                Debug.LogWarning("after upload");
                Thread.Sleep(100);
                FileLogger.destroy();
                // After the upload, the same log.txt keeps growing: it holds both the line logged
                // before the upload and the line logged after it.
                string text = File.ReadAllText(Path.Combine(_persistent, "log.txt"));
                Assert.Contains(":Log: \r\ncondition: before upload", text);
                Assert.Contains(":Warning: \r\ncondition: after upload", text);
            }
            finally
            {
                Application.logMessageReceived -= FileLogger.log;
                FileLogger.destroy();
                ThreadLog.s_reportUploadUrl = ThreadLog.S_ReportUploadUrlBase;
                listener.Close();
            }
        }
    }
}

namespace Tests
{
    /// <summary>
    /// unsafe is needed to stackalloc the interpreter's StackObject slots.
    /// </summary>
    public unsafe class BindingTests
    {
        [Fact]
        public void BindingsRegisterAndRunTheirRedirections()
        {
            var domain = new ILRuntime.Runtime.Enviorment.AppDomain();
            // Initialize fills domain.redirections, keyed by the reflected method or constructor
            // each binding replaces.
            ILRuntime.Runtime.Generated.CLRBindings.Initialize(domain);
            var sortList = typeof(SortHelper).GetMethod("SortList");
            Assert.True(domain.redirections.ContainsKey(sortList));
            Assert.True(domain.redirections.ContainsKey(typeof(SortHelper).GetMethod("SortArray")));
            Assert.True(domain.redirections.ContainsKey(typeof(bool?).GetConstructor(new[] { typeof(bool) })));

            var intp = new ILRuntime.Runtime.Intepreter.ILIntepreter(domain);
            var mStack = new List<object>();
            // Four slots are enough for the two pushed arguments and the result.
            var stack = stackalloc ILRuntime.Runtime.Stack.StackObject[4];
            SortHelper.Comparer byValue = (a, b) => ((int)a).CompareTo((int)b);
            // PushObject returns the slot after the one it wrote, so arguments are pushed in call
            // order: the list, then the comparer.
            var esp = ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(stack, mStack, new List<object> { 3, 1, 2 });
            esp = ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(esp, mStack, byValue);
            // The redirection consumes its arguments and returns the stack pointer past its
            // result, so ret - 1 holds the sorted list.
            var ret = domain.redirections[sortList](intp, esp, mStack, null, false);
            Assert.Equal(new object[] { 1, 2, 3 }, (List<object>)ILRuntime.Runtime.Stack.StackObject.ToObject(ret - 1, domain, mStack));

            var magnitude = typeof(MonoScript.selneRo.Battle.XMath.Vec2).GetMethod("get_magnitude");
            // Reuses the same stack from its base. The magnitude of (3, 4) is sqrt(9 + 16) = 5,
            // read back as a boxed double.
            esp = ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(stack, mStack, new MonoScript.selneRo.Battle.XMath.Vec2(3, 4));
            ret = domain.redirections[magnitude](intp, esp, mStack, null, false);
            Assert.Equal(5.0, ILRuntime.Runtime.Stack.StackObject.ToObject(ret - 1, domain, mStack));
        }
    }
}
