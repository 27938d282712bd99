/*
 * Renders the scene camera and then the UI camera, each with a Blur on it, into one render texture
 * that other code reads through texture. Render(onFinish) creates that texture on first use, sized
 * from the scene camera and sampleSize, then starts a coroutine that renders both cameras, calls
 * onFinish and waits for the end of the frame. Each camera render briefly enables the camera,
 * points it at the shared texture, and then restores both settings and turns its Blur off again.
 * OnDestroy destroys the texture.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MonoScript
{
    /// <summary>
    /// 背景实时模糊，拿到模糊背景贴图
    /// </summary>
    public class CaptureService : MonoBehaviour
    {
        public int blurIterations = 3;
        public float blurSize = 1f;
        public Camera sceneCamera;
        public Camera uiCamera;
        public RenderTexture _finalRT;
        public float sceneColorScale = 0.95f;
        public float uiColorScale = 0.85f;
        /// <summary>
        /// Scales the capture size: a 1920x1080 scene camera with 0.5 gives a 960x540 texture.
        /// </summary>
        public float sampleSize = 1f;
        public RenderTexture texture
        {
            get
            {
                return _finalRT;
            }
        }

        private Blur GetBlur(Camera cam, float colorScale)
        {
            // Adds a Blur only when the camera has none, and overwrites its settings on every
            // capture. The engine's null check is used, as a missing component may be a fake null.
            var blur = cam.GetComponent<Blur>();
            if (blur == null)
                blur = cam.gameObject.AddComponent<Blur>();
            blur.blurIterations = blurIterations;
            blur.blurSize = blurSize;
            blur.colorScale = colorScale;
            blur.enabled = true;
            return blur;
        }

        /// <param name="targetCamera">需要渲染的相机</param>
        [IFix.Core.IDTag(0)]
        private void Render(Camera targetCamera, RenderTexture rt, float colorScale)
        {
            if (targetCamera != null)
            {
                var blur = GetBlur(targetCamera, colorScale);
                // Saves the camera's enabled state and target so a disabled camera, or one that
                // draws to its own texture, is left as it was found.
                var preEnabled = targetCamera.enabled;
                var preRt = targetCamera.targetTexture;
                targetCamera.enabled = true;
                targetCamera.targetTexture = rt;
                // Camera.Render draws at once, so the Blur's OnRenderImage is applied to what goes
                // into rt.
                targetCamera.Render();
                targetCamera.targetTexture = preRt;
                targetCamera.enabled = preEnabled;
                blur.enabled = false;//避免游戏过程中看到效果变化
            }
        }
        void Awake()
        {
        }

        [UnityEngine.ContextMenu("Recapture")]
        [IFix.Core.IDTag(1)]
        public void Render(System.Action onFinish = null)
        {
            // The texture is created only once; later captures reuse it even if the camera size
            // has changed.
            if (_finalRT == null)
            {
                _finalRT = new RenderTexture((int)(sceneCamera.pixelWidth * sampleSize), (int)(sceneCamera.pixelHeight * sampleSize), 0);
                _finalRT.name = "Capture";
                _finalRT.anisoLevel = 0;
                _finalRT.filterMode = FilterMode.Point;
                // Tells Unity that restoring the texture's contents is expected, so doing so
                // raises no warning.
                _finalRT.MarkRestoreExpected();
            }
            StartCoroutine(DelayedRender(onFinish));
        }

        IEnumerator DelayedRender(System.Action onFinish)
        {
            Render(sceneCamera, _finalRT, sceneColorScale);
            // The UI camera draws second, into the same texture as the scene.
            Render(uiCamera, _finalRT, uiColorScale);

            // StartCoroutine runs this body up to the first yield, so onFinish runs inside the
            // Render call, before the end-of-frame wait.
            if (onFinish != null)
            {
                onFinish();
            }
            yield return new WaitForEndOfFrame();
        }

        void OnDestroy()
        {
            if (_finalRT != null)
            {
                DestroyImmediate(_finalRT);
                _finalRT = null;
            }
        }
    }
}
