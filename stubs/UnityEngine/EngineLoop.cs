// Stand-in for the Unity engine's player loop. EngineLoop is not a Unity API: the host (the
// launcher or a test) drives frames through it. Time is simulated, a fixed step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        internal static readonly List<Action> afterFrame = new List<Action>();

        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, end of frame, then time moves on.</summary>
        public static void Frame()
        {
            // Unlike Unity's player loop, no FixedUpdate or OnGUI is sent; only Start, Update and
            // LateUpdate are.
            foreach (var b in Live())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.SendMessage("Start");
                }
                if (b.isActiveAndEnabled && !b.destroyed)
                {
                    b.SendMessage("Update");
                }
            }
            foreach (var b in Live())
            {
                foreach (var co in b.coroutines.ToList())
                {
                    if (!co.done && !co.atEndOfFrame && co.Ready())
                    {
                        co.Step();
                    }
                }
            }
            foreach (var b in Live())
            {
                b.SendMessage("LateUpdate");
            }
            var ends = endOfFrame.ToList();
            endOfFrame.Clear();
            foreach (var co in ends)
            {
                co.atEndOfFrame = false;
                if (!co.done)
                {
                    co.Step();
                }
            }
            // Objects destroyed during the frame are only removed now, after the end-of-frame
            // coroutines have run. Unity removes them before rendering, and so before
            // WaitForEndOfFrame resumes.
            var dead = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (var o in dead)
            {
                if (!o.destroyed)
                {
                    o.DestroyNow();
                }
            }
            var after = afterFrame.ToList();
            afterFrame.Clear();
            foreach (var action in after)
            {
                action();
            }
            Time.time += Time.deltaTime;
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Sends OnApplicationQuit, then destroys every object.</summary>
        public static void Quit()
        {
            foreach (var b in behaviours.ToList())
            {
                if (!b.destroyed)
                {
                    b.SendMessage("OnApplicationQuit");
                }
            }
            Reset();
        }

        /// <summary>Destroys every object, so that the next run starts from an empty scene.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null).ToList())
            {
                if (!go.destroyed)
                {
                    go.DestroyNow();
                }
            }
            behaviours.Clear();
            pendingDestroy.Clear();
            endOfFrame.Clear();
            afterFrame.Clear();
        }

        private static List<MonoBehaviour> Live()
        {
            return behaviours.Where(b => !b.destroyed && b.isActiveAndEnabled).ToList();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private Coroutine _waitFor;
        private float _resumeAt;
        internal bool done, atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal bool Ready()
        {
            return (_waitFor == null || _waitFor.done) && Time.time >= _resumeAt;
        }

        /// <summary>Runs the routine to its next yield; a yielded IEnumerator runs nested at once.</summary>
        internal void Step()
        {
            _waitFor = null;
            _resumeAt = 0;
            while (_stack.Count > 0 && !done)
            {
                var top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    // The engine logs the exception and ends only this coroutine.
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    case Coroutine other:
                        _waitFor = other;
                        break;
                    case WaitForSeconds w:
                        _resumeAt = Time.time + w.seconds;
                        break;
                    case WaitForEndOfFrame _:
                        atEndOfFrame = true;
                        EngineLoop.endOfFrame.Add(this);
                        break;
                }
                return;
            }
            done = true;
            _owner.coroutines.Remove(this);
        }
    }
}
