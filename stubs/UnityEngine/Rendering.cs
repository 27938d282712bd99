// Stand-in for the Unity engine's rendering: nothing is drawn. Cameras, textures, materials and
// shader globals keep what they are given, and Graphics.Blit records each blit, so a caller can
// read back what the code set. Camera.Render calls OnRenderImage of the camera's enabled image
// effects, as the engine does after drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear,
    }

    public enum RenderTextureFormat
    {
        ARGB32,
        Default,
    }

    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61,
    }

    public class RenderTexture : Texture
    {
        /// <summary>The temporary textures taken and not yet released.</summary>
        public static readonly List<RenderTexture> temporaries = new List<RenderTexture>();

        /// <summary>
        /// The depth argument is dropped in this stub, while Unity's RenderTexture keeps it as its
        /// depth property.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public RenderTextureFormat format { get; }

        public FilterMode filterMode { get; set; }

        public int anisoLevel { get; set; }

        public void MarkRestoreExpected()
        {
        }

        /// <summary>
        /// Each call makes a new texture in this stub, where Unity may hand back a pooled one that
        /// was released earlier.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            var rt = new RenderTexture(width, height, depthBuffer, format);
            temporaries.Add(rt);
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            temporaries.Remove(temp);
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly Dictionary<string, object> _globals = new Dictionary<string, object>();

        public bool isSupported { get; set; } = true;

        /// <summary>
        /// Any name gives a shader in this stub, while Unity returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out int id))
            {
                _ids[name] = id = _ids.Count + 1;
            }
            return id;
        }

        public static void SetGlobalColor(string name, Color value) => _globals[name] = value;

        public static void SetGlobalFloat(string name, float value) => _globals[name] = value;

        public static void SetGlobalTexture(string name, Texture value) => _globals[name] = value;

        public static void SetGlobalMatrix(string name, Matrix4x4 value) => _globals[name] = value;

        public static Color GetGlobalColor(string name) => _globals.TryGetValue(name, out var v) ? (Color)v : default;

        public static float GetGlobalFloat(string name) => _globals.TryGetValue(name, out var v) ? (float)v : 0;

        public static Texture GetGlobalTexture(string name) => _globals.TryGetValue(name, out var v) ? (Texture)v : null;

        public static Matrix4x4 GetGlobalMatrix(string name) => _globals.TryGetValue(name, out var v) ? (Matrix4x4)v : Matrix4x4.identity;
    }

    public class Material : Object
    {
        /// <summary>The values set, by property id.</summary>
        public readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; }

        public HideFlags hideFlags { get; set; }

        public void SetFloat(int nameID, float value) => values[nameID] = value;

        public void SetVector(int nameID, Vector4 value) => values[nameID] = value;
    }

    public static class Graphics
    {
        /// <summary>A blit as it was asked for, with the material's values at that moment.</summary>
        public class BlitRecord
        {
            public Texture source;
            public RenderTexture dest;
            public Material material;
            public int pass;
            public Dictionary<int, object> values;
        }

        public static readonly List<BlitRecord> blits = new List<BlitRecord>();

        public static void Blit(Texture source, RenderTexture dest)
        {
            blits.Add(new BlitRecord { source = source, dest = dest, pass = -1 });
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
            blits.Add(new BlitRecord { source = source, dest = dest, material = mat, pass = pass, values = new Dictionary<int, object>(mat.values) });
        }
    }

    public static class GL
    {
        /// <summary>The matrix as given: the stand-in's graphics API takes projections as they are.</summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture)
        {
            return proj;
        }
    }
}
