// Stand-in for the Unity engine's components that draw, animate or lay out: nothing is drawn, they
// keep the state a caller sets so that it can be read back.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }

        public Vector2 anchorMax { get; set; }

        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        public Vector2 pivot { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class TrailRenderer : Renderer
    {
        public float widthMultiplier { get; set; } = 1;

        /// <summary>No trail is drawn, so there are no points to clear.</summary>
        public void Clear()
        {
        }
    }

    /// <summary>
    /// A camera draws nothing. Camera.main is the first enabled camera of the scene; a screen point
    /// is the point in the camera's frame, moved to the middle of its pixel rect.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled); }
        }

        public int pixelWidth { get; set; } = Screen.width;

        public int pixelHeight { get; set; } = Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return transform.InverseTransformPoint(position) + new Vector3(pixelWidth / 2f, pixelHeight / 2f, 0);
        }

        public RenderTexture targetTexture { get; set; }

        public Matrix4x4 worldToCameraMatrix { get; set; } = Matrix4x4.identity;

        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;

        /// <summary>The textures rendered into, in order; null stands for the screen.</summary>
        public readonly List<RenderTexture> renderedInto = new List<RenderTexture>();

        /// <summary>Draws the camera's view into its target, through the enabled image effects on its object.</summary>
        public void Render()
        {
            renderedInto.Add(targetTexture);
            var frame = new RenderTexture(targetTexture?.width ?? pixelWidth, targetTexture?.height ?? pixelHeight, 24);
            foreach (var effect in gameObject.GetComponents<MonoBehaviour>().Where(b => b.enabled))
            {
                var m = effect.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(effect, new object[] { frame, targetTexture });
            }
        }
    }

    /// <summary>Nothing is animated: a state asked for changes nothing.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer)
        {
        }
    }

    public class Animation : Behaviour
    {
        public void CrossFade(string animation)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
            {
                foreach (var child in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                {
                    child.isPlaying = false;
                }
            }
        }
    }
}
