// Stand-in for UnityFS, the resource manager. In devMode an asset path names a file under the
// Unity project root. Otherwise urls[0] serves manifest.json (with useBaseManifest, the manifest
// in StreamingAssets is used instead) and the bundles it lists, each a zip
// archive (opened with the password of the arguments); bundles are downloaded into localPathRoot
// and assets are read out of them. Loads finish on the main thread in a later frame. The assets
// alive are kept by path, so that a path loading or loaded hands back the same asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using UnityFS.Analyzer;
using UnityFS.Manifest;

namespace UnityFS
{
    public class ResourceManagerArgs
    {
        public bool useBaseManifest;
        public string listDataPath;
        public bool devMode;
        public int bytesPerSecond;
        public int bytesPerSecondIdle;
        public int bufferSize;
        public string localPathRoot;
        public Func<string, string> assetPathTransformer;
        public string[] urls;
        public float asyncSimMin;
        public float asyncSimMax;
        public string password;
        public Action oninitialize;
        public Action oncomplete;
    }

    public interface ITask
    {
        string name { get; }

        int size { get; }

        float progress { get; }
    }

    public class DownloadWorker
    {
        public class JobInfo : ITask
        {
            internal JobInfo(BundleInfo bundle)
            {
                this.bundle = bundle;
            }

            internal readonly BundleInfo bundle;

            public string name
            {
                get { return bundle.name; }
            }

            public int size
            {
                get { return bundle.size; }
            }

            public float progress { get; internal set; }
        }
    }

    public class UAsset
    {
        private Action<UAsset> _completed;
        private byte[] _bytes;
        private object _object;
        private readonly Type _type;

        internal UAsset(string assetPath, Type type)
        {
            this.assetPath = assetPath;
            _type = type;
        }

        public string assetPath { get; }

        public bool isLoaded { get; private set; }

        public bool isValid { get; private set; }

        /// <summary>Alive while loading or loaded; a failed asset is dead, so that it can be loaded again.</summary>
        public bool isAlive
        {
            get { return !isLoaded || isValid; }
        }

        /// <summary>Raised on the main thread once the load ends, also on failure; a handler added afterwards is called at once.</summary>
        public event Action<UAsset> completed
        {
            add
            {
                if (isLoaded)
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

        public byte[] ReadAllBytes()
        {
            return _bytes;
        }

        /// <summary>A TextAsset for data, a Texture2D of the image's size for .png/.jpg, a GameObject for a .prefab.</summary>
        public object GetObject(Type type = null)
        {
            if (_object == null && isValid)
            {
                string ext = Path.GetExtension(assetPath).ToLowerInvariant();
                if (ext == ".prefab")
                {
                    _object = PrefabFormat.Parse(System.Text.Encoding.UTF8.GetString(_bytes));
                }
                else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || _type == typeof(Texture2D))
                {
                    _object = Texture2D.FromImage(_bytes, Path.GetFileNameWithoutExtension(assetPath));
                }
                else
                {
                    _object = new TextAsset(_bytes) { name = Path.GetFileNameWithoutExtension(assetPath) };
                }
            }
            return _object;
        }

        internal void Finish(byte[] bytes)
        {
            JobScheduler.DispatchMain(() =>
            {
                _bytes = bytes;
                isValid = bytes != null;
                isLoaded = true;
                var handlers = _completed;
                _completed = null;
                handlers?.Invoke(this);
            });
        }
    }

    public static class ResourceManager
    {
        private static readonly HttpClient Http = new HttpClient();
        private static ResourceManagerArgs _args = new ResourceManagerArgs { devMode = true };
        private static BundleManifest _manifest;
        private static IAssetsAnalyzer _analyzer;
        private static readonly Dictionary<string, WeakReference<UAsset>> _assets = new Dictionary<string, WeakReference<UAsset>>();
        private static readonly Dictionary<string, Task> _downloads = new Dictionary<string, Task>();

        public static string tag
        {
            get { return _manifest?.tag; }
        }

        public static void SetListener(IResourceManagerListener listener)
        {
            Listener = listener;
        }

        internal static IResourceManagerListener Listener { get; private set; }

