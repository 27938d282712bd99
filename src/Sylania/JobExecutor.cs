/*
 * Runs work on a MonoBehaviour host's coroutines in two ways. Invoke runs an action at once on the
 * thread that built the executor and queues it from any other thread; a coroutine started in the
 * constructor drains that queue once per frame. CreateAsyncEventHandler wraps an event handler so
 * each raise goes through Invoke. CreateJob appends enumerators to a list that a second coroutine
 * runs one at a time, started on demand. That coroutine stops itself when the list empties, and
 * the next CreateJob restarts it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Sylania
{
    public class JobExecutor
    {
        private readonly LinkedList<IEnumerator> _jobs = new LinkedList<IEnumerator>();
        private readonly List<Action> _asyncCalls = new List<Action>(10);
        private MonoBehaviour _host;
        private Coroutine _self;
        private int _mainThreadId;
        public JobExecutor(MonoBehaviour host)
        {
            // The creating thread is taken as the main thread, so Invoke runs actions directly
            // only on the thread that constructed the executor.
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            _host = host;
            // This coroutine is not stored in _self, so Stop does not halt it and queued actions
            // keep draining.
            _host.StartCoroutine(_UpdateAsyncTask());
        }
        private IEnumerator _UpdateAsyncTask()
        {
            while (true)
            {
                // Count is read without the lock as a per-frame check; the lock is taken only when
                // actions are waiting.
                if (_asyncCalls.Count > 0)
                {
                    lock (_asyncCalls)
                    {
                        while (_asyncCalls.Count > 0)
                        {
                            // Drains from the front, so actions run in the order they were queued.
                            Action action = _asyncCalls[0];
                            _asyncCalls.RemoveAt(0);
                            // Actions run while the lock is held, so a worker calling Invoke
                            // blocks until the whole batch finishes. What one throws is logged,
                            // and the actions behind it still run.
                            try
                            {
                                action();
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                            }
                        }
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// 用来处理事件的线程问题：线程A产生事件，线程B处理事件
        /// </summary>
        public EventHandler<TEventArgs> CreateAsyncEventHandler<TEventArgs>(EventHandler<TEventArgs> handler) where TEventArgs : EventArgs
        {
            // The returned handler can be raised from any thread. The wrapped handler then runs
            // with the same sender and args, right away on the main thread, otherwise on a later
            // frame.
            return (sender, args) =>
            {
                Invoke(() =>
                {
                    handler(sender, args);
                });
            };
        }

        /// <summary>
        /// 在当前执行环境执行(如果是主线程,直接执行,否则WaitNextFrame执行)
        /// </summary>
        public void Invoke(Action action)
        {
            if (Thread.CurrentThread.ManagedThreadId != _mainThreadId)
            {
                lock (_asyncCalls)
                {
                    _asyncCalls.Add(action);
                }
            }
            else
            {
                action();
            }
        }
        /// <summary>
        /// Stop ends only the job runner. Jobs left in _jobs stay queued, and a later CreateJob
        /// starts the runner again.
        /// </summary>
        public void Stop()
        {
            if (_self != null)
            {
                _host.StopCoroutine(_self);
                _self = null;
            }
        }

        public void StartCoroutine(IEnumerator job)
        {
            // Passes straight through to the host; the coroutine is neither queued nor tracked, so
            // Stop does not affect it.
            _host.StartCoroutine(job);
        }

        private void SetUpdate()
        {
            // Starts the runner only if none is running, so many CreateJob calls share one
            // coroutine.
            if (_self == null)
            {
                _self = _host.StartCoroutine(_OnUpdateJobs());
            }
        }

        public void CreateJob(IEnumerator job)
        {
            _jobs.AddLast(job);
            SetUpdate();
        }

        public void CreateJob(Action callback)
        {
            CreateJob(_CreateJob(callback));
        }

        /// <summary>
        /// The callback runs on the job's first MoveNext, so a job made from an Action finishes in
        /// a single step.
        /// </summary>
        private static IEnumerator _CreateJob(Action callback)
        {
            callback();
            yield break;
        }

        private IEnumerator _OnUpdateJobs()
        {
            while (true)
            {
                // Yields before taking a job, so a job created this frame starts on the next frame
                // at the earliest.
                yield return null;
                var node = _jobs.First;
                if (node != null)
                {
                    var job = node.Value;
                    _jobs.RemoveFirst();
                    // A job runs until its enumerator ends or throws, one step per frame; jobs
                    // behind it wait for it to finish. What it throws is logged.
                    while (true)
                    {
                        try
                        {
                            if (!job.MoveNext())
                                break;
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                            break;
                        }
                        yield return null;
                    }
                }
                else
                {
                    // Clearing _self lets the next CreateJob start a fresh runner.
                    _self = null;
                    break;
                }
            }
        }
    }
}
