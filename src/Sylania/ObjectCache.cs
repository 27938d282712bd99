/*
 * Holds objects in slot-indexed lists and hands out integer handles for them. ObjectCache stores
 * each object in a list slot and keeps freed slots in a stack, so Add reuses the most recently
 * freed slot before it grows the list. ObjectCaches keeps a static table of caches keyed by
 * sequential index. Index 0 is the shared cache built in the static constructor, and CreateCache
 * hands out 1, 2 and so on. Callers keep the cache index and the slot, and use both to get or
 * remove the object later.
 */
using System;
using System.Collections.Generic;

namespace Sylania
{
    public class ObjectCache
    {
        /// <summary>
        /// Both lists start with room for 512 entries and grow past that as needed.
        /// </summary>
        private List<object> _cached = new List<object>(512);
        private List<int> _freeslots = new List<int>(512);

        public ObjectCache()
        {

        }

        /// <summary>
        /// 对象添加到缓存列表里
        /// <para>返回槽位(slot)</para>
        /// <see cref="Remove"/>
        /// <see cref="Get"/>
        /// </summary>
        public int Add(object obj)
        {
            // Takes the last freed slot first, so freed slots are reused last-in, first-out.
            // Freeing 3 and then 7 means the next two Adds return 7, then 3.
            int idx = _freeslots.Count - 1;
            if (idx >= 0)
            {
                int slot = _freeslots[idx];
                _freeslots.RemoveAt(idx);
                _cached[slot] = obj;
                return slot;
            }
            else
            {
                // With no free slot the list grows, and the new slot is its last index, e.g. 0 for
                // the first object.
                _cached.Add(obj);
                return _cached.Count - 1;
            }
        }
        /// <summary>
        /// 通过slot(关键字)删除一个对象
        /// <see cref="Add"/>
        /// <see cref="Get"/>
        /// </summary>
        public bool Remove(int freeslot)
        {
            // The slot is not range-checked here; an index outside the list throws from the list
            // indexer.
            object obj = _cached[freeslot];
            _cached[freeslot] = null;
            _freeslots.Add(freeslot);
            // The result tells whether the slot held an object before it was cleared.
            return obj != null;
        }
        /// <summary>
        /// 通过slot(关键字)获取一个对象
        /// <see cref="Add"/>
        /// <see cref="Remove"/>
        /// </summary>
        public object Get(int slot)
        {
            // Get range-checks and returns null for a slot outside the list; a cleared slot also
            // gives null.
            if (slot >= 0 && slot < _cached.Count)
            {
                return _cached[slot];
            }
            return null;
        }

        /// <summary>
        /// 通过slot(槽位/关键字)获取一个对象
        /// </summary>
        /// <typeparam name="T">一个类型</typeparam>
        /// <param name="slot">添加时返回的槽位</param>
        public T Get<T>(int slot) where T : class
        {
            if (slot >= 0 && slot < _cached.Count)
            {
                // as returns null when the stored object is not a T, so a wrong type looks the
                // same as an empty slot.
                return _cached[slot] as T;
            }
            return null;
        }
    }
    public static class ObjectCaches
    {
        /// <summary>
        /// The next index to hand out. It only increases, so an index freed by DestroyCache is
        /// never handed out again.
        /// </summary>
        private static int _index;
        private static Dictionary<int, ObjectCache> _caches;
        private static ObjectCache _shared;

        static ObjectCaches()
        {
            _caches = new Dictionary<int, ObjectCache>();
            _shared = new ObjectCache();
            // The shared cache takes index 0, so the index-based methods can also reach it with
            // cacheIndex 0.
            _caches[_index++] = _shared;
        }

        /// <summary>
        /// 创建一个缓存
        /// <para>返回索引/标识</para>
        /// </summary>
        public static int CreateCache()
        {
            ObjectCache cache = new ObjectCache();
            _caches[_index] = cache;
            
            // The post-increment returns the index just stored and moves the counter on.
            return _index++;
        }

        /// <summary>
        /// 通过索引/标识销毁缓存
        /// <see cref="CreateCache"/>
        /// </summary>
        public static bool DestroyCache(int cacheIndex)
        {
            // Index 0 can be removed here too, while the shared-object methods keep using _shared
            // directly.
            return _caches.Remove(cacheIndex);
        }
        /// <summary>
        /// 在共享缓存中添加对象
        /// <see cref="AddObject"/>
        /// </summary>
        public static int AddSharedObject(object obj)
        {
            return _shared.Add(obj);
        }
        /// <summary>
        /// 在指定的缓存里添加对象
        /// <see cref="AddSharedObject"/>
        /// </summary>
        public static object AddObject(int cacheIndex, object obj)
        {
            // Returns the slot boxed as an object, or null when no cache has that index.
            ObjectCache cache;
            if (_caches.TryGetValue(cacheIndex, out cache))
            {
                return cache.Add(obj);
            }
            return null;
        }
        

        /// <summary>
        /// 在共享缓存中移除对象
        /// <see cref="RemoveObject"/>
        /// </summary>
        public static bool RemoveSharedObject(int objectIndex)
        {
            return _shared.Remove(objectIndex);
        }

        /// <summary>
        /// 在指定的缓存里移除对象
        /// </summary>
        public static bool RemoveObject(int cacheIndex, int objectIndex)
        {
            ObjectCache cache;
            if (_caches.TryGetValue(cacheIndex, out cache))
            {
                return cache.Remove(objectIndex);
            }
            // An unknown cache index gives false, the same result as an empty slot.
            return false;
        }


        /// <summary>
        /// 在共享缓存中获得对象
        /// <see cref="GetObject"/>
        /// </summary>
        /// <typeparam name="T">一个类型</typeparam>
        /// <param name="objectIndex">AddSharedObject时返回的槽位</param>
        public static T GetSharedObject<T>(int objectIndex) where T : class
        {
            return _shared.Get<T>(objectIndex);
        }


        /// <summary>
        /// 在指定的缓存里获得对象
        /// </summary>
        /// <typeparam name="T">一个类型</typeparam>
        /// <param name="cacheIndex">CreateCache时返回的标识</param>
        /// <param name="objectIndex">AddObject时返回的槽位</param>
        public static T GetObject<T>(int cacheIndex, int objectIndex) where T : class
        {
            ObjectCache cache;
            if (_caches.TryGetValue(cacheIndex, out cache))
            {
                return cache.Get<T>(objectIndex);
            }
            return null;
        }
        /// <summary>
        /// 在共享缓存中获得对象(返回值未转型)
        /// <see cref="GetSharedObject"/>
        /// </summary>
        public static object GetSharedObject(int objectIndex)
        {
            return _shared.Get(objectIndex);
        }
        /// <summary>
        /// 在指定的缓存里获得对象(返回值未转型)
        /// <see cref="GetObject"/>
        /// </summary>
        public static object GetObject(int cacheIndex, int objectIndex)
        {
            ObjectCache cache;
            if (_caches.TryGetValue(cacheIndex, out cache))
            {
                return cache.Get(objectIndex);
            }
            return null;
        }
    }
}
