/*
 * Loads one texture through UIAssetMgr and then continues the UILoader chain; it queues no
 * dependencies, so loading finishes right after the asset arrives.
 */
using System;
using MonoScript.Framework.UIPackage;
using MonoScript.Framework.Common;
using UnityEngine;

namespace MonoScript.Framework.Preload
{
    public class TextureLoader : FairyLoader
    {
        protected override void preLoadSelf(Action callback)
        {
            UIAsset asset = Singleton<UIAssetMgr>.Instance.loadUIAsset(url, packPath, type, typeName, pkgName, (loadedAsset) =>
            {
                base.preLoadSelf(callback);
            });

            if (asset != null)
            {
                _lstAssets.Add(asset);
            }
        }
    }
}