        /// <summary>Starts a new manager: the assets of the one before are forgotten.</summary>
        public static void Initialize(ResourceManagerArgs args)
        {
            Close();
            _args = args;
            _analyzer = args.listDataPath != null ? new AssetListAnalyzer() : null;
            JobScheduler.Initialize();
            if (args.devMode)
            {
                JobScheduler.DispatchMain(() => Ready(args));
                return;
            }
            Directory.CreateDirectory(args.localPathRoot);
            Task.Run(async () =>
            {
                try
                {
                    // The base manifest is the one that ships in the app.
                    var manifest = args.useBaseManifest ? Utils.Helpers.ReadSAManifestFile() ?? new BundleManifest() :
                        JsonSerializer.Deserialize<BundleManifest>(await Http.GetStringAsync(args.urls[0] + "manifest.json"), new JsonSerializerOptions { IncludeFields = true });
                    JobScheduler.DispatchMain(() =>
                    {
                        _manifest = manifest;
                        Ready(args);
                    });
                }
                catch (Exception e)
                {
                    JobScheduler.DispatchMain(() => Listener?.OnError("manifest: " + e.Message));
                }
            });
        }

        private static void Ready(ResourceManagerArgs args)
        {
            args.oninitialize?.Invoke();
            args.oncomplete?.Invoke();
        }

        public static IAssetsAnalyzer GetAnalyzer()
        {
            return _analyzer;
        }

        public static UAsset LoadAsset(string assetPath)
        {
            return LoadAsset(assetPath, null);
        }

        public static UAsset LoadAsset(string assetPath, Type type)
        {
            JobScheduler.Initialize();
            UAsset asset;
            lock (_assets)
            {
                if (_assets.TryGetValue(assetPath, out var alive) && alive.TryGetTarget(out asset) && asset.isAlive)
                {
                    return asset;
                }
                asset = new UAsset(assetPath, type);
                _assets[assetPath] = new WeakReference<UAsset>(asset);
            }
            _analyzer?.OnAssetOpen(assetPath);
            if (_args.devMode)
            {
                string file = Path.Combine(Application.projectRoot, assetPath);
                Task.Run(() => asset.Finish(File.Exists(file) ? File.ReadAllBytes(file) : null));
                return asset;
            }
            var bundle = FindBundle(assetPath);
            if (bundle == null)
            {
                asset.Finish(null);
                return asset;
            }
            Download(bundle, null).ContinueWith(t => asset.Finish(t.IsCompletedSuccessfully ? ReadFromBundle(bundle, assetPath) : null));
            return asset;
        }

        /// <summary>Downloads the bundles that are not local; onComplete runs on the main thread when all are.</summary>
        public static IList<DownloadWorker.JobInfo> EnsureBundles(IList<BundleInfo> bundles, Action onComplete)
        {
            var jobs = bundles.Where(b => !IsBundleAvailable(b.name)).Select(b => new DownloadWorker.JobInfo(b)).ToList();
            var tasks = jobs.Select(j => Download(j.bundle, j)).ToArray();
            Task.WhenAll(tasks).ContinueWith(t =>
            {
                if (t.IsCompletedSuccessfully)
                {
                    JobScheduler.DispatchMain(() => onComplete?.Invoke());
                }
            });
            return jobs;
        }

        public static IList<BundleInfo> GetTargetAssetsBundles(IList<string> assetPaths)
        {
            return assetPaths.Select(FindBundle).Where(b => b != null).Distinct().ToList();
        }

        public static IList<BundleInfo> GetInvalidatedBundles(BundleLoad load)
        {
            return Bundles().Where(b => (b.load & load) != 0 && !IsBundleAvailable(b.name)).ToList();
        }

        /// <summary>The asset paths listed by the manifest that ships in StreamingAssets.</summary>
        public static List<string> getStreamingFileList()
        {
            var manifest = Utils.Helpers.ReadSAManifestFile();
            return manifest == null ? new List<string>() : manifest.bundles.SelectMany(b => b.assets).ToList();
        }

        /// <summary>True when the bundle is in localPathRoot at its manifest size.</summary>
        public static bool IsBundleAvailable(string bundleName)
        {
            var bundle = Bundles().FirstOrDefault(b => b.name == bundleName);
            var file = new FileInfo(LocalPath(bundleName));
            return bundle != null && file.Exists && file.Length == bundle.size;
        }

