// Stand-in for Unity's UI components: they keep what they are given.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }

        public Color color { get; set; }

        public int fontSize { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Image : Behaviour
    {
    }

    /// <summary>
    /// No onClick here, unlike Unity's Button, which exposes a ButtonClickedEvent onClick.
    /// </summary>
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}
