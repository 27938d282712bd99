/*
 * Shows a single full-screen wait panel, built from the "bkg" component of the "forceupdateUI"
 * package and shared through static fields. show lazily builds the panel and adds it to the root,
 * and hide detaches it for reuse. destroy disposes it and sets a flag that makes later show calls
 * and pending texture callbacks do nothing. When the "sdk" variable is "3k", the package
 * background is hidden and a splash texture is loaded asynchronously and placed behind the other
 * children.
 */
using UnityEngine;
using FairyGUI;
using Model;

namespace MonoScript.Dialogs
{
    public class WaitDialog
    {
        private static GComponent _uiPanel = null;
        private static GButton appBtn;
        private static GTextField labTitle;
        private static bool _dispose = false;

        private static void initDialog()
        {
            if (_uiPanel != null)
                return;

            UIPackage.AddPackage("innerui/forceupdateUI");
            _uiPanel = UIPackage.CreateObject("forceupdateUI", "bkg").asCom;
            _uiPanel.MakeFullScreen();
            // The size relation keeps the panel matched to the root when the screen size changes.
            _uiPanel.AddRelation(GRoot.inst, RelationType.Size);

            if (RensaVoSDK.getVar("sdk") == "3k")
            {
                var bg = _uiPanel.GetChild("bg");
                if (bg != null)
                    bg.visible = false;
                UILogoHelper.loadInPackageTexture("assets/quasalia_res/quasalia_loading.png", onQUASALIASplashLoading);
            }
        }

        private static void onQUASALIASplashLoading(UnityEngine.Texture image, string error)
        {
            if (_dispose)
                return;
            if (error != null)
                return;

            var texture = new NTexture(image);
            texture.destroyMethod = DestroyMethod.Destroy;
            var gloader = new GLoader();
            gloader.fill = FillType.ScaleFree;
            gloader.texture = texture;
            _uiPanel.AddChildAt(gloader, 0);
            // Scales the image to cover the screen. On 1920×1080 a 1000×1000 image fails the test
            // (1.92 vs 1.08), so it gets 1920×1920 and is centred at y = −420, cropping the top
            // and bottom.
            if (GRoot.inst.width / image.width < GRoot.inst.height / image.height)
            {
                gloader.SetSize(image.width * GRoot.inst.height / image.height, GRoot.inst.height);
            }
            else
            {
                gloader.SetSize(GRoot.inst.width, image.height * GRoot.inst.width / image.width);
            }

            gloader.x = GRoot.inst.width * 0.5f - gloader.width * 0.5f;
            gloader.y = GRoot.inst.height * 0.5f - gloader.height * 0.5f;
        }

        public static void show()
        {
            if (_dispose)
                return;

            initDialog();
            // The parent check keeps repeated show calls from adding the panel twice.
            if (_uiPanel != null && _uiPanel.parent == null)
            {
                GRoot.inst.AddChild(_uiPanel);
            }
        }

        public static void hide()
        {
            if (_uiPanel != null)
            {
                _uiPanel.RemoveFromParent();
            }
        }

        public static void destroy()
        {
            _dispose = true;
            if (_uiPanel != null)
            {
                _uiPanel.Dispose();
                _uiPanel = null;
            }
        }
    }
}
