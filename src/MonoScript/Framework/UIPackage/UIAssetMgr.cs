/*
 * Caches UIAsset objects by asset path under weak references, so an asset lives only as long as
 * callers hold it. loadUIAsset is the entry point. It fetches or creates the cached UIAsset and
 * starts a ResourceManager load when the asset has no live UAsset. It then sends the caller's
 * callback either to the completion event or straight back when the object is already loaded. The
 * UIAsset finalizer calls removeUIAsset, and removeAll disposes whatever is still reachable.
 */
using System.Collections.Generic;
using MonoScript.Framework.Common;
using System;
using UnityEngine;
using UnityFS;
using MonoScript.Framework.Preload;
using MonoScript.Framework.Helper;

namespace MonoScript.Framework.UIPackage
{
    
    public class UIAssetMgr : Singleton<UIAssetMgr>
    {
        // 存储加载过的所有UIAsset 
        // 注: 使用弱引用
        protected Dictionary<string, WeakReference> _dicAssets = new Dictionary<string, WeakReference>();

        /// <summary>
        /// With autoCreate false, a missing or collected entry gives null. With it true, such an
        /// entry is replaced by a fresh, empty UIAsset that loadUIAsset then fills in.
        /// </summary>
        public UIAsset getUIAsset(string file, bool autoCreate = true)
        {
            UIAsset res = null;
            lock(this)
            {
                WeakReference weak = null;
                if (_dicAssets.TryGetValue(file, out weak) && weak.IsAlive)
                {
                    res = weak.Target as UIAsset;
                    if (res != null)
                    {
                        return res;
                    }
                    // Reached when the target was collected after the IsAlive check, or is not a
                    // UIAsset.
                    if (autoCreate)
                    {
                        res = new UIAsset();
                        _dicAssets[file] = new WeakReference(res);
                    }
                }
                else if (autoCreate)
                {
                    res = new UIAsset();

                    _dicAssets[file] = new WeakReference(res);
                }
            }
           
            return res;
        }

        // 移除所有Asset
        public void removeAll()
        {
            lock(this)
            {
                Dictionary<string, WeakReference>.Enumerator e = _dicAssets.GetEnumerator();
                int count = 0;
                while (e.MoveNext())
                {
                    if (e.Current.Value.IsAlive)
                    {
                        count++;
                        UIAsset el = e.Current.Value.Target as UIAsset;
                        if (el != null)
                        {
                            Model.Log.Warning("未能成功释放UIAsset:" + el.assetPath);
                            // dispose removes the FairyGUI package now rather than waiting for the
                            // finalizer.
                            el.dispose();
                        }

                    }
                }
                if (count > 0)
                    Model.Log.Warning("有未正常释放UI资源:UIAssetMgr._dicAssets:" + count);

                _dicAssets.Clear();
            }
        }

        public void removeUIAsset(UIAsset asset)
        {
            if (asset == null)
                return;

            lock(this)
            {
                // The key is assetPath, which loadUIAsset sets to the same string it uses to look
                // the asset up. An entry that a newer live asset has taken over stays.
                WeakReference weak;
                if (_dicAssets.TryGetValue(asset.assetPath, out weak) && (weak.Target == null || weak.Target == asset))
                    _dicAssets.Remove(asset.assetPath);
            }
        }

        public UIAsset loadUIAsset(string assetPath, string packPath, Type type, string typeName, string pkgName, Action<UIAsset> cb = null)
        {
            UIAsset t_uiAsset = UIAssetMgr.Instance.getUIAsset(assetPath);
            if(t_uiAsset != null)
            {
                // A load starts when there is no handle yet or the old handle is no longer alive;
                // otherwise the existing handle is reused and no new load starts.
                if(t_uiAsset.assetRef == null || (t_uiAsset.assetRef != null && !t_uiAsset.assetRef.isAlive))
                {
                    UAsset t_uasset = ResourceManager.LoadAsset(assetPath, type);
                    t_uiAsset.assetRef = t_uasset;
                    t_uiAsset.typeName = typeName;
                    t_uiAsset.packname = pkgName;
                    t_uiAsset.assetPath = assetPath;
                    t_uiAsset.packPath = packPath;
                    t_uiAsset.loadFinished += cb;
                    // Completion fires notifyLoadFinished, which runs every callback added so far,
                    // including those added by later calls while the load was still running.
                    t_uasset.completed += (UAsset self) => {
                        t_uiAsset.notifyLoadFinished();
                    };
                }
                else
                {
                    // A live handle with no object yet means loading is still under way, so the
                    // callback waits on loadFinished; an already loaded object gets the callback
                    // at once. A null cb is harmless in either branch.
                    if (null == t_uiAsset.assetRef.GetObject())
                    {
                        t_uiAsset.loadFinished += cb;
                    }
                    else if(cb != null)
                    {
                        cb(t_uiAsset);
                    }
                }
            }
            return t_uiAsset;
        }
    }
}
