/*
 * Holds one loaded UI asset: its UAsset handle, path, package name and type, plus a one-shot load
 * callback. dispose and the finalizer share the _dispose flag, so the package removal runs at most
 * once. The finalizer also unregisters the asset from UIAssetMgr and defers the removal to the
 * main thread.
 */
using System;
using UnityFS;
using MonoScript.Framework.Common;
using MonoScript.Framework.Preload;
using MonoScript.Framework.Helper;

namespace MonoScript.Framework.UIPackage
{
    public class UIAsset 
    {
        // 加载完成回调
        public Action<UIAsset> loadFinished;

        private UAsset _uasset;
        private string _typeName;

        public string packname = string.Empty;
        // 资源路径
        public string assetPath;
        private bool _dispose = false;

        public UAsset assetRef{
            get { return _uasset; }
            set{ _uasset = value; }
        }
        
        public string typeName{
            get { return _typeName; }
            set{ _typeName = value; }
        }

        // 包路径 非自定义依赖关系时候的根目录路径 例如 : ui/auction
        public string packPath;

        public UIAsset()
        {
        }

        ~UIAsset()
        {
            UIAssetMgr.Instance.removeUIAsset(this);
            if (_dispose)
                return;
            
            _dispose = true;

            // The finalizer runs on the finalizer thread, so the FairyGUI call is queued onto the
            // main thread instead.
            JobScheduler.DispatchMain(() =>
            {
                innerDispose();
            });
        }


        public void dispose()
        {
            if (_dispose)
                return;

            _dispose = true;

            innerDispose();
        }

        [IFix.Patch]
        private void innerDispose()
        {
            // A package is removed only for "pkg" assets with a non-empty packPath, and only while
            // FairyGUI still has that package registered.
            if (typeName == "pkg" && !string.IsNullOrEmpty(this.packPath) && FairyGUI.UIPackage.GetByName(packname) != null)
            {
                FairyGUI.UIPackage.RemovePackage(packname);
            }
        }

        public void notifyLoadFinished()
        {
            if (loadFinished == null)
                return;
            loadFinished(this);

            // Cleared after firing so each registered callback runs at most once per load.
            loadFinished = null;
        }
    }
}
