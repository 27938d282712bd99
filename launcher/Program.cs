using System;
using System.Threading;
using Assets.sources.Framework.Helper.FileLog;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Launcher
{
    public class Options
    {
        public int frames = 1500;
        public string persistentDataPath;
        public string logUploadUrl;
        public bool device;
        public string resUrl;
        public string debugDll;

        public static Options Parse(string[] args)
        {
            var o = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                switch (args[i])
                {
                    case "--frames": o.frames = int.Parse(Next()); break;
                    case "--persistent": o.persistentDataPath = Next(); break;
                    case "--log-upload": o.logUploadUrl = Next(); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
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
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: launcher [--frames N] [--persistent DIR] [--log-upload URL]");
                return 2;
            }
            Run(options);
            return 0;
        }

        public static void Run(Options options)
        {
            if (options.persistentDataPath != null)
            {
                Application.persistentDataPath = options.persistentDataPath;
            }
            if (options.logUploadUrl != null)
            {
                ThreadLog.s_reportUploadUrl = options.logUploadUrl;
            }
            SceneManager.RegisterScene(LauncherScene.Name, () => LauncherScene.Build(options));
            SceneManager.LoadScene(LauncherScene.Name);
            for (int i = 0; i < options.frames; i++)
            {
                EngineLoop.Frame();
                Thread.Sleep(2);
            }
            EngineLoop.Quit();
        }
    }
}
