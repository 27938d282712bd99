/*
 * Extension methods let GameObject, Component and Transform code read and set poses, search and
 * build hierarchies, drive UI, animation and particle components, and set layers and parents. Most
 * Component overloads forward to the GameObject or Transform version. Child creation runs a fixed
 * chain: CreateChild or CreateRectChild makes the object, AttachTo parents it, and Reset clears
 * its local pose. A RectTransform is also stretched to fill its parent. FindAny and FindComponent
 * both rely on the depth-first search in FindTransform.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityFS.Utils;

namespace Sylania
{
    public static class TransformExtensions
    {
        /// <summary>
        /// This reads the world position, but the SetPosition overloads write localPosition. A
        /// value read here and passed back only lands in the same place when the parent sits at the
        /// origin with no rotation or scale.
        /// </summary>
        public static void GetPosition(this Transform transform, out float x, out float y, out float z)
        {
            var position = transform.position;
            x = position.x;
            y = position.y;
            z = position.z;
        }

        public static void GetPositionXZ(this Transform transform, out float x, out float z)
        {
            var position = transform.position;
            x = position.x;
            z = position.z;
        }

        /// <summary>
        /// The local height is forced to 0. For an object at local (2, 3, 5), calling
        /// SetPositionXZ(7, 1) moves it to (7, 0, 1), not (7, 3, 1).
        /// </summary>
        public static void SetPositionXZ(this GameObject gameObject, float x, float z)
        {
            gameObject.transform.localPosition = new Vector3(x, 0, z);
        }

        public static void SetPositionXZ(this Transform transform, float x, float z)
        {
            transform.localPosition = new Vector3(x, 0, z);
        }

        public static void SetPosition(this GameObject gameObject, float x, float y, float z)
        {
            gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        public static void SetPosition(this Transform transform, float x, float y, float z)
        {
            transform.localPosition = new Vector3(x, y, z);
        }

        /// <summary>
        /// The whole local rotation is replaced, so any existing X and Z angles are reset to 0.
        /// </summary>
        public static void SetRotationY(this Transform transform, float y)
        {
            transform.localRotation = Quaternion.Euler(0.0f, y, 0.0f);
        }

        public static void SetRotationZ(this Transform transform, float z)
        {
            transform.localRotation = Quaternion.Euler(0.0f, 0.0f, z);
        }

        /// <summary>
        /// This measures the distance in world space with height ignored. For objects at (0, 5, 0)
        /// and (3, 0, 4), the Y difference is dropped, which leaves (-3, 0, -4) and a result of 5.
        /// </summary>
        public static float DistanceXZ(this Transform self, Transform other)
        {
            Vector3 delta = self.position - other.position;
            delta.y = 0f;
            return delta.magnitude;
        }

        public static Transform FindTransform(this GameObject gameObject, string name)
        {
            return gameObject.transform.FindTransform(name);
        }

        /// <summary>
        /// The search is depth-first. Each child's name is checked, then its subtree is searched
        /// before the next sibling. A deep match under an earlier child therefore wins over a
        /// direct child later in the list. A null or empty name, or a name equal to this object's
        /// own name, returns this transform. The method returns null when no node matches.
        /// </summary>
        public static Transform FindTransform(this Component com, string name)
        {
            if (string.IsNullOrEmpty(name) || com.name == name)
            {
                return com.transform;
            }
            var transform = com.transform;
            var count = transform.childCount;
            for (var i = 0; i < count; i++)
            {
                var child = transform.GetChild(i);
                if (child != null)
                {
                    if (child.name == name)
                    {
                        return child;
                    }
                    var transChild = child.FindTransform(name);
                    if (transChild != null)
                    {
                        return transChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A comma-separated list of names is tried in order, and the first name that FindTransform
        /// finds wins. For "Icon,Bg", Bg is searched for only when Icon is absent. Names are not
        /// trimmed. An empty entry, as in "Icon,", returns this transform itself, because
        /// FindTransform treats an empty name as a match on the starting node.
        /// </summary>
        public static Transform FindAny(this Component component, string nodesString)
        {
            Transform target = component.transform;
            if (target == null || string.IsNullOrEmpty(nodesString) || target.name == nodesString)
            {
                return target;
            }
            if (nodesString.Contains(","))
            {
                var nameArray = nodesString.Split(new[] {','});
                for (int i = 0,len = nameArray.Length; i < len; i++)
                {
                    var result = target.FindTransform(nameArray[i]);
                    if (result != null)
                    {
                        return result;
                    }
                }
                return null;
            }
            return target.FindTransform(nodesString);
        }

        /// <summary>
        /// The child is created, attached and returned at once, before its prefab finishes loading.
        /// onLoaded runs later from the loader's completed event. Exceptions thrown by onLoaded are
        /// logged and not passed on.
        /// </summary>
        public static GameObject CreateChildFromAsset(this GameObject self, string name, string assetPath, Action<GameObject> onLoaded)
        {
            var child = self.CreateChild(name);
            PrefabLoader.Load(child, assetPath).completed += (loader =>
            {
                try
                {
                    if (onLoaded != null)
                    {
                        onLoaded(child);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            });
            return child;
        }

        /// <summary>
        /// self must not be null, because its transform is read directly. The GameObject overload
        /// instead accepts a null self and makes a root object.
        /// </summary>
        public static Transform CreateChild(this Component self, string name)
        {
            Transform child = new GameObject(name).transform;
            child.AttachTo(self.transform);
            return child;
        }

        public static GameObject CreateChild(this GameObject self, string name)
        {
            var child = new GameObject(name);
            child.AttachTo(self != null ? self.transform : null);
            return child;
        }

        public static Transform CreateRectChild(this Component self, string name)
        {
            Transform child = new GameObject(name).transform;
            // Added before attaching so Reset in AttachTo sees a RectTransform and stretches it to
            // fill the parent. The RectTransform takes the place of the Transform.
            child = child.AddComponent<RectTransform>();
            child.AttachTo(self.transform);
            return child;
        }

        /// <summary>
        /// A null self creates the object at the scene root, after the same stretch-to-fill Reset.
        /// </summary>
        public static GameObject CreateRectChild(this GameObject self, string name)
        {
            var child = new GameObject(name);
            child.AddComponent<RectTransform>();
            child.AttachTo(self != null ? self.transform : null);
            return child;
        }

        public static void Reset(this Component component)
        {
            component.gameObject.Reset();
        }
        /// <summary>
        /// This sets the local pose to identity: zero position, unit scale and no rotation. A
        /// RectTransform also gets anchors from (0,0) to (1,1), zero offsets and a centred pivot,
        /// so it exactly fills its parent.
        /// </summary>
        public static void Reset(this GameObject gameObject)
        {
            var trans = gameObject.transform;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            trans.localRotation = Quaternion.identity;
            var rect = trans as RectTransform;
            if (rect != null)
            {
                rect.anchorMax = Vector2.one;
                rect.anchorMin = Vector2.zero;
                rect.offsetMax = Vector2.zero;
                rect.offsetMin = Vector2.zero;
                rect.pivot = Vector2.one * 0.5f;
            }
        }

        /// <summary>
        /// The same value is applied to all three axes.
        /// </summary>
        public static void ScaleTo(this Component component, float uniScale)
        {
            component.transform.localScale = new Vector3(uniScale, uniScale, uniScale);
        }

        public static void ScaleTo(this GameObject gameObject, float uniScale)
        {
            gameObject.transform.localScale = new Vector3(uniScale, uniScale, uniScale);
        }

        /// <summary>
        /// Only the first Text found on this object or its children is changed. If there is none,
        /// nothing happens. GetComponentInChildren skips inactive objects by default, and the other
        /// single-component setters below follow the same rule.
        /// </summary>
        public static void SetText(this GameObject gameObject, int value)
        {
            Text text = gameObject.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = StringUtils.GetDigitString(value);
            }
        }

        public static void SetStringText(this GameObject gameObject, string value)
        {
            Text text = gameObject.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = value;
            }
        }

        public static void SetColor(this GameObject gameObject, Color c)
        {
            var text = gameObject.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.color = c;
            }
        }

        public static void SetTextFontSize(this GameObject gameObject, int fontSize)
        {
            Text text = gameObject.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.fontSize = fontSize;
            }
        }

        public static void SetSliderValue(this GameObject gameObject, float value)
        {
            Slider slider = gameObject.GetComponentInChildren<Slider>();
            if (slider != null)
            {
                slider.value = value;
            }
        }

        /// <summary>
        /// Only the first Animator found on this object or its children is played.
        /// </summary>
        public static void Play(this GameObject gameObject, string stateName, int layer)
        {
            var anim = gameObject.GetComponentInChildren<Animator>();
            if (anim != null)
            {
                anim.Play(stateName, layer);
            }
        }

        /// <summary>
        /// The state name is looked up in ObjectCaches by index. If no string is stored there, the
        /// call does nothing.
        /// </summary>
        public static void Play(this GameObject gameObject, int stateIndex, int layer)
        {
            var stateName = ObjectCaches.GetSharedObject<string>(stateIndex);
            if (stateName != null)
            {
                var anim = gameObject.GetComponentInChildren<Animator>();
                if (anim != null)
                {
                    anim.Play(stateName, layer);
                }
            }
        }

        /// <summary>
        /// Every legacy Animation component on this object and its active children crossfades to
        /// the looked-up state.
        /// </summary>
        public static void PlayAnimations(this GameObject gameObject, int stateIndex, int layer)
        {
            var stateName = ObjectCaches.GetSharedObject<string>(stateIndex);
            if (stateName != null)
            {
                var anims = gameObject.GetComponentsInChildren<Animation>();
                for (int i = 0, leng = anims.Length; i < leng; i++)
                {
                    anims[i].CrossFade(stateName);
                }
            }
        }

        public static bool SetSprite(this GameObject gameObject, string assetPath, Action callback)
        {
            if (assetPath != null)
            {
                Image image = gameObject.GetComponent<Image>();
                if (image != null)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool SetSprite(this Component component, string assetPath, Action callback)
        {
            return SetSprite(component.gameObject, assetPath, callback);
        }

        public static bool SetSprite(this GameObject gameObject, string assetPath)
        {
            if (assetPath != null)
            {
                Image image = gameObject.GetComponent<Image>();
                if (image != null)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool SetSprite(this Component component, string assetPath)
        {
            return SetSprite(component.gameObject, assetPath, null);
        }

        /// <summary>
        /// This returns false for a null or destroyed object, and also when bParticleSystems is
        /// false. Otherwise it returns true only if at least one ParticleSystem was found.
        /// Stop(true) also stops child particle systems.
        /// </summary>
        public static bool SetActiveEx(this GameObject gameObject, bool bActive, bool bParticleSystems)
        {
            if (!gameObject)
            {
                return false;
            }

            gameObject.SetActive(bActive);
            if (bParticleSystems)
            {
                var particleSys = gameObject.GetComponentsInChildren<ParticleSystem>();
                int numSystems = particleSys.Length;
                if (bActive)
                {
                    for (int i = 0; i < numSystems; i++)
                    {
                        particleSys[i].Play();
                    }
                }
                else
                {
                    for (int i = 0; i < numSystems; i++)
                    {
                        particleSys[i].Stop(true);
                    }
                }
                return (numSystems != 0);
            }
            return false;
        }

        /// <summary>
        /// The walk starts at this object and climbs one parent per call, returning the first
        /// transform whose GameObject is on the layer. It returns null once it passes the root.
        /// </summary>
        public static Transform FindTransformWithLayerInParents(this Component com, int layer)
        {
            if (com.IsLayer(layer))
            {
                return com.transform;
            }
            Transform parent = com.transform.parent;
            return (!(parent != null) ? null : FindTransformWithLayerInParents(parent, layer));
        }

        public static Transform GetParent(this Component com)
        {
            return com.transform.parent;
        }

        public static int GetLayer(this Component com)
        {
            return com.gameObject.layer;
        }

        public static bool IsLayer(this Component com, int layer)
        {
            return com.gameObject.layer == layer;
        }

        /// <summary>
        /// The layer is applied recursively to this object and its whole subtree.
        /// </summary>
        public static void SetLayer(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            Transform transform = gameObject.transform;
            int numChildren = transform.childCount;
            for (int i = 0; i < numChildren; i++)
            {
                transform.GetChild(i).gameObject.SetLayer(layer);
            }
        }

        public static T AddComponent<T>(this Component self) where T:Component
        {
            return self.gameObject.AddComponent<T>();
        }

        public static Component AddComponent(this Component self, Type type)
        {
            return self.gameObject.AddComponent(type);
        }

        /// <summary>
        /// The child is found by the depth-first FindTransform, and only that node is asked for the
        /// component. The method returns null when the node or the component is missing.
        /// </summary>
        public static Component FindComponent(this Component self, string childName, Type comType) 
        {
            var target = self.FindTransform(childName);
            if (target != null)
            {
                return target.GetComponent(comType);
            }

            return null;
        }

        /// <summary>
        /// Only Renderer.enabled is toggled, on this object and its active children. The objects
        /// stay active, so their scripts and colliders keep running.
        /// </summary>
        public static void SetVisible(this GameObject gameObject, bool bVisible)
        {
            var renderers = gameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0, length = renderers.Length; i < length; ++i)
            {
                renderers[i].enabled = bVisible;
            }
        }

        public static void SetVisible(this Component self, bool bVisible)
        {
            self.gameObject.SetVisible(bVisible);
        }

        public static void SetActive(this Component self, bool bActive)
        {
            self.gameObject.SetActive(bActive);
        }

        /// <summary>
        /// SetParent keeps the world pose, but Reset then overwrites the local pose, so the object
        /// ends at the parent's origin with identity rotation and scale. A null parent moves it to
        /// the scene root at the world origin.
        /// </summary>
        public static void AttachTo(this Component self, Component parent) 
        {
            var transform = self.transform;
            transform.SetParent(parent != null ? parent.transform : null);
            transform.Reset();
        }

        public static void AttachTo(this Component self, GameObject parent)
        {
            var transform = self.transform;
            transform.SetParent(parent != null ? parent.transform : null);
            transform.Reset();
        }

        /// <summary>
        /// Both GameObject overloads forward to the Component overload through transform, so they
        /// also Reset.
        /// </summary>
        public static void AttachTo(this GameObject self, Component parent)
        {
            self.transform.AttachTo(parent != null ? parent.transform : null);
        }

        public static void AttachTo(this GameObject self, GameObject parent)
        {
            self.transform.AttachTo(parent != null ? parent.transform : null);
        }

        /// <summary>
        /// Nothing happens if either side is null or destroyed. Unlike AttachTo, the world pose is
        /// kept and nothing is reset.
        /// </summary>
        public static void SetParent(this GameObject self, Component parent)
        {
            if (!self || !parent)
            {
                return;
            }
            self.transform.SetParent(parent != null ? parent.transform : null);
        }

        public static void SetParent(this GameObject self, GameObject parent)
        {
            if (!self || !parent)
            {
                return;
            }
            self.transform.SetParent(parent != null ? parent.transform : null);
        }
    }
}
