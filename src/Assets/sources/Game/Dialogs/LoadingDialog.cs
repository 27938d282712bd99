/*
 * Drives a FairyGUI loading screen attached to a Unity GameObject that carries a UIPanel. On Start
 * it reads whether simple loading is in effect, binds named children of the panel's root component
 * and resets the progress bar. It then either hides the decorative graphs or fills them with
 * instances of two prefabs, and shows or hides the logo based on an SDK variable. Callers then
 * push progress and text through setProgress, setDownloadInfo and setInitInfo, and call
 * initLanguage once localized text is available. hide ends the screen and, by default, destroys
 * the spawned prefab instances and the dialog itself.
 */
using FairyGUI;
using Assets.sources.Game.Loading;
using UnityEngine;

namespace Assets.sources.Game.Dialogs
{
    public class LoadingDialog : MonoBehaviour
    {
        private GComponent prog_load;
        private GComponent loadbkg;
        public GTextField lab_downinfo;
        public GTextField lab_initinfo;
        public GTextField lab_version;
        public GGraph gpUpper;
        public GGraph gpLower;
        private GLoader icon;
        public GameObject loading_cloud_pref;
        public GameObject loading_pref;
        /// <summary>
        /// Instances spawned from the prefabs in initSpineAni and destroyed by hide. They stay null
        /// when simple loading is on or a prefab is unset.
        /// </summary>
        private GameObject loading_obj;
        private GameObject loading_cloud_obj;

        /// <summary>
        /// Read once in Start. When true, initSpineAni hides the decorations instead of spawning
        /// prefabs.
        /// </summary>
        private bool simpleLoading;
        private GComponent _root;


        private void Start()
        {
            // Must be set before init runs, because initSpineAni branches on it.
            simpleLoading = GameLoading.isSimpleLoad();
            init();
        }

        public void hide(bool bDestroy = true)
        {
            // Deactivating alone, with bDestroy false, keeps everything so that show() can bring
            // the dialog back.
            this.gameObject.SetActive(false);
            if (bDestroy)
            {
                Destroy(loading_obj);
                Destroy(loading_cloud_obj);
                Destroy(this.gameObject);
            }
        }

        public GComponent getUIRoot()
        {
            return _root;
        }

        private void init()
        {
            UIPanel panel = this.GetComponent<UIPanel>();
            // Cached for getUIRoot and for the later lookup of child "n11".
            _root = panel.ui;
            prog_load = panel.ui.GetChild("prog_load") as GComponent;
            gpUpper = panel.ui.GetChild("gpUpper") as GGraph;
            gpLower = panel.ui.GetChild("gpLower") as GGraph;
            lab_version = panel.ui.GetChild("lab_version") as GTextField;
            prog_load = panel.ui.GetChild("prog_load") as GComponent;
            lab_downinfo = panel.ui.GetChild("lab_downinfo") as GTextField;
            lab_initinfo = panel.ui.GetChild("n7") as GTextField;
            loadbkg = panel.ui.GetChild("n6") as GComponent;
            icon = panel.ui.GetChild("icon") as GLoader;
            if (icon != null)
            {
                // Only when the application identifier matches this value does the icon switch to
                // logo_04; otherwise it keeps the package default.
                if (Application.identifier == "com.rensavo.wzzhs")
                {
                    icon.url = UIPackage.GetItemURL("loadingInnerUI", "logo_04");
                }
            }
            // Puts the bar at 0 before any caller reports progress.
            this.setProgress(0);
            this.initSpineAni();
            this.initLogo();
        }

        private void initSpineAni()
        {
            if (simpleLoading)
            {
                gpUpper.visible = false;
                gpLower.visible = false;
                // The background and the "n11" image are optional, so both are null-checked; the
                // two graphs are not.
                if (loadbkg != null) loadbkg.visible = false;
                GImage tiger = _root.GetChild("n11") as GImage;
                if (tiger != null)  tiger.visible = false;
                return;
            }
            if (null != loading_cloud_pref)
            {
                loading_cloud_obj = GameObject.Instantiate(loading_cloud_pref);
                if (null != loading_cloud_obj)
                {
                    // Each prefab instance is enlarged by 100 on each axis and wrapped in a
                    // GoWrapper so the graph can host the native object.
                    loading_cloud_obj.transform.localScale = new Vector3(100, 100, 100);
                    var wrapper = new GoWrapper(loading_cloud_obj);
                    gpUpper.asGraph.SetNativeObject(wrapper);
                }
            }

            if (null != loading_pref)
            {
                loading_obj = GameObject.Instantiate(loading_pref);
                if (null != loading_obj)
                {
                    loading_obj.transform.localScale = new Vector3(100, 100, 100);
                    var wrapper = new GoWrapper(loading_obj);
                    gpLower.asGraph.SetNativeObject(wrapper);
                }
            }

            // Scales from a 720-wide design width unless the screen is narrower than 3:4. For
            // example, 1080x1080 gives ratio 1 and keeps scale 1.5. 720x1280 gives ratio 0.5625,
            // so the scale becomes 1/0.75, about 1.333, regardless of width.
            float scale = GRoot.inst.width / 720.0f;
            float ratio = GRoot.inst.width / GRoot.inst.height;
            float standardRatio = 0.75f;
            if (ratio < standardRatio)
            {
                scale = 1 / standardRatio;
            }
            Vector2 resultScale = new Vector2(scale, scale);
            gpLower.scale = resultScale;
            gpUpper.scale = resultScale;
        }

        public void initLogo()
        {
            string sdk = RensaVoSDK.getVar("sdk");
            // Only the exact value "union" hides the logo; any other value, including null, shows
            // it.
            bool isShowIcon = sdk != "union";
            icon.visible = isShowIcon;

        }

        public void initLanguage()
        {
            // Text ids 0 and 1 fill the init and download labels.
            this.setInitInfo(Language.getText(0));
            this.setDownloadInfo(Language.getText(1));
            // For English, this overrides whichever logo init chose.
            if (EvvorioSDKConfig.lang == "en")
            {
                icon.url = UIPackage.GetItemURL("loadingInnerUI", "logo_05");
            }
        }
        public void show()
        {
            this.gameObject.SetActive(true);
        }

        public void setProgress(float progress)
        {
            if (prog_load != null)
            {
                // Takes a fraction and multiplies it by 100, so 0.42 becomes 42.
                prog_load.asProgress.value = progress * 100.0f;
            }
        }

        /// <summary>
        /// Missing labels are logged rather than thrown on, which lets loading continue without
        /// them.
        /// </summary>
        public void setDownloadInfoVisible(bool bVisible)
        {
            if (lab_downinfo != null)
            {
                this.lab_downinfo.visible = bVisible;
            }
            else
            {
                Debug.Log("loadingPanel _root.lab_downinfo is Null");
            }
        }

        public void setDownloadInfo(string downloadText)
        {
            if (lab_downinfo != null)
            {
                this.lab_downinfo.text = downloadText;
            }
            else
            {
                Debug.Log("loadingPanel _root.lab_downinfo is Null");
            }
        }

        public void setInitInfo(string initText)
        {
            if (lab_initinfo != null)
            {
                this.lab_initinfo.text = initText;
            }
            else
            {
                Debug.Log("loadingPanel _root.lab_downinfo is Null");
            }
        }

    }
}
