/*
 * Keeps a registry of UILoader objects by package name, holding them only through weak references
 * so the registry never keeps a loader alive. addLoader files a loader under its pkgName,
 * getLoader hands it back while it is still reachable, releaseUILoader drops the entry when that
 * loader goes away, and removeAll clears everything and logs loaders still alive. Every access to
 * the dictionary is guarded by a lock on the singleton instance.
 */
using System.Collections.Generic;
using MonoScript.Framework.Common;
using UnityEngine;
using System;
using MonoScript.Framework.Helper;
using UnityEngine.SceneManagement;
using MonoScript.Framework.UIPackage;

namespace MonoScript.Framework.Preload
{
    public class UILoaderMgr : Singleton<UILoaderMgr>
    {
        // 使用弱引用
        Dictionary<string, WeakReference> _dicLoaders = new Dictionary<string, WeakReference>();
        
        public UILoader getLoader(string pkgName)
        {
            lock(this)
            {
                WeakReference weak;
                // A key whose loader has been collected still sits in the dictionary, and it
                // yields null here just like a missing key.
                if (_dicLoaders.TryGetValue(pkgName, out weak))
                {
                    if(null != weak && weak.IsAlive)
                    {
                        return weak.Target as UILoader;
                    }
                } 
            }
            return null;
        }

        public void addLoader(UILoader loader)
        {
            if (loader == null)
                return;
            lock (this)
            {
                // Indexer assignment replaces any earlier entry for the same pkgName, so the
                // newest loader wins.
                _dicLoaders[loader.pkgName] = new WeakReference(loader);
            }
        }

        // 释放所有的UILoader
        public void removeAll()
        {
            lock (this)
            {
                // UI清除
                Dictionary<string, WeakReference>.Enumerator e = _dicLoaders.GetEnumerator();
                int count = 0;
                while (e.MoveNext())
                {
                    // Only loaders still reachable are counted; entries whose targets were
                    // collected are cleared without a message.
                    if (e.Current.Value.IsAlive)
                    {
                        count++;
                        UILoader el = e.Current.Value.Target as UILoader;
                        if(el != null)
                            Model.Log.Info("未能成功释放UILoader:" + el.pkgName);
                    }
                }

                _dicLoaders.Clear();
                if(count > 0)
                    Model.Log.Warning("有未正常释放UI资源:UILoaderMgr:_dicLoaders:" + count);
            }
        }

        public void releaseUILoader(UILoader loader)
        {
            if (loader == null)
                return;

            lock (this)
            {
                // Removal is by pkgName; an entry that a newer live loader of the same name has
                // taken over stays.
                WeakReference weak;
                if (_dicLoaders.TryGetValue(loader.pkgName, out weak) && (weak.Target == null || weak.Target == loader))
                    _dicLoaders.Remove(loader.pkgName);
            }
        }

        public void printDebugInfo()
        {
        }
    }
}
