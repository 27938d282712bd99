// Stand-in for the Spine runtime: a small working replacement that reads the animations and their
// durations from a Spine skeleton JSON file and plays them on tracks against the frame loop,
// raising Complete when a track's animation ends. Nothing is drawn: a skeleton keeps its data,
// skin and bones.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
            {
                System.Array.Resize(ref Items, System.Math.Max(4, Count * 2));
            }
            Items[Count++] = item;
        }

        public T[] ToArray()
        {
            return Items.Take(Count).ToArray();
        }

        /// <summary>What the bindings make is a default enumerator, over no list.</summary>
        public struct Enumerator
        {
            public T Current
            {
                get { return default; }
            }

            public bool MoveNext()
            {
                return false;
            }
        }
    }

    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }

        public float Duration { get; set; }
    }

    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public enum MixBlend
    {
        Setup,
        First,
        Replace,
        Add,
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }

        public bool Loop { get; internal set; }

        /// <summary>Seconds played on the track.</summary>
        public float TrackTime { get; internal set; }

        public float MixTime { get; set; }

        public float MixDuration { get; set; }

        public MixBlend MixBlend { get; set; }
    }

    public class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData)
        {
            this.skeletonData = skeletonData;
        }

        public readonly SkeletonData skeletonData;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public AnimationStateData Data { get; }

        public event TrackEntryDelegate Complete;

        public TrackEntry GetCurrent(int trackIndex)
        {
            return _tracks.TryGetValue(trackIndex, out var entry) ? entry : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = Data.skeletonData.FindAnimation(animationName) ?? throw new System.ArgumentException("Animation not found: " + animationName);
            var entry = new TrackEntry { Animation = animation, Loop = loop };
            _tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Moves every track on; Complete is raised each time a track reaches its animation's end.</summary>
        public void Update(float delta)
        {
            foreach (var entry in _tracks.Values.ToList())
            {
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                if (!entry.Loop && before >= duration)
                {
                    continue;
                }
                entry.TrackTime += delta;
                if (delta > 0 && (duration <= 0 || (int)(entry.TrackTime / duration) > (int)(before / duration)))
                {
                    Complete?.Invoke(entry);
                }
            }
        }
    }

    public class Bone
    {
        public string name;
    }

    public class SkeletonData
    {
        public readonly ExposedList<Skin> skins = new ExposedList<Skin>();
        public readonly ExposedList<Bone> bones = new ExposedList<Bone>();
        public readonly ExposedList<Animation> animations = new ExposedList<Animation>();

        public Animation FindAnimation(string animationName)
        {
            return animations.ToArray().FirstOrDefault(a => a.Name == animationName);
        }

        /// <summary>
        /// Reads a skeleton JSON file: its bones, skins and animations; an animation lasts until its
        /// last key's "time".
        /// </summary>
        public static SkeletonData FromJson(string json)
        {
            var root = JsonDocument.Parse(json).RootElement;
            var data = new SkeletonData();
            if (root.TryGetProperty("bones", out var bones))
            {
                foreach (var bone in bones.EnumerateArray())
                {
                    data.bones.Add(new Bone { name = bone.GetProperty("name").GetString() });
                }
            }
            if (root.TryGetProperty("skins", out var skins))
            {
                foreach (var skin in skins.ValueKind == JsonValueKind.Array ? skins.EnumerateArray().Select(e => e.GetProperty("name").GetString()) : skins.EnumerateObject().Select(p => p.Name))
                {
                    data.skins.Add(new Skin(skin));
                }
            }
            if (root.TryGetProperty("animations", out var animations))
            {
                foreach (var a in animations.EnumerateObject())
                {
                    data.animations.Add(new Animation(a.Name, LastTime(a.Value)));
                }
            }
            return data;
        }

        private static float LastTime(JsonElement e)
        {
            float last = 0;
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (var p in e.EnumerateObject())
                {
                    last = System.Math.Max(last, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastTime(p.Value));
                }
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in e.EnumerateArray())
                {
                    last = System.Math.Max(last, LastTime(item));
                }
            }
            return last;
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }

        public Skin Skin { get; private set; }

        public Bone FindBone(string boneName)
        {
            return Data.bones.ToArray().FirstOrDefault(b => b.name == boneName);
        }

        /// <summary>
        /// Only the reference is kept; Spine's runtime also swaps in the new skin's attachments.
        /// </summary>
        public void SetSkin(Skin newSkin)
        {
            Skin = newSkin;
        }

        /// <summary>
        /// An unknown name leaves Skin null here, where Spine's runtime throws an
        /// ArgumentException.
        /// </summary>
        public void SetSkin(string skinName)
        {
            Skin = Data.skins.ToArray().FirstOrDefault(s => s.Name == skinName);
        }

        /// <summary>
        /// Empty here; Spine's runtime puts every bone and slot back to its setup pose.
        /// </summary>
        public void SetToSetupPose()
        {
        }

        public void SetSlotsToSetupPose()
        {
        }

        /// <summary>
        /// Empty here; Spine's runtime rebuilds the order in which bones and constraints are
        /// updated.
        /// </summary>
        public void UpdateCache()
        {
        }

        /// <summary>Nothing is drawn, so the bounds are empty.</summary>
        public void GetBounds(out float x, out float y, out float width, out float height, ref float[] vertexBuffer)
        {
            x = y = width = height = 0;
        }
    }
}

namespace Spine.Unity
{
    /// <summary>
    /// Plays the skeleton of the JSON file that skeletonJson names (a path under the Unity project
    /// root), against the frame loop.
    /// </summary>
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public string skeletonJson;
        public float timeScale = 1;
        public AnimationState state;

        public AnimationState AnimationState
        {
            get { return state; }
        }

        public Skeleton Skeleton { get; private set; }

        private void Awake()
        {
            var data = SkeletonData.FromJson(System.IO.File.ReadAllText(System.IO.Path.Combine(UnityEngine.Application.projectRoot, skeletonJson)));
            Skeleton = new Skeleton(data);
            state = new AnimationState(new AnimationStateData(data));
        }

        private void Update()
        {
            Update(UnityEngine.Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            state.Update(deltaTime * timeScale);
        }

        public void LateUpdate()
        {
        }
    }
}