        /// <summary>Adds the paths of the assets still held and the bundles still downloading.</summary>
        public static void Dump(List<string> assetPaths, List<string> bundleNames)
        {
            lock (_assets)
            {
                foreach (var weak in _assets.Values)
                {
                    if (weak.TryGetTarget(out var asset))
                    {
                        assetPaths.Add(asset.assetPath);
                    }
                }
            }
            lock (_downloads)
            {
                bundleNames.AddRange(_downloads.Where(d => !d.Value.IsCompleted).Select(d => d.Key));
            }
        }

        /// <summary>Forgets every asset and the manifest.</summary>
        internal static void Close()
        {
            lock (_assets)
            {
                _assets.Clear();
            }
            _manifest = null;
            _args = new ResourceManagerArgs { devMode = true };
        }

        private static IEnumerable<BundleInfo> Bundles()
        {
            return _manifest == null ? Enumerable.Empty<BundleInfo>() : _manifest.bundles;
        }

        private static string Key(string assetPath)
        {
            return (_args.assetPathTransformer ?? (p => p))(assetPath).ToLowerInvariant();
        }

        private static BundleInfo FindBundle(string assetPath)
        {
            string key = Key(assetPath);
            return Bundles().FirstOrDefault(b => b.assets.Any(a => Key(a) == key));
        }

        private static string LocalPath(string bundleName)
        {
            return Path.Combine(_args.localPathRoot ?? "", bundleName);
        }

        private static Task Download(BundleInfo bundle, DownloadWorker.JobInfo job)
        {
            lock (_downloads)
            {
                if (IsBundleAvailable(bundle.name))
                {
                    return Task.CompletedTask;
                }
                if (_downloads.TryGetValue(bundle.name, out var running) && !running.IsCompleted)
                {
                    return job == null ? running : running.ContinueWith(t => job.progress = 1);
                }
                var args = _args;
                var task = Task.Run(async () =>
                {
                    try
                    {
                        using (var response = await Http.GetAsync(args.urls[0] + bundle.name, HttpCompletionOption.ResponseHeadersRead))
                        {
                            response.EnsureSuccessStatusCode();
                            Directory.CreateDirectory(args.localPathRoot);
                            string part = LocalPath(bundle.name) + ".part";
                            using (var input = await response.Content.ReadAsStreamAsync())
                            using (var output = File.Create(part))
                            {
                                var buffer = new byte[Math.Max(args.bufferSize, 4096)];
                                int n;
                                long done = 0;
                                while ((n = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                                {
                                    output.Write(buffer, 0, n);
                                    done += n;
                                    if (job != null && bundle.size > 0)
                                    {
                                        job.progress = Math.Min(1f, (float)done / bundle.size);
                                    }
                                }
                            }
                            long got = new FileInfo(part).Length;
                            if (got != bundle.size)
                            {
                                File.Delete(part);
                                throw new IOException(got + " bytes, the manifest says " + bundle.size);
                            }
                            File.Move(part, LocalPath(bundle.name), true);
                            if (job != null)
                            {
                                job.progress = 1;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        JobScheduler.DispatchMain(() => Listener?.OnError("download " + bundle.name + ": " + e.Message));
                        throw;
                    }
                });
                _downloads[bundle.name] = task;
                return task;
            }
        }

        private static byte[] ReadFromBundle(BundleInfo bundle, string assetPath)
        {
            try
            {
                using (var zip = new ZipFile(LocalPath(bundle.name)))
                {
                    zip.Password = _args.password;
                    string key = Key(assetPath);
                    var entry = zip.Cast<ZipEntry>().FirstOrDefault(e => e.IsFile && Key(e.Name) == key);
                    if (entry == null)
                    {
                        return null;
                    }
                    using (var stream = zip.GetInputStream(entry))
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("read " + assetPath + " from " + bundle.name + ": " + e.Message);
                return null;
            }
        }
    }

    /// <summary>Told of the resource manager's failures.</summary>
    public interface IResourceManagerListener
    {
        void OnError(string message);
    }
}
