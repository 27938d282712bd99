/*
 * Runs the splash screen found on the "splashUI" object, plus a few related media helpers.
 * playLogoAni picks the logo animation by the "sdk" variable. For "3k" it hides the built-in logo
 * and loads a splash texture through the Init component, and the completion callback adds the
 * texture only if the splash still exists. hideLogoView destroys the splash object and clears the
 * cached reference. Path helpers build URLs to files inside the app package.
 */
using UnityEngine;
using FairyGUI;
using System;
using Model;

namespace MonoScript
{
	public class UILogoHelper
	{
        /// <summary>
        /// Set by playLogoAni and cleared by hideLogoView; onQUASALIASplashLoaded treats null as
        /// the splash being gone.
        /// </summary>
        private static GameObject _uiRoot;
		public UILogoHelper ()
		{
			
		}
		public static void hideLogoView()
		{
			_uiRoot = GameObject.Find ("splashUI");
			if (null != _uiRoot)
			{
				GameObject.Destroy (_uiRoot);
				_uiRoot = null;
			}
		}
        public static string getInPackagePath(string rpath)
        {
            if (UnityEngine.Application.isEditor)
            {
                return "file://" + UnityEngine.Application.dataPath + "/plugins/Android/" + rpath;
            }
            return "jar:file://" + UnityEngine.Application.dataPath + "!/" + rpath;
        }
        public static void loadInPackageTexture(string ipath, System.Action<UnityEngine.Texture, string> cb)
        {
            var logopath = getInPackagePath(ipath);
            // Requires a root object named "Init" carrying an Init component; cb later receives
            // either a texture or an error string.
            GameObject.Find("/Init").GetComponent<Init>().
                loadStandaloneTexture(logopath, cb, true);
        }
        /// <summary>
        /// Runs asynchronously; if the splash was hidden meanwhile _uiRoot is null and the texture
        /// is not shown. A non-null error means the load failed.
        /// </summary>
        private static void onQUASALIASplashLoaded(UnityEngine.Texture image, string error)
        {
            if (_uiRoot == null)
                return;
            if (error != null)
                return;

            var texture = new NTexture(image);
            texture.destroyMethod = DestroyMethod.Destroy;
            var gloader = new GLoader();
            gloader.fill = FillType.ScaleFree;
            gloader.texture = texture;
            var upan = _uiRoot.GetComponent<UIPanel>();
            upan.ui.AddChildAt(gloader, upan.ui.numChildren);
            var logo = upan.ui.GetChild("logo");
            // This is the opposite test to WaitDialog and fits the whole image inside the screen.
            // On 1920×1080 a 1000×1000 image passes (1.92 > 1.08) and becomes 1080×1080, leaving
            // side bars.
            if (GRoot.inst.width / image.width > GRoot.inst.height / image.height)
            {
                gloader.SetSize(image.width * GRoot.inst.height / image.height, GRoot.inst.height);
            }
            else
            {
                gloader.SetSize(GRoot.inst.width, image.height * GRoot.inst.width / image.width);
            }

            // Centres the image on the screen, then subtracts half the difference between the root
            // size and the panel size to turn that screen position into panel-local coordinates.
            gloader.x = GRoot.inst.width * 0.5f - gloader.width * 0.5f - (GRoot.inst.width - upan.ui.width) * 0.5f;
            gloader.y = GRoot.inst.height * 0.5f - gloader.height * 0.5f - (GRoot.inst.height - upan.ui.height) * 0.5f;
        }
        public static void playLogoAni()
		{
            // Cached so the async texture callback can later tell whether the splash still exists.
            _uiRoot = GameObject.Find ("splashUI");
			if (null != _uiRoot)
            {
                var upan = _uiRoot.GetComponent<UIPanel>();
				// Without a panel, its UI or a "logo" child, the animation is skipped entirely.
				if (null == upan || null == upan.ui || null == upan.ui.GetChild ("logo"))
					return;
                if (RensaVoSDK.getVar("sdk") == "3k")
                {
                    UnityEngine.Debug.LogFormat("KKKSDK hide original logo");
                    // Setting controller index 1 and hiding "logo" and "n3" clears the built-in
                    // splash before the replacement texture is added on top.
                    var ctrl0 = upan.ui.GetController("uiCtrl");
                    if (ctrl0 != null)
                        ctrl0.SetSelectedIndex(1);
                    if (upan.ui.GetChild("logo") != null)
                        upan.ui.GetChild("logo").visible = false;
                    if (upan.ui.GetChild("n3") != null)
                        upan.ui.GetChild("n3").visible = false;
                    loadInPackageTexture("assets/quasalia_res/quasalia_splash.png", onQUASALIASplashLoaded);
                }
                else
                {
                    GComponent logo = upan.ui.GetChild ("logo").asCom;
                    if(null != logo)
                    {
                        // "mf" uses controller "state" index 1 with transition "animoby_3"; every
                        // other value plays "animoby_2".
                        if (RensaVoSDK.getVar("sdk") == "mf")
                        {
                            var ctrl = logo.GetController("state");
                            if (ctrl != null)
                                ctrl.SetSelectedIndex(1);

                            var trans = logo.GetTransition("animoby_3");
                            if (trans != null)
                                trans.Play();
                        }
                        else
                        {
                            var trans = logo.GetTransition ("animoby_2");
                            if(null != trans)
                                trans.Play ();
                        }
                    }
				}
			}
		}
		public static float getLogoAniDuration()
		{
			float duration = 1f;
			// Returns 2 for "mf" and 1 for every other value, the same split playLogoAni uses to
			// choose animoby_3 over animoby_2.
			if (RensaVoSDK.getVar("sdk") == "mf")
			{
				duration = 2f;
			}

			return duration;
		}

        public static void playFullScreenMovie(string moviePath)
        {
            // Uses Unity's Handheld API with a black background and no playback controls, scaled
            // to fit with its aspect ratio kept.
            Handheld.PlayFullScreenMovie(
                moviePath,
                Color.black,
                FullScreenMovieControlMode.Hidden,
                FullScreenMovieScalingMode.AspectFit);
        }
    }
}
