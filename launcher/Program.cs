/*
 * Parses the command line into Options, then hosts the launcher without a real engine. Start
 * pushes the options into the engine's static settings and registers the launcher scene. Run then
 * steps the engine loop for the asked number of frames and quits. Options must be applied before
 * the scene is loaded, because the scene's Build reads them through the closure given to
 * SceneManager. Main returns 2 on bad arguments, printing usage and starting nothing, and returns
 * 0 after a full run.
 */
using System;
using System.Threading;
using Assets.sources.Framework.Helper.FileLog;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Launcher
{
    /// <summary>
    /// Fields left null keep the engine's own values in Start. By default a run has 1500 frames on
    /// a local-network connection.
    /// </summary>
    public class Options
    {
        public int frames = 1500;
        public string persistentDataPath;
        public string logUploadUrl;
        public bool device;
        public string apiUrl;
        public string appInfoFile;
        public NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork;
        public string debugDll;

        public static Options Parse(string[] args)
        {
            var o = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                // Advances the loop's i so the value is not read again as an option. For example,
                // with {"--frames","20"}, Next moves i to 1 and returns "20", and the loop ends at
                // 2. A trailing "--frames" throws instead of reading past the end.
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                switch (args[i])
                {
                    // A non-numeric or too large count makes int.Parse throw, and Main reports it
                    // like the other errors. If an option is repeated, the later value wins.
                    case "--frames": o.frames = int.Parse(Next()); break;
                    case "--persistent": o.persistentDataPath = Next(); break;
                    case "--log-upload": o.logUploadUrl = Next(); break;
                    case "--device": o.device = true; break;
                    case "--api": o.apiUrl = Next(); break;
                    case "--appinfo": o.appInfoFile = Next(); break;
                    case "--debug-dll": o.debugDll = Next(); break;
                    case "--network":
                        string net = Next();
                        // Any value other than "carrier" or "none", including "wifi" or a
                        // misspelling, gives local-network reachability.
                        o.network = net == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : net == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            // Device mode needs the URL for EvvorioSDKConfig.baseUrl and the file that
            // JavaSide.Register reads.
            if (o.device && (o.apiUrl == null || o.appInfoFile == null))
            {
                throw new ArgumentException("--device needs --api and --appinfo");
            }
            // Checked even without --device, so a missing file fails here with usage rather than
            // later inside File.ReadAllText.
            if (o.appInfoFile != null && !System.IO.File.Exists(o.appInfoFile))
            {
                throw new ArgumentException("no file " + o.appInfoFile);
            }
            return o;
        }
    }

    /// <summary>
    /// Does the host's part: builds the launcher scene, runs its frames (a few milliseconds apart,
    /// so that downloads and file reads can finish), then quits.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options;
            try
            {
                options = Options.Parse(args);
            }
            catch (Exception e)
            {
                // Only the message is shown, not the exception type or stack.
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: launcher [--frames N] [--persistent DIR] [--log-upload URL]");
                Console.Error.WriteLine("       launcher --device --api URL --appinfo FILE [--network wifi|carrier|none] [--debug-dll URL] [...]");
                return 2;
            }
            Run(options);
            return 0;
        }

        public static void Run(Options options)
        {
            Start(options);
            // With zero or negative frames no frame runs, but Quit is still called.
            for (int i = 0; i < options.frames; i++)
            {
                EngineLoop.Frame();
                // Each frame waits at least 2 ms, so the default 1500 frames take at least about 3
                // seconds.
                Thread.Sleep(2);
            }
            EngineLoop.Quit();
        }

        /// <summary>Applies the options and loads the launcher scene, which the next frame builds.</summary>
        public static void Start(Options options)
        {
            if (options.persistentDataPath != null)
            {
                Application.persistentDataPath = options.persistentDataPath;
            }
            if (options.logUploadUrl != null)
            {
                ThreadLog.s_reportUploadUrl = options.logUploadUrl;
            }
            // Unlike the settings above, reachability is always overwritten, with local network
            // when --network is absent.
            Application.internetReachability = options.network;
            if (options.device)
            {
                // A device build: Android, not the editor, resources from the resource server.
                Application.isEditor = false;
                Application.platform = RuntimePlatform.Android;
                EvvorioSDKConfig.baseUrl = options.apiUrl;
                // Runs before the scene loads so the Java-side answers are registered before any
                // scene code can call them.
                JavaSide.Register(options.appInfoFile);
            }
            SceneManager.RegisterScene(LauncherScene.Name, () => LauncherScene.Build(options));
            SceneManager.LoadScene(LauncherScene.Name);
        }
    }
}
