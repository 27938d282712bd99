/*
 * A camera image effect that blurs the rendered frame with one shader material shared by all Blur
 * instances. OnEnable finds the shader if none is set, switches the component off when image
 * effects or the shader are unsupported, and otherwise adds itself to a static reference count and
 * creates the shared material if there is none. OnDisable removes itself from the count and
 * destroys the material when the count reaches zero. OnRenderImage copies the source into a
 * temporary texture, runs material passes 0 and 1 once per iteration, and blits the result to the
 * destination.
 */
using UnityEngine;

namespace MonoScript
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class Blur : MonoBehaviour
    {
        private int ParameterID;
        private int ColorScaleID;

        public Shader shader;
        [Range(0, 4)]
        public int blurIterations = 2;
        [Range(0, 5f)]
        public float blurSize = 3f;
        public float colorScale = 1f;

        /// <summary>
        /// Number of enabled Blur instances that share _material; static, so it spans every camera.
        /// </summary>
        static int _ref = 0;
        static Material _material;
        /// <summary>
        /// True only while this instance holds one count in _ref, so OnDisable decrements at most
        /// once per enable.
        /// </summary>
        bool _counted;

        void Awake()
        {
            // Awake runs before OnEnable, so the property IDs are ready before the first
            // OnRenderImage.
            ParameterID = Shader.PropertyToID("_Parameter");
            ColorScaleID = Shader.PropertyToID("_ColorScale");
        }

        void OnEnable()
        {
            if (shader == null) {
                shader = Shader.Find("Hidden/ME/Fx/FastBlur");
            }
            if (!SystemInfo.supportsImageEffects || !shader || !shader.isSupported)
            {
                enabled = false;
            }else
            {
                // Every enable counts, as the OnDisable that follows lowers the count, so the
                // material lives until the last blur is disabled.
                _ref += 1;
                _counted = true;
                if (_material == null)
                {
                    _material = new Material(shader);
                    _material.hideFlags = HideFlags.HideAndDontSave;
                }
            }

        }

        void OnDisable()
        {
            // A blur that turned itself off in OnEnable never counted.
            if (!_counted)
                return;
            _counted = false;
            // Pre-decrement: with two blurred cameras _ref is 2, disabling one leaves 1 and keeps
            // the material, and disabling the second reaches 0 and destroys it.
            if ((--_ref) == 0 && _material != null)
            {
                DestroyImmediate(_material);
                _material =  null;
            }
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // With no shared material the frame passes through unblurred.
            if (_material == null)
            {
                Graphics.Blit(source, destination);
                return;
            }

            int rtW = source.width;
            int rtH = source.height;

            _material.SetFloat(ColorScaleID, colorScale);
            _material.SetVector(ParameterID, new Vector4(blurSize, -blurSize, 0, 0));
            source.filterMode = FilterMode.Bilinear;

            var tempRT = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
            tempRT.filterMode = FilterMode.Bilinear;
            Graphics.Blit(source, tempRT);

            // The spread grows by one per iteration: blurSize 3 with 2 iterations uses (3,-3),
            // then (4,-4). With 0 iterations the source is only copied through tempRT.
            for (int i = 0; i < blurIterations; i++)
            {
                float iterationOffs = i;

                _material.SetVector(ParameterID, new Vector4(blurSize + iterationOffs, -blurSize - iterationOffs, 0, 0));

                var tempRT2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
                tempRT2.filterMode = FilterMode.Bilinear;
                // Each iteration runs pass 0 and then pass 1. The texture just read is released
                // right after each blit, so at most two temporaries are held at once.
                Graphics.Blit(tempRT, tempRT2, _material, 0);
                RenderTexture.ReleaseTemporary(tempRT);
                tempRT = tempRT2;

                tempRT2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
                tempRT2.filterMode = FilterMode.Bilinear;
                Graphics.Blit(tempRT, tempRT2, _material, 1);
                RenderTexture.ReleaseTemporary(tempRT);
                tempRT = tempRT2;
            }

            Graphics.Blit(tempRT, destination);
            // The last temporary is released only after it has been copied to the destination.
            RenderTexture.ReleaseTemporary(tempRT);
        }
    }
}
