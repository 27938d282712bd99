// Stand-in for UnityFS's helpers and prefab loader.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityFS.Manifest;

namespace UnityFS.Utils
{
    public static class Helpers
    {
        /// <summary>The resource server urls, each ending with '/'.</summary>
        public static string[] URLs(string[] urls)
        {
            return urls.Select(u => u.EndsWith("/") ? u : u + "/").ToArray();
        }

        /// <summary>Reads the manifest that ships in StreamingAssets; the callback gets null when there is none.</summary>
        public static void ReadSAManifest(string password, Action<BundleManifest, string> callback)
        {
            var manifest = ReadSAManifestFile();
            JobScheduler.DispatchMain(() => callback(manifest, SAManifestPath));
        }

        internal static string SAManifestPath
        {
            get { return Path.Combine(Application.streamingAssetsPath, "manifest.json"); }
        }

        internal static BundleManifest ReadSAManifestFile()
        {
            try
            {
                return JsonSerializer.Deserialize<BundleManifest>(File.ReadAllText(SAManifestPath), new JsonSerializerOptions { IncludeFields = true });
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Closes the resource manager: every asset and the manifest are forgotten.</summary>
        public static void RemoveAll()
        {
            ResourceManager.Close();
        }
    }

    /// <summary>Loads a prefab asset and places a copy of it under the object it is added to.</summary>
    public class PrefabLoader : MonoBehaviour
    {
        private Action<PrefabLoader> _completed;
        private bool _placed;

        /// <summary>Raised once the prefab is placed; a handler added afterwards is called at once.</summary>
        public event Action<PrefabLoader> completed
        {
            add
            {
                if (_placed)
                {
                    value(this);
                }
                else
                {
                    _completed += value;
                }
            }
            remove
            {
                _completed -= value;
            }
        }

        public static PrefabLoader Load(GameObject parent, string assetPath)
        {
            var loader = parent.AddComponent<PrefabLoader>();
            ResourceManager.LoadAsset(assetPath, typeof(GameObject)).completed += asset =>
            {
                if (loader == null)
                {
                    return;
                }
                if (asset.GetObject() is GameObject prefab)
                {
                    Instantiate(prefab).transform.SetParent(parent.transform, false);
                }
                loader._placed = true;
                loader._completed?.Invoke(loader);
            };
            return loader;
        }
    }
}
