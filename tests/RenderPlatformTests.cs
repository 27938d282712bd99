/*
 * Tests render and platform helpers: CaptureService drawing the scene camera and then the UI
 * camera into one downsampled, blurred texture; Blur's passes and the lifetime of its shared
 * material; EnvironmentSetting's shader globals and lighting matrix; and Android-only keyboard
 * height, movie and clipboard paths driven by registered Java call handlers. The constructor
 * clears the recorded blits so each test sees only its own. Dispose restores the LinuxEditor
 * platform and removes the registered Java handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MonoScript;
using MonoScript.Framework.Common;
using MonoScript.sources.common.Other;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RenderPlatformTests : EngineTest
    {
        /// <summary>
        /// Property IDs used as keys into each recorded blit's values.
        /// </summary>
        private static readonly int Parameter = Shader.PropertyToID("_Parameter");
        private static readonly int ColorScale = Shader.PropertyToID("_ColorScale");

        public RenderPlatformTests()
        {
            Graphics.blits.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            Application.platform = RuntimePlatform.LinuxEditor;
            AndroidJavaObject.ClearHandlers();
        }

        private static Material SharedMaterial()
        {
            // Reads Blur's private static _material, which all Blur instances share.
            return (Material)typeof(Blur).GetField("_material", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void CaptureRendersTheSceneThenTheUiThroughABlur()
        {
            var sceneCamera = new GameObject("scene").AddComponent<Camera>();
            sceneCamera.pixelWidth = 200;
            sceneCamera.pixelHeight = 100;
            var gameTarget = new RenderTexture(10, 10, 0);
            sceneCamera.targetTexture = gameTarget;
            sceneCamera.enabled = false;
            var uiCamera = new GameObject("ui").AddComponent<Camera>();
            var capture = new GameObject("capture").AddComponent<CaptureService>();
            capture.sceneCamera = sceneCamera;
            capture.uiCamera = uiCamera;
            // A sample size of 0.5 on a 200x100 camera gives the 100x50 capture texture checked
            // below.
            capture.sampleSize = 0.5f;
            capture.blurIterations = 1;
            capture.blurSize = 2;
            int finished = 0;
            capture.Render(() => finished++);

            var rt = capture.texture;
            Assert.Equal((100, 50), (rt.width, rt.height));
            // The callback has already run once when Render returns.
            Assert.Equal(1, finished);
            Assert.Equal(new[] { rt }, sceneCamera.renderedInto);
            Assert.Equal(new[] { rt }, uiCamera.renderedInto);
            // After the capture, the scene camera's enabled flag and original target texture are
            // put back.
            Assert.Equal((false, gameTarget), (sceneCamera.enabled, sceneCamera.targetTexture));
            Assert.Equal((true, (RenderTexture)null), (uiCamera.enabled, uiCamera.targetTexture));
            Assert.False(sceneCamera.GetComponent<Blur>().enabled);
            // Blits with a pass index of 0 or more are blur passes; the others are plain copies.
            var scales = Graphics.blits.Where(b => b.pass >= 0).Select(b => (float)b.values[ColorScale]).ToArray();
            // Two blurs of one iteration each give four passes; the first pair uses a color scale
            // of 0.95 and the second 0.85.
            Assert.Equal(new[] { 0.95f, 0.95f, 0.85f, 0.85f }, scales);
            // The blur offset is (blurSize, -blurSize), here (2, -2).
            Assert.Equal(new Vector4(2, -2, 0, 0), Graphics.blits.First(b => b.pass >= 0).values[Parameter]);
            Assert.Equal(rt, Graphics.blits.Last().dest);

            // A second capture reuses the same texture instead of allocating a new one.
            capture.Render();
            Assert.Same(rt, capture.texture);
            Assert.Equal(2, sceneCamera.renderedInto.Count);
        }

        [Fact]
        public void BlurPassesGrowTheOffsetAndReleaseTheirTextures()
        {
            var camera = new GameObject("cam").AddComponent<Camera>();
            var blur = camera.gameObject.AddComponent<Blur>();
            blur.blurIterations = 3;
            blur.blurSize = 3;
            var target = new RenderTexture(64, 32, 0);
            camera.targetTexture = target;
            camera.Render();

            var passes = Graphics.blits.Where(b => b.pass >= 0).ToList();
            // Each iteration runs pass 0 and then pass 1.
            Assert.Equal(new[] { 0, 1, 0, 1, 0, 1 }, passes.Select(b => b.pass));
            // The offset starts at blurSize and grows by one per iteration: 3, 4, 5, with each
            // value used by both passes of its iteration.
            Assert.Equal(new[] { 3f, 3, 4, 4, 5, 5 }, passes.Select(b => ((Vector4)b.values[Parameter]).x));
            Assert.Equal(new[] { -3f, -3, -4, -4, -5, -5 }, passes.Select(b => ((Vector4)b.values[Parameter]).y));
            // Eight blits are the six passes plus one copy in and one copy out, and the copy out
            // goes to the camera's target.
            Assert.Equal(8, Graphics.blits.Count);
            Assert.Same(target, Graphics.blits.Last().dest);
            // Every temporary texture taken during the passes has been released.
            Assert.Empty(RenderTexture.temporaries);

            var material = SharedMaterial();
            var second = new GameObject("cam2").AddComponent<Camera>().gameObject.AddComponent<Blur>();
            Assert.Same(material, SharedMaterial());
            // A blur that turns itself off where image effects are unsupported leaves the count alone.
            SystemInfo.supportsImageEffects = false;
            var unsupported = new GameObject("cam3").AddComponent<Camera>().gameObject.AddComponent<Blur>();
            SystemInfo.supportsImageEffects = true;
            Assert.False(unsupported.enabled);
            Assert.Same(material, SharedMaterial());
            // The material outlives blur being disabled because second is still enabled; disabling
            // the last one destroys it, after which the old reference tests false.
            blur.enabled = false;
            Assert.Same(material, SharedMaterial());
            Assert.True(material);
            second.enabled = false;
            Assert.Null(SharedMaterial());
            Assert.False(material);

            Graphics.blits.Clear();
            var source = new RenderTexture(8, 8, 0);
            // A disabled Blur's OnRenderImage does no passes and copies source to destination in a
            // single blit.
            typeof(Blur).GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(blur, new object[] { source, target });
            Assert.Single(Graphics.blits);
            Assert.Equal((source, target), (Graphics.blits[0].source, Graphics.blits[0].dest));
        }

        [Fact]
        public void EnvironmentSetsTheGlobalsAndTheLightingMatrix()
        {
            var go = new GameObject("env");
            var camera = go.AddComponent<Camera>();
            var projection = Matrix4x4.identity;
            projection[0, 0] = 2;
            var view = Matrix4x4.identity;
            view[0, 3] = 5;
            camera.projectionMatrix = projection;
            camera.worldToCameraMatrix = view;
            var env = go.AddComponent<EnvironmentSetting>();
            var map = new Texture2D(4, 4);
            env.Lightingmap = map;
            env.HeightFogMin = 1;
            EngineLoop.Frame();
            Assert.Equal(1f, Shader.GetGlobalFloat("_HeightFogMin"));
            // HeightFogMax and the fog color keep their defaults of 10 and grey, since this test
            // sets neither.
            Assert.Equal(10f, Shader.GetGlobalFloat("_HeightFogMax"));
            Assert.Equal(Color.grey, Shader.GetGlobalColor("_HeightFogColor"));
            Assert.Same(map, Shader.GetGlobalTexture("_LightingMap"));
            // The matrix combines projection and view: entry [0,3] is 2 × 5 = 10.
            Assert.Equal(10f, Shader.GetGlobalMatrix("_OrthoLightingMat")[0, 3]);

            view[0, 3] = 7;
            camera.worldToCameraMatrix = view;
            env.HeightFogMin = 3;
            EngineLoop.Frame();
            // The matrix follows the camera every frame: 2 × 7 = 14. The fog globals do not, so
            // changing HeightFogMin to 3 leaves the global at 1.
            Assert.Equal(14f, Shader.GetGlobalMatrix("_OrthoLightingMat")[0, 3]);
            Assert.Equal(1f, Shader.GetGlobalFloat("_HeightFogMin"));

            UnityEngine.Object.DestroyImmediate(go);
            var log = new RecordingLogHandler();
            var previous = Debug.unityLogger.logHandler;
            // The log handler is swapped to capture the error and restored before any assert can
            // throw.
            Debug.unityLogger.logHandler = log;
            Shader.SetGlobalMatrix("_OrthoLightingMat", Matrix4x4.identity);
            new GameObject("no camera").AddComponent<EnvironmentSetting>();
            EngineLoop.Run(2);
            Debug.unityLogger.logHandler = previous;
            Assert.Contains(log.lines, l => l.type == LogType.Error && l.text.StartsWith("No ortho camera found!"));
            // Without a camera, the component logs an error and leaves the global matrix as it
            // was.
            Assert.Equal(Matrix4x4.identity, Shader.GetGlobalMatrix("_OrthoLightingMat"));
        }

        [Fact]
        public void KeyboardHeightMovieAndClipboard()
        {
            // On the default non-Android platform, the keyboard height is 0.
            Assert.Equal(0f, PlatformUtility.getIMEHeight());

            Application.platform = RuntimePlatform.Android;
            var frames = new Dictionary<AndroidJavaObject, int>();
            var player = new AndroidJavaObject("com.unity3d.player.UnityPlayer$Player");
            var activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            // Chains currentActivity, mUnityPlayer, getView and getWindowVisibleDisplayFrame. The
            // last handler records 1500 as the rect height, so the keyboard height is 2400 − 1500
            // = 900.
            AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", "currentActivity", (o, a) => activity);
            AndroidJavaObject.Register(activity.className, "mUnityPlayer", (o, a) => player);
            AndroidJavaObject.Register(player.className, "getView", (o, a) => new AndroidJavaObject("android.view.View"));
            AndroidJavaObject.Register("android.view.View", "getWindowVisibleDisplayFrame", (o, a) => frames[(AndroidJavaObject)a[0]] = 1500);
            AndroidJavaObject.Register("android.graphics.Rect", "height", (o, a) => frames[o]);
            Display.main.systemHeight = 2400;
            Assert.Equal(900f, PlatformUtility.getIMEHeight());

            UILogoHelper.playFullScreenMovie("intro.mp4");
            // The movie plays on a black background with hidden controls, scaled to fit.
            Assert.Equal(("intro.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit), Handheld.lastMovie);

            var copied = new List<object>();
            AndroidJavaObject.Register("com.rensavo.mobysdk.ClipboardTools", "copyTextToClipboard", (o, a) => { copied.AddRange(a); return null; });
            AndroidJavaObject.Register("com.rensavo.mobysdk.ClipboardTools", "getTextFromClipboard", (o, a) => "pasted");
            CopyClipboard.copyTextToClipboard("hello");
            // The copy call passes the current activity first, then the text.
            Assert.Equal(new object[] { activity, "hello" }, copied);
            Assert.Equal("pasted", CopyClipboard.getTextFromClipboard());
        }
    }
}
