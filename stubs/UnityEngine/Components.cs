// Stand-in for the Unity engine's components that draw, animate or lay out: nothing is drawn, they
// keep the state a caller sets so that it can be read back.
using System.Collections.Generic;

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

    public class Animator : Behaviour
    {
        /// <summary>The state last played on each layer.</summary>
        public readonly Dictionary<int, string> playing = new Dictionary<int, string>();

        public void Play(string stateName, int layer)
        {
            playing[layer] = stateName;
        }
    }

    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        public void CrossFade(string animation)
        {
            playing = animation;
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
