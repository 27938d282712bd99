using Assets.sources.Game.Dialogs;
using FairyGUI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    /// <summary>
    /// The objects of the launcher scene that the code finds by name, as the scene holds them.
    /// </summary>
    public static class LauncherScene
    {
        public const string Name = "launcher";

        public static void Build(Options options)
        {
            var gui = new GameObject("gui");
            new GameObject("root").AddComponent<CanvasScaler>().transform.SetParent(gui.transform);
            Panel("splashUI", "splashUI", "main");
            Panel("loadingdialogUI", "loadingInnerUI", "loading").AddComponent<LoadingDialog>();
            new GameObject("SDKInterface").AddComponent<SDKInterface>();

            // Inspector fields are in place before Awake, as the engine loads them.
            var go = new GameObject("Init");
            go.SetActive(false);
            var init = go.AddComponent<Init>();
            init.useAssetDatabase = !options.device;
            if (options.debugDll != null)
            {
                init.useDebugDll = true;
                init.loadDebugDll = options.debugDll;
            }
            go.SetActive(true);
        }

        private static GameObject Panel(string name, string package, string component)
        {
            var go = new GameObject(name);
            var panel = go.AddComponent<UIPanel>();
            panel.packagePath = package;
            panel.packageName = package;
            panel.componentName = component;
            return go;
        }
    }
}
