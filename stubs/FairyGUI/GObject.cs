// Stand-in for FairyGUI's display objects. Nothing is drawn: each object keeps its size, position,
// visibility, text, url and value, and its children.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();

    public class EventListener
    {
        private EventCallback0 _callbacks;

        public void Add(EventCallback0 callback)
        {
            _callbacks += callback;
        }

        public void Remove(EventCallback0 callback)
        {
            _callbacks -= callback;
        }

        /// <summary>Raises the event, as a click or tap does.</summary>
        public void Call()
        {
            _callbacks?.Invoke();
        }
    }

    public enum RelationType
    {
        Size,
    }

    public enum FillType
    {
        None,
        ScaleFree,
    }

    public enum AlignType
    {
        Left,
        Center,
        Right,
    }

    /// <summary>Shows an engine object inside the UI.</summary>
    public class GoWrapper
    {
        private readonly GameObject _wrapTarget;

        public GoWrapper(GameObject go)
        {
            _wrapTarget = go;
        }
    }

    public class NTexture
    {
        public NTexture(Texture texture)
        {
            nativeTexture = texture;
        }

        public Texture nativeTexture { get; }

        public DestroyMethod destroyMethod { get; set; }
    }

    public class Controller
    {
        public string name;

        public int selectedIndex { get; set; }

        public void SetSelectedIndex(int value)
        {
            selectedIndex = value;
        }
    }

    public class Transition
    {
        public string name;

        /// <summary>Nothing is drawn, so there is nothing to move.</summary>
        public void Play()
        {
        }
    }

    public class GObject
    {
        public string name;

        public float x { get; set; }

        public float y { get; set; }

        public float width { get; private set; }

        public float height { get; private set; }

        public bool visible { get; set; } = true;

        public Vector2 scale { get; set; } = Vector2.one;

        public GComponent parent { get; internal set; }

        public bool isDisposed { get; private set; }

        /// <summary>The objects whose size this one follows.</summary>
        private readonly List<GObject> _relations = new List<GObject>();

        public EventListener onClick { get; } = new EventListener();

        public GComponent asCom
        {
            get { return this as GComponent; }
        }

        public GButton asButton
        {
            get { return this as GButton; }
        }

        public GTextField asTextField
        {
            get { return this as GTextField; }
        }

        public GGraph asGraph
        {
            get { return this as GGraph; }
        }

        public GProgressBar asProgress
        {
            get { return this as GProgressBar; }
        }

        public void SetSize(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public void MakeFullScreen()
        {
            SetSize(GRoot.inst.width, GRoot.inst.height);
        }

        public void AddRelation(GObject target, RelationType relationType)
        {
            _relations.Add(target);
        }

        public void RemoveFromParent()
        {
            parent?.RemoveChild(this);
        }

        public virtual void Dispose()
        {
            RemoveFromParent();
            isDisposed = true;
        }
    }

    public class GComponent : GObject
    {
        private readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> controllers = new List<Controller>();
        internal readonly List<Transition> transitions = new List<Transition>();

        public int numChildren
        {
            get { return _children.Count; }
        }

        public GObject GetChild(string name)
        {
            return _children.FirstOrDefault(c => c.name == name);
        }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, _children.Count);
        }

        public GObject AddChildAt(GObject child, int index)
        {
            child.RemoveFromParent();
            _children.Insert(Math.Min(index, _children.Count), child);
            child.parent = this;
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            if (_children.Remove(child))
            {
                child.parent = null;
            }
            return child;
        }

        public Controller GetController(string name)
        {
            return controllers.FirstOrDefault(c => c.name == name);
        }

        public Transition GetTransition(string name)
        {
            return transitions.FirstOrDefault(t => t.name == name);
        }

        public override void Dispose()
        {
            foreach (var child in _children.ToList())
            {
                child.Dispose();
            }
            base.Dispose();
        }
    }

    public class GButton : GComponent
    {
        public string title { get; set; }
    }

    public class GTextField : GObject
    {
        private readonly Dictionary<string, string> _vars = new Dictionary<string, string>();

        public string text { get; set; }

        public Color color { get; set; }

        public AlignType align { get; set; }

        public bool singleLine { get; set; }

        public float textWidth
        {
            get { return width; }
        }

        public float textHeight
        {
            get { return height; }
        }

        /// <summary>A value for "{name}" in the text, put in by FlushVars.</summary>
        public GTextField SetVar(string name, string value)
        {
            _vars[name] = value;
            return this;
        }

        public void FlushVars()
        {
            foreach (var v in _vars)
            {
                text = text?.Replace("{" + v.Key + "}", v.Value);
            }
            _vars.Clear();
        }
    }

    public class GGraph : GObject
    {
        private GoWrapper _nativeObject;

        public void SetNativeObject(GoWrapper obj)
        {
            _nativeObject = obj;
        }
    }

    public class GImage : GObject
    {
    }

    public class GProgressBar : GComponent
    {
        public double value { get; set; }
    }

    public class GLoader : GObject
    {
        private string _url;

        public FillType fill { get; set; }

        public NTexture texture { get; set; }

        /// <summary>A "ui://" url names a package item; another url is loaded by LoadExternal.</summary>
        public string url
        {
            get { return _url; }
            set
            {
                _url = value;
                texture = null;
                if (!string.IsNullOrEmpty(value) && !value.StartsWith("ui://"))
                {
                    LoadExternal();
                }
            }
        }

        /// <summary>Loads the url's image from Resources.</summary>
        protected virtual void LoadExternal()
        {
            string dir = Path.Combine(Application.dataPath, "Resources");
            string file = new[] { ".png", ".jpg" }.Select(ext => Path.Combine(dir, url.TrimStart('/') + ext)).FirstOrDefault(File.Exists);
            if (file != null)
            {
                onExternalLoadSuccess(new NTexture(Texture2D.FromImage(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file))));
            }
            else
            {
                onExternalLoadFailed();
            }
        }

        protected void onExternalLoadSuccess(NTexture texture)
        {
            this.texture = texture;
        }

        protected void onExternalLoadFailed()
        {
            texture = null;
        }
    }

    public class GRoot : GComponent
    {
        private static GRoot _inst;

        /// <summary>The screen-sized root.</summary>
        public static GRoot inst
        {
            get
            {
                if (_inst == null || _inst.isDisposed)
                {
                    _inst = new GRoot();
                    _inst.SetSize(Screen.width, Screen.height);
                }
                return _inst;
            }
        }
    }

    /// <summary>Shows a component of a package; ui is created from the package and component names on first use.</summary>
    public class UIPanel : MonoBehaviour
    {
        public string packagePath;
        public string packageName;
        public string componentName;
        private GComponent _ui;

        public GComponent ui
        {
            get
            {
                if (_ui == null && !string.IsNullOrEmpty(componentName))
                {
                    if (UIPackage.GetByName(packageName) == null)
                    {
                        UIPackage.AddPackage(packagePath);
                    }
                    _ui = UIPackage.CreateObject(packageName, componentName)?.asCom;
                    _ui?.MakeFullScreen();
                }
                return _ui;
            }
        }
    }
}

namespace FairyGUI
{
    /// <summary>The stage that shows GRoot; nothing is drawn.</summary>
    public class Stage
    {
        private static Stage _inst;

        public static Stage inst
        {
            get { return _inst ?? (_inst = new Stage()); }
        }

        public void Dispose()
        {
            _inst = null;
        }
    }

    public static class GTween
    {
        public static void Clean()
        {
        }
    }

    public static class Timers
    {
        public static void dispose()
        {
        }
    }
}
