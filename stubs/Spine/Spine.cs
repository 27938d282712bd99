// Stand-in for the Spine runtime's types that the generated bindings name. Nothing is drawn: a
// skeleton keeps its data, skin and bones.
using System.Collections.Generic;
using System.Linq;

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

        public Enumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        public struct Enumerator
        {
            private readonly ExposedList<T> _list;
            private int _index;

            internal Enumerator(ExposedList<T> list)
            {
                _list = list;
                _index = -1;
            }

            public T Current
            {
                get { return _list.Items[_index]; }
            }

            public bool MoveNext()
            {
                return _list != null && ++_index < _list.Count;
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

    public class TrackEntry
    {
    }

    public class Bone
    {
        public string name;
    }

    public class SkeletonData
    {
        public string name;
        public readonly ExposedList<Skin> skins = new ExposedList<Skin>();
        public readonly ExposedList<Bone> bones = new ExposedList<Bone>();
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

        public void SetSkin(Skin newSkin)
        {
            Skin = newSkin;
        }

        public void SetSkin(string skinName)
        {
            Skin = Data.skins.ToArray().FirstOrDefault(s => s.Name == skinName);
        }

        public void SetToSetupPose()
        {
        }

        public void SetSlotsToSetupPose()
        {
        }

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
