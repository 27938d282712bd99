// Stand-in for the Unity engine's objects: Object with Unity's null rules, GameObject, Component,
// Transform, Behaviour and MonoBehaviour. The frame loop that calls their messages is EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare name in this stub, unlike Unity, whose ToString adds the type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>Destroyed at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                EngineLoop.pendingDestroy.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Marks the root of a child's hierarchy here, unlike Unity, which keeps only root
                // GameObjects or components on them and only warns when given a child.
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        /// <summary>Copies the object's tree with its components, field by field.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // The copy keeps the original's name in this stub, unlike Unity, which appends
            // "(Clone)" to it.
            if (original is GameObject go)
            {
                return (T)(Object)go.Clone(null);
            }
            if (original is Component c)
            {
                return (T)(Object)c.gameObject.Clone(null).GetComponent(c.GetType());
            }
            return (T)original.MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        private bool _activeSelf = true;

        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, false)
        {
        }

        /// <summary>An asset object (a prefab) is outside the scene: never active, copied in by Instantiate.</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            if (!asset)
            {
                all.Add(this);
            }
            AddComponent<Transform>();
        }

        internal readonly bool isAsset;

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !isAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value != _activeSelf)
            {
                ChangeActive(() => _activeSelf = value);
            }
        }

        /// <summary>Runs a change of activity or parent, then sends OnEnable/OnDisable where it changed.</summary>
        internal void ChangeActive(Action change)
        {
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            change();
            foreach (var g in Subtree().ToList())
            {
                bool was = before.Contains(g), now = g.activeInHierarchy;
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!was && now)
                    {
                        b.Activate();
                    }
                    else if (was && !now)
                    {
                        b.Deactivate();
                    }
                }
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (var g in child.gameObject.Subtree())
                {
                    yield return g;
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t && components.Count > 0)
            {
                // A RectTransform takes the place of the object's Transform.
                t.TakeOver(transform);
                components[0] = t;
                return t;
            }
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy)
            {
                b.Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>By name, or by a path such as "gui/root"; a leading '/' names a root object.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            var segs = parts.Where(p => p.Length > 0).ToArray();
            foreach (var go in all.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != segs[segs.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                int i = segs.Length - 2;
                while (i >= 0 && t.parent != null && t.parent.name == segs[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!rooted || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        internal GameObject Clone(Transform parent, bool asset = false)
        {
            var copy = new GameObject(name, asset);
            copy._activeSelf = _activeSelf;
            copy.layer = layer;
            if (transform is RectTransform)
            {
                copy.AddComponent<RectTransform>();
            }
            copy.transform.CopyFrom(transform);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (var c in components.Skip(1))
            {
                var cc = c.CloneFor(copy);
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Clone(copy.transform, asset);
            }
            if (parent == null)
            {
                foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>())
                {
                    b.Activate();
                }
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (var c in components.Skip(1).ToList())
            {
                c.DestroyNow();
            }
            transform.parent?.children.Remove(transform);
            transform.destroyed = true;
            all.Remove(this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>The name of the component's GameObject.</summary>
        public override string name
        {
            get { return gameObject?.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            // A shallow copy: reference fields, lists included, still point at what the original
            // held, unlike Unity, which copies serialized fields and remaps references inside the
            // copied hierarchy to the copy.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            gameObject.ChangeActive(() =>
            {
                _parent?.children.Remove(this);
                _parent = newParent;
                _parent?.children.Add(this);
            });
            // Only position and rotation are kept here; Unity's SetParent with worldPositionStays
            // also changes the local scale to keep the world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        /// <summary>A child by name, or a path of names such as "a/b".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var seg in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == seg);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        internal void TakeOver(Transform old)
        {
            CopyFrom(old);
            _parent = old._parent;
            if (_parent != null)
            {
                _parent.children[_parent.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (var child in children)
            {
                child._parent = this;
            }
        }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        internal override Component CloneFor(GameObject owner)
        {
            throw new InvalidOperationException();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        b.Activate();
                    }
                    else
                    {
                        b.Deactivate();
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.behaviours.Add(this);
                SendMessage("Awake");
            }
            if (enabled && !enabledCalled && !destroyed)
            {
                enabledCalled = true;
                SendMessage("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (enabledCalled)
            {
                enabledCalled = false;
                // Deactivate also runs when enabled is set to false, so disabling a behaviour
                // stops its coroutines in this stub, unlike Unity, where only deactivating or
                // destroying the GameObject stops them.
                StopAllCoroutines();
                SendMessage("OnDisable");
            }
        }

        /// <summary>Calls the named method, private ones included, as the engine's messages do; what it throws is logged.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Only this component's class and its bases are searched, unlike Unity, which calls
            // the method on every MonoBehaviour of the GameObject; a name with no method does
            // nothing here, where Unity's default requires a receiver and logs an error.
            for (var t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // A message with no value goes to the method without parameters where there are both.
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == methodName && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
                if (m != null)
                {
                    object ret;
                    try
                    {
                        ret = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException thrown)
                    {
                        // The engine logs what a message throws and goes on.
                        Debug.LogException(thrown.InnerException);
                        return;
                    }
                    if (ret is IEnumerator e && methodName == "Start")
                    {
                        StartCoroutine(e);
                    }
                    return;
                }
            }
        }

        internal override void DestroyNow()
        {
            Deactivate();
            if (awoken)
            {
                SendMessage("OnDestroy");
            }
            EngineLoop.behaviours.Remove(this);
            base.DestroyNow();
        }

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.awoken = c.started = c.enabledCalled = false;
            typeof(MonoBehaviour).GetField(nameof(coroutines), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, new List<Coroutine>());
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even when the GameObject is inactive, unlike Unity, which logs an error and
            // starts nothing then.
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
                coroutines.Remove(routine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines)
            {
                co.done = true;
            }
            coroutines.Clear();
        }
    }
}
