// Stand-in for the Unity engine's scene manager. A scene is built by the host: it registers a
// builder by scene name, and loading a scene destroys the objects not kept by DontDestroyOnLoad,
// then runs the builder at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static string _active = "";

        /// <summary>Not a Unity API: the host registers how a scene is built, and loads the first scene.</summary>
        public static void RegisterScene(string name, Action build)
        {
            _builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = _active };
        }

        public static void LoadScene(string sceneName)
        {
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null && !g.dontDestroy).ToList())
            {
                Object.Destroy(go);
            }
            _active = sceneName;
            EngineLoop.afterFrame.Add(_builders[sceneName]);
        }

        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }
    }
}
