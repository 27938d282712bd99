/*
 * Drives the UI loading layer against files written into a test project. It covers packages with
 * their dependency and atlas files through PackageLoader and UIAssetMgr, bundle discovery through
 * UIPackageAnalyse over a local file server, patch progress in BundlePatchInfo, asynchronous
 * textures in TextureLoaderEx, and the GameObject and Transform extension helpers over a text
 * prefab format. Every test starts with no FairyGUI packages registered and with ActionHelper's
 * resolver reading from UIAssetMgr's cache. Loading completes on later frames, so most checks wait
 * with Until or pump frames with EngineLoop, and Opened shows which files were actually read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Assets.sources.Game.Loading;
using FairyGUI;
using ICSharpCode.SharpZipLib.Zip;
using Model;
using MonoScript;
using MonoScript.Framework.Preload;
using MonoScript.Framework.UIPackage;
using Sylania;
using UnityEngine;
using UnityFS;
using UnityFS.Analyzer;
using UnityFS.Manifest;
using Xunit;

namespace Tests
{
    public class ResourcesUiTests : ResourceTest
    {
        /// <summary>
        /// Minimal ITask whose size and progress are set by hand, so BundlePatchInfo's sums can be
        /// checked against known numbers.
        /// </summary>
        private class Task : ITask
        {
            public string name { get; set; }
            public int size { get; set; }
            public float progress { get; set; }
        }

        /// <summary>
        /// Builds a package descriptor text: the body (dependency and atlas tags) goes first,
        /// followed by a constant main component holding a title text. The name is inserted
        /// unescaped, so it must not contain quotes.
        /// </summary>
        private static string Package(string name, string body)
        {
            return $"<package name=\"{name}\">{body}<component name=\"main\"><text name=\"title\"/></component></package>";
        }

        /// <summary>
        /// Returns the paths read so far. The cast throws InvalidCastException if ResourceManager
        /// was set up with another analyzer type.
        /// </summary>
        private List<string> Opened()
        {
            return ((AssetListAnalyzer)ResourceManager.GetAnalyzer()).openedAssets;
        }

        /// <summary>
        /// xUnit builds a new instance per test, so this runs before each test. It drops packages
        /// left registered by earlier tests and points ActionHelper's resolver at UIAssetMgr. The
        /// resolver returns null when name+ext is not cached or has no asset reference yet.
        /// </summary>
        public ResourcesUiTests()
        {
            UIPackage.RemoveAllPackages();
            ActionHelper.s_cb = (name, ext, type) => UIAssetMgr.Instance.getUIAsset(name + ext, false)?.assetRef?.GetObject();
        }

        /// <summary>
        /// Registers a loader for a package whose descriptor is at
        /// Assets/data/ui/&lt;name&gt;_fui.bytes, keyed by the package name, so
        /// UILoaderMgr.getLoader(name) returns this same object.
        /// </summary>
        private static PackageLoader Loader(string name)
        {
            var loader = new PackageLoader { packPath = "Assets/data/ui/" + name, url = "Assets/data/ui/" + name + "_fui.bytes", typeName = "pkg", type = typeof(TextAsset), pkgName = name };
            UILoaderMgr.Instance.addLoader(loader);
            return loader;
        }

        /// <summary>
        /// hall depends on base and shared, and base depends on shared again, so shared is reached
        /// twice; the Opened check below requires each of the four files to be read exactly once.
        /// Both callbacks must see all three packages registered, and the second caller, added from
        /// inside the load of hall's own file, finishes before the first.
        /// </summary>
        [Fact]
        public void PreloadLoadsAPackageWithItsDependenciesAndAtlasOnce()
        {
            Write("Assets/data/ui/hall_fui.bytes", Package("hall", "<dependency id=\"b\" name=\"base\"/><dependency id=\"c\" name=\"shared\"/><atlas file=\"Assets/data/ui/hall_atlas0.png\"/>"));
            Write("Assets/data/ui/base_fui.bytes", Package("base", "<dependency id=\"c\" name=\"shared\"/>"));
            Write("Assets/data/ui/shared_fui.bytes", Package("shared", ""));
            Write("Assets/data/ui/hall_atlas0.png", Png(64, 32));
            var loader = Loader("hall");
            var done = new List<string>();
            // Lists, in a constant order, which of the three packages FairyGUI has registered at
            // the moment it is called, so each callback records what was ready when it ran.
            string Registered() => string.Join(",", new[] { "hall", "base", "shared" }.Where(p => UIPackage.GetByName(p) != null));
            loader.preLoadFile(() => done.Add("first " + Registered()));
            // A caller that comes once the package's own file is in, while its dependencies load, waits for them too.
            UIAssetMgr.Instance.loadUIAsset("Assets/data/ui/hall_fui.bytes", "Assets/data/ui/hall", typeof(TextAsset), "pkg", "hall", a => loader.preLoadFile(() => done.Add("second " + Registered())));
            Assert.True(Until(() => done.Count == 2));
            Assert.Equal(new[] { "second hall,base,shared", "first hall,base,shared" }, done);
            Assert.True(loader.isLoaded());
            // Sorted so only the set of reads is compared. Four entries for four distinct files
            // show that shared was read once despite its two dependents.
            Assert.Equal(new[] { "Assets/data/ui/base_fui.bytes", "Assets/data/ui/hall_atlas0.png", "Assets/data/ui/hall_fui.bytes", "Assets/data/ui/shared_fui.bytes" }, Opened().OrderBy(p => p));
            // The atlas is cached in UIAssetMgr under its own path as a texture; width 64 matches
            // the Png(64, 32) written above.
            Assert.Equal(64, ((Texture)UIAssetMgr.Instance.getUIAsset("Assets/data/ui/hall_atlas0.png", false).assetRef.GetObject()).width);
            // Once the package is loaded, preLoadFile calls back at once: done[2] is read with no
            // frame pumped in between.
            loader.preLoadFile(() => done.Add("after"));
            Assert.Equal("after", done[2]);
        }

        /// <summary>
        /// Covers sharing of one live UIAsset per path, immediate callbacks once loaded, removal of
        /// packages and assets, and UILoaderMgr's add, release and removeAll.
        /// </summary>
        [Fact]
        public void AssetManagerSharesLiveAssetsAndRemovesThemAll()
        {
            Write("Assets/data/ui/shop_fui.bytes", Package("shop", ""));
            int calls = 0;
            // Both requests for the same path return the same UIAsset while it is still loading,
            // and both callbacks fire once the file is in.
            var first = UIAssetMgr.Instance.loadUIAsset("Assets/data/ui/shop_fui.bytes", "Assets/data/ui/shop", typeof(TextAsset), "pkg", "shop", a => calls++);
            var second = UIAssetMgr.Instance.loadUIAsset("Assets/data/ui/shop_fui.bytes", "Assets/data/ui/shop", typeof(TextAsset), "pkg", "shop", a => calls++);
            Assert.Same(first, second);
            Assert.True(Until(() => calls == 2));
            // The asset is loaded by now, so this callback runs synchronously: calls is 3 with no
            // frame pumped, and 5 more frames add no repeat.
            UIAssetMgr.Instance.loadUIAsset("Assets/data/ui/shop_fui.bytes", "Assets/data/ui/shop", typeof(TextAsset), "pkg", "shop", a => calls++);
            Assert.Equal(3, calls);
            EngineLoop.Run(5);
            Assert.Equal(3, calls);
            // Three requests read the file only once.
            Assert.Single(Opened());
            // Registers the FairyGUI package from the cached asset, addressed by the package path
            // without the _fui.bytes suffix.
            ActionHelper.addFairyUIPackage("Assets/data/ui/shop");
            Assert.NotNull(UIPackage.GetByName("shop"));
            // An asset gone from the same path, as its finalizer does, leaves the live entry in place.
            UIAssetMgr.Instance.removeUIAsset(new UIAsset { assetPath = "Assets/data/ui/shop_fui.bytes" });
            Assert.Same(first, UIAssetMgr.Instance.getUIAsset("Assets/data/ui/shop_fui.bytes", false));

            // removeAll clears both the FairyGUI package registry and UIAssetMgr's cache.
            UIAssetMgr.Instance.removeAll();
            Assert.Null(UIPackage.GetByName("shop"));
            Assert.Null(UIAssetMgr.Instance.getUIAsset("Assets/data/ui/shop_fui.bytes", false));
            // Keeps first reachable until here, so the live entry's own finalizer cannot run
            // during the checks above and remove it on its own.
            GC.KeepAlive(first);

            var loader = Loader("shop");
            Assert.Same(loader, UILoaderMgr.Instance.getLoader("shop"));
            // releaseUILoader unregisters the loader and removeAll below clears every loader, so
            // lookups by name then return null.
            UILoaderMgr.Instance.releaseUILoader(loader);
            Assert.Null(UILoaderMgr.Instance.getLoader("shop"));
            UILoaderMgr.Instance.addLoader(loader);
            UILoaderMgr.Instance.removeAll();
            Assert.Null(UILoaderMgr.Instance.getLoader("shop"));
        }

        /// <summary>
        /// Five bundles are served over a local file server and listed in its manifest, and
        /// ui_shipped is also named in the StreamingAssets manifest. Analysing the streaming file
        /// list is expected to report ui_atlas, ui_base and ui_shipped, but neither ui_common nor
        /// the bundle holding the non-UI file.
        /// </summary>
        [Fact]
        public void AnalyseFindsTheBundlesHoldingTheUiFiles()
        {
            string served = Path.Combine(project, "server");
            Directory.CreateDirectory(served);
            var files = new Dictionary<string, string>
            {
                { "Assets/data/ui/common_fui.bytes", Package("common", "<dependency id=\"b\" name=\"base\"/><atlas file=\"Assets/data/ui/common_atlas0.png\"/>") },
                { "Assets/data/ui/base_fui.bytes", Package("base", "") },
                { "Assets/data/ui/common_atlas0.png", "png" },
                { "Assets/data/ui/shipped.png", "png" },
                { "Assets/data/other.bytes", "x" },
            };
            // Each tuple names a bundle and the positions in files of the entries it holds; there
            // is one file per bundle here.
            var bundles = new[] { ("ui_common", new[] { 0 }), ("ui_base", new[] { 1 }), ("ui_atlas", new[] { 2 }), ("ui_shipped", new[] { 3 }), ("other", new[] { 4 }) };
            var manifest = new BundleManifest { tag = "t1" };
            foreach (var (name, entries) in bundles)
            {
                var zip = new MemoryStream();
                // Every bundle is a zip protected by the same password that ResourceManager is
                // given below. Entry names are lower-cased to match the lower-casing
                // assetPathTransformer.
                using (var zos = new ZipOutputStream(zip) { Password = "secret" })
                {
                    foreach (int i in entries)
                    {
                        var kv = files.ElementAt(i);
                        zos.PutNextEntry(new ZipEntry(kv.Key.ToLowerInvariant()));
                        zos.Write(Encoding.UTF8.GetBytes(kv.Value));
                    }
                }
                File.WriteAllBytes(Path.Combine(served, name), zip.ToArray());
                // The manifest lists assets in their original casing and records the zip's byte
                // length as the bundle size.
                manifest.bundles.Add(new BundleInfo { name = name, size = zip.ToArray().Length, assets = entries.Select(i => files.ElementAt(i).Key).ToList() });
            }
            // IncludeFields makes System.Text.Json write public fields, which it skips by default.
            var options = new JsonSerializerOptions { IncludeFields = true };
            File.WriteAllText(Path.Combine(served, "manifest.json"), JsonSerializer.Serialize(manifest, options));
            var shipped = new BundleManifest { bundles = { new BundleInfo { name = "ui_shipped", assets = { "Assets/data/ui/shipped.png" } } } };
            Write("Assets/StreamingAssets/manifest.json", JsonSerializer.Serialize(shipped, options));

            using (var server = new FileServer(served))
            {
                bool ready = false;
                // The tag t1 checked after the wait can only come from the served manifest,
                // because the shipped one sets no tag.
                ResourceManager.Initialize(new ResourceManagerArgs
                {
                    urls = UnityFS.Utils.Helpers.URLs(new[] { server.url }),
                    localPathRoot = Path.Combine(project, "bundles"),
                    password = "secret",
                    assetPathTransformer = p => p.ToLower(),
                    oncomplete = () => ready = true,
                });
                Assert.True(Until(() => ready));
                Assert.Equal("t1", ResourceManager.tag);

                var analyse = new UIPackageAnalyse();
                analyse.init();
                // Feeds every file the streaming list returns into the analysis before starting
                // it. startAnalyse reports through its callback, so the test waits for that.
                foreach (var file in ResourceManager.getStreamingFileList())
                {
                    analyse.addLoadUrl(file);
                }
                IList<BundleInfo> found = null;
                analyse.startAnalyse(list => found = list);
                Assert.True(Until(() => found != null));
                Assert.Equal(new[] { "ui_atlas", "ui_base", "ui_shipped" }, found.Select(b => b.name).OrderBy(n => n));
                // ui_common is absent from the result, yet ResourceManager reports it available.
                Assert.True(ResourceManager.IsBundleAvailable("ui_common"));
            }
        }

        /// <summary>
        /// With initPersent(2) and two tasks, the downloaded size is 1000*0.5 + 3000*0.1 = 800 of a
        /// 4000 total. Progress, however, is (0.5 + 0.1) / 2 = 0.3, the plain mean per task, not
        /// 800 / 4000 = 0.2. Before any tasks are set progress is 0, and an empty task list counts
        /// as complete, 1.
        /// </summary>
        [Fact]
        public void BundlePatchInfoAddsUpTheTasks()
        {
            var info = new BundlePatchInfo();
            Assert.Equal(0, info.getProgress());
            Assert.Equal(0.9f, info.getTotalPercent());
            info.setTasks(new List<ITask>());
            Assert.Equal(1, info.getProgress());
            info.initPersent(2);
            info.setTasks(new List<ITask> { new Task { size = 1000, progress = 0.5f }, new Task { size = 3000, progress = 0.1f } });
            Assert.Equal(0.3f, info.getProgress(), 5);
            Assert.Equal(800, info.calcDownloadSize());
            Assert.Equal(4000, info.calcTotalDownSize());
            Assert.Equal(1, info.getTotalPercent());
        }

        /// <summary>
        /// Setting url starts an asynchronous load, so texture is still null right after. A missing
        /// file leaves it null, and so does disposing the loader before its load completes.
        /// </summary>
        [Fact]
        public void TextureLoaderExLoadsTheNamedTexture()
        {
            Write("Assets/data/pic.png", Png(20, 10));
            var ok = new TextureLoaderEx();
            ok.url = "Assets/data/pic.png";
            var missing = new TextureLoaderEx();
            missing.url = "Assets/data/none.png";
            var disposed = new TextureLoaderEx();
            disposed.url = "Assets/data/pic.png";
            disposed.Dispose();
            Assert.Null(ok.texture);
            Until(() => ok.texture != null);
            Assert.Equal(20, ok.texture.nativeTexture.width);
            Assert.Equal(10, ok.texture.nativeTexture.height);
            Assert.Null(missing.texture);
            Assert.Null(disposed.texture);

            // A url changed while the old texture loads keeps the new one.
            Write("Assets/data/big.png", Png(30, 30));
            var changed = new TextureLoaderEx();
            changed.url = "Assets/data/big.png";
            changed.url = "Assets/data/pic.png";
            // Waits until the first url's load has finished, so a late arrival of it had its
            // chance to overwrite. Width 20 shows the texture of the last url set was kept.
            Assert.True(Until(() => ResourceManager.LoadAsset("Assets/data/big.png").isLoaded));
            Assert.Equal(20, changed.texture.nativeTexture.width);
        }

        /// <summary>
        /// Records the tag field set from the prefab text and counts Awake calls, so the test can
        /// see that fields are set and Awake runs once per instance.
        /// </summary>
        private class Marker : MonoBehaviour
        {
            public string tag;
            public int awoken;

            private void Awake()
            {
                awoken++;
            }
        }

        /// <summary>
        /// In the prefab text each line nests under the line two spaces less indented. Lines
        /// starting with + add the named component type, and key=value pairs set values such as
        /// layer, position and tag, as the assertions below rely on.
        /// </summary>
        [Fact]
        public void TransformExtensionsBuildFindAndToggleTrees()
        {
            Write("Assets/data/fx.prefab", string.Join("\n",
                "fx layer=2",
                "  +Tests.ResourcesUiTests+Marker tag=root",
                "  arm position=1,2,3",
                "    hand",
                "      +UnityEngine.ParticleSystem",
                "  leg",
                "    hand",
                "      +UnityEngine.ParticleSystem"));
            var parent = new GameObject("parent");
            GameObject loaded = null;
            // The holder is created and parented synchronously; the prefab instance is placed
            // under it later, and the callback fires then.
            var holder = parent.CreateChildFromAsset("holder", "Assets/data/fx.prefab", go => loaded = go);
            Assert.Same(parent.transform, holder.transform.parent);
            Assert.True(Until(() => loaded != null));
            var fx = holder.FindTransform("fx");
            Assert.Equal("root", fx.GetComponent<Marker>().tag);
            Assert.Equal(1, fx.GetComponent<Marker>().awoken);
            Assert.Equal(2, fx.gameObject.layer);
            // Two hand nodes exist; the one under arm comes first in child order, so it is the one
            // found.
            Assert.Equal("arm", fx.FindTransform("hand").parent.name);
            Assert.Equal(new Vector3(1, 2, 3), fx.FindTransform("hand").position);
            // FindAny tries the comma-separated names in list order, not tree order. foot is
            // absent, so leg wins over arm even though arm comes first in the tree. FindAny
            // returns null when no name matches, and it also checks the start node itself.
            Assert.Equal("leg", fx.FindAny("foot,leg,arm").name);
            Assert.Null(fx.FindAny("foot,toe"));
            Assert.Same(fx, fx.FindAny("fx"));
            // A component's name is its object's, so a renamed object is found by its new name.
            fx.FindTransform("leg").gameObject.name = "foot";
            Assert.Equal("foot", fx.FindAny("foot,arm").name);

            var arm = fx.FindTransform("arm");
            arm.localScale = new Vector3(2, 2, 2);
            // AttachTo reparents and resets the local position to zero and the local scale to one,
            // undoing the scale of 2 set just before.
            arm.AttachTo(parent);
            Assert.Same(parent.transform, arm.parent);
            Assert.Equal((Vector3.zero, Vector3.one), (arm.localPosition, arm.localScale));

            // SetLayer walks down parent's whole tree. Since arm has moved out of fx, the hand
            // found under fx is now the one below the renamed leg.
            parent.SetLayer(7);
            Assert.Equal(7, fx.FindTransform("hand").gameObject.layer);
            var fxGo = fx.gameObject;
            // SetActiveEx returns the new active state. With true as the second argument,
            // activating plays the particle systems below, which is checked on that hand. A null
            // GameObject returns false without throwing.
            Assert.True(fxGo.SetActiveEx(true, true));
            Assert.True(fx.FindTransform("hand").GetComponent<ParticleSystem>().isPlaying);
            Assert.False(fxGo.SetActiveEx(false, true));
            Assert.False(fxGo.activeSelf);
            Assert.False(((GameObject)null).SetActiveEx(true, true));

            // CreateRectChild gives the new child a RectTransform and parents it under the given
            // transform.
            var panel = parent.transform.CreateRectChild("panel");
            Assert.IsType<RectTransform>(panel);
            Assert.Same(parent.transform, panel.parent);
        }

        /// <summary>
        /// The second request finds the prefab already loaded, yet still gets its own copy and its
        /// callback. An exception thrown by that callback is logged without undoing the copy. The
        /// callbacks receive the holders themselves, as the comparison with first and second shows.
        /// </summary>
        [Fact]
        public void ChildrenOfAPrefabAlreadyLoadedGetTheirCopyAndCallback()
        {
            Write("Assets/data/box.prefab", "box");
            using var log = new LoggedLines();
            var parent = new GameObject("parent");
            var loaded = new List<GameObject>();
            var first = parent.CreateChildFromAsset("first", "Assets/data/box.prefab", loaded.Add);
            Assert.True(Until(() => loaded.Count == 1));
            var second = parent.CreateChildFromAsset("second", "Assets/data/box.prefab", go => { loaded.Add(go); throw new InvalidOperationException("callback"); });
            Assert.True(Until(() => loaded.Count == 2));
            Assert.Equal(new[] { first, second }, loaded);
            Assert.True(log.Has("callback"));
            Assert.NotNull(first.FindTransform("box"));
            Assert.NotNull(second.FindTransform("box"));
        }
    }
}
