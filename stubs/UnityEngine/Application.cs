// Stand-in for the Unity engine's Application, Time and SystemInfo. Paths follow the Unity
// project under src/; the persistent and cache folders default under the system temp folder.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxEditor,
        Android,
        IPhonePlayer,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        private static string _projectRoot;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for each line the engine's own log handler writes.</summary>
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, LogType type)
        {
            logMessageReceived?.Invoke(condition, "", type);
        }

        /// <summary>The host sets these to run as a device build.</summary>
        public static bool isEditor { get; set; } = true;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;

        public static string identifier { get; set; } = "";

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The urls opened so far, as a browser would be asked to.</summary>
        public static readonly System.Collections.Generic.List<string> openedURLs = new System.Collections.Generic.List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }

        /// <summary>The Unity project root: the folder holding Assets/ (src/ of this repository).</summary>
        public static string projectRoot
        {
            get { return _projectRoot ?? (_projectRoot = FindProjectRoot()); }
            set { _projectRoot = value; }
        }

        public static string dataPath
        {
            get { return Path.Combine(projectRoot, "Assets"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-persistent");

        public static string temporaryCachePath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-cache");

        private static string FindProjectRoot()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets")))
                {
                    return Path.Combine(dir.FullName, "src");
                }
            }
            return Directory.GetCurrentDirectory();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; } = 1f / 30f;

        public static float time { get; internal set; }
    }

    public static class SystemInfo
    {
        /// <summary>In megabytes, as the engine reports it.</summary>
        public static bool supportsImageEffects { get; set; } = true;

        public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }
}

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;

        public static int height { get; set; } = 1280;
    }
}
