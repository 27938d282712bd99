/*
 * Makes a FairyGUI GLoader fetch external textures through ResourceManager. Urls under "/static/"
 * keep the base loading path; any other url is loaded as a UAsset and handed to onTextureLoaded
 * when it completes.
 */
using System;
using FairyGUI;
using UnityEngine;
using UnityFS;
using MonoScript.sources.Framework.Helper;
using MonoScript.Framework.Helper;


namespace MonoScript {

    public class TextureLoaderEx : GLoader
    {
        private  UAsset _uAsset;

        public TextureLoaderEx() : base()
        { 
        }

        protected override void LoadExternal()
        {
            if (this.url.StartsWith("/static/"))
            { 
                // Cleared so that a completion from an earlier asynchronous load no longer matches
                // _uAsset and is dropped.
                _uAsset = null;
                base.LoadExternal();
                return;
            }
            _uAsset = ResourceManager.LoadAsset(this.url);
            _uAsset.completed += onTextureLoaded;
        }

        void onTextureLoaded(UAsset uAsset)
        {
            if (uAsset == null)
                return;
            // A loader disposed during loading, or whose url has changed since, ignores the result.
            if (isDisposed || uAsset != _uAsset)
                return;

            Texture texture = uAsset.GetObject() as Texture;
            if (uAsset.isValid)
            {
                this.onExternalLoadSuccess(new NTexture(texture));
            }
            else
            {
                onExternalLoadFailed();
            }
        }
    }
}
