// Stand-in for the Unity engine's device-facing parts: physics stepping, the movie player, the
// display and WWW. They keep what they are given; WWW reads http urls through HttpClient and
// file:// urls from disk (a jar:file:// url names a file of Assets/plugins/Android, what the
// engine packs into the app).
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low,
        BelowNormal,
        Normal,
        High,
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden,
    }

    public enum FullScreenMovieScalingMode
    {
        None,
        AspectFit,
        AspectFill,
        Fill,
    }

    public static class Physics
    {
        public static bool autoSimulation { get; set; } = true;

        /// <summary>No bodies to move: a step changes nothing.</summary>
        public static void Simulate(float step)
        {
        }
    }

    public static class Handheld
    {
        /// <summary>The last movie asked for, with its settings.</summary>
        public static (string path, Color background, FullScreenMovieControlMode control, FullScreenMovieScalingMode scaling) lastMovie { get; private set; }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            lastMovie = (path, bgColor, controlMode, scalingMode);
            return true;
        }
    }

    public class Display
    {
        public static Display main { get; } = new Display();

        public int systemHeight { get; set; } = Screen.height;
    }

    public class WWW : IEnumerator
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Task<byte[]> _task;
        private Texture2D _texture;

        public WWW(string url)
        {
            _task = Task.Run(async () =>
            {
                if (url.StartsWith("jar:file://"))
                {
                    var parts = url.Substring("jar:file://".Length).Split(new[] { "!/" }, 2, StringSplitOptions.None);
                    return File.ReadAllBytes(Path.Combine(parts[0], "plugins", "Android", parts[1]));
                }
                var uri = new Uri(url);
                return uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : await Client.GetByteArrayAsync(uri);
            });
        }

        public ThreadPriority threadPriority { get; set; }

        public bool isDone
        {
            get { return _task.IsCompleted; }
        }

        public string error
        {
            get { return _task.IsFaulted ? _task.Exception.InnerException.Message : null; }
        }

        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                {
                    _texture = error == null && isDone ? Texture2D.FromImage(_task.Result, "www") : new Texture2D(8, 8);
                }
                return _texture;
            }
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !isDone;
        }

        public void Reset()
        {
        }
    }
}
