/*
 * Counts references to a C# object by hand. Each instance starts at one reference and takes a
 * sequential id from a static counter. retain and release move the count, and the release that
 * brings it to exactly zero runs the onRelease override and then the optional _onReleaseCb
 * callback.
 */
using System;

namespace MonoScript.selneRo.Common
{
    /// <summary>
    ///   <para>C#内侧的RefCounted主要是为了对C#对象的引用计数</para>
    /// </summary>
    public class RefCountedInner
    {
        protected int _id;
        protected int _refCount = 1;

        /// <summary>
        /// Shared by all instances and incremented before use, so the first id handed out is 1.
        /// </summary>
        private static int _idgen;

        public Action _onReleaseCb;

        public RefCountedInner()
        {
            _id = ++_idgen;
        }
        /// <summary>
        ///   <para>当前id</para>
        /// </summary>
        public int id
        {
            get { return _id; }
        }
        /// <summary>
        ///   <para>引用计数</para>
        /// </summary>
        public int refCount
        {
            get { return _refCount; }
        }
        /// <summary>
        ///   <para>直接设置refCount</para>
        /// </summary>
        public void setRefCount(int nRef)
        {
            _refCount = nRef;
        }
        /// <summary>
        ///   <para>增加引用计数</para>
        /// </summary>
        public void retain()
        {
            _refCount++;
        }
        /// <summary>
        ///   <para>释放引用计数(当refCount变为0时调用onRelease清除资源)</para>
        /// </summary>
        public void release()
        {
            _refCount--;
            // Only the step from 1 to exactly 0 triggers cleanup. A count that is already 0 or
            // below and goes further down runs nothing. So does a count set to 0 through
            // setRefCount.
            if (_refCount == 0)
            {
                onRelease();

                // Runs after onRelease, and only when a callback has been assigned.
                _onReleaseCb?.Invoke();

            }
        }
        /// <summary>
        ///   <para>释放回调(必须重写实现该方法以释放对象持有的所有内存)</para>
        /// </summary>
        protected virtual void onRelease()
        {

        }

    }
}
