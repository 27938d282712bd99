/*
 * Loaders for UI packages and their textures, built on UILoader's dependency chain. FairyLoader
 * adds the source path, asset url and asset type. PackageLoader loads its package asset through
 * UIAssetMgr. When the asset arrives, it reads the package's dependency list, then reuses or
 * creates and registers a loader for each dependent package (type 1) or texture (type 2) and
 * queues them as dependencies. It then returns control to UILoader, which loads those dependencies
 * before finishedPreLoad registers the package as a FairyGUI package. Loaders are looked up by
 * file name in UILoaderMgr, so a package that several others need gets one shared loader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MonoScript.Framework.UIPackage;
using MonoScript.Framework.Common;
using UnityEngine;

namespace MonoScript.Framework.Preload
{
    public class FairyLoader : UILoader
    {
        public string url;
        public string packPath;
        public Type type = null;
        public string typeName;
    }

    public class PackageLoader : FairyLoader
    {
        public bool onlyLoadTexture = false;

        protected void parseDependences()
        {
            // Only loaders of type "pkg" with a path list dependencies.
            if (!String.IsNullOrEmpty(packPath) && typeName == "pkg")
            {
                ArrayList lstPack = Model.ActionHelper.addPackageEx(packPath);
                if (lstPack != null)
                {
                    for (int i = 0; i < lstPack.Count; i++)
                    {
                        Model.UIPackItemInfo item = lstPack[i] as Model.UIPackItemInfo;
                        if (item != null)
                        {
                            FairyLoader addLoader = null;
                            if (item.nType == 1)
                            {
                                // Package dependencies are skipped when only textures are wanted;
                                // texture dependencies are still queued.
                                if (!onlyLoadTexture)
                                {
                                    UILoader loader = Singleton<UILoaderMgr>.Instance.getLoader(item.fileName);
                                    if (loader == null)
                                    {
                                        addLoader = new PackageLoader();
                                        // Path convention: fileName "Common" gives packPath
                                        // "Assets/data/ui/Common" and url
                                        // "Assets/data/ui/Common_fui.bytes".
                                        addLoader.packPath = "Assets/data/ui/" + item.fileName;
                                        addLoader.url = "Assets/data/ui/" + item.fileName + "_fui.bytes";
                                        addLoader.typeName = "pkg";
                                        addLoader.type = typeof(TextAsset);
                                        addLoader.pkgName = item.fileName;
                                        Singleton<UILoaderMgr>.Instance.addLoader(addLoader);
                                        Debug.LogWarningFormat("{0} UI包依赖于 {1}包", _pkgName, addLoader.url);
                                    }
                                    else
                                    {
                                        // A registered loader that is not a FairyLoader gives null
                                        // here and is not queued.
                                        addLoader = loader as FairyLoader;
                                    }
                                }
                            }
                            else if (item.nType == 2)
                            {
                                UILoader loader = Singleton<UILoaderMgr>.Instance.getLoader(item.fileName);
                                if (loader == null)
                                {
                                    addLoader = new TextureLoader();
                                    addLoader.url = item.fileName;
                                    addLoader.packPath = item.fileName;
                                    addLoader.typeName = "img";
                                    addLoader.type = typeof(Texture2D);
                                    addLoader.pkgName = item.fileName;
                                    Singleton<UILoaderMgr>.Instance.addLoader(addLoader);
                                }
                                else
                                {
                                    addLoader = loader as FairyLoader;
                                }
                            }

                            if (addLoader != null)
                            {
                                this.addLoader(addLoader);
                            }
                        }
                    }
                }
            }
        }

        protected override void preLoadSelf(Action callback)
        {
            Model.Log.Info("加载UIPackage:" + url);
            UIAsset asset = Singleton<UIAssetMgr>.Instance.loadUIAsset(url, packPath, type, typeName, pkgName, (loadedAsset) =>
            {
                Model.Log.Info("加载完成UIPackage:" + url);
                // Dependencies are queued before base.preLoadSelf calls back into loadFileImpl, so
                // the queue is filled by the time it is read.
                parseDependences();
                base.preLoadSelf(callback);
            });

            if (asset != null)
            {
                _lstAssets.Add(asset);
            }
        }

        protected override void finishedPreLoad(Action callback)
        {
            if (!String.IsNullOrEmpty(packPath))
            {
                // Runs after all dependencies have loaded, so the package is registered after the
                // packages it needs.
                Model.ActionHelper.addFairyUIPackage(packPath);
            }

            base.finishedPreLoad(callback);
        }

        /// <summary>
        /// 找出死循环加载
        /// </summary>
        public override bool checkCircularError(List<UILoader> loaders, ref string debugInfo)
        {
            // Returns true only when this loader is already in the list; it does not visit its
            // dependencies and leaves debugInfo unchanged.
            if (loaders.Contains(this))
            {
                return true;
            }
            loaders.Add(this);

            return false;
        }
    }
}
