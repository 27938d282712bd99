// Stand-in for UnityFS's JobScheduler: actions posted from any thread run on the main thread in a
// later frame.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace UnityFS
{
    public class JobScheduler : MonoBehaviour
    {
        private static readonly ConcurrentQueue<Action> _actions = new ConcurrentQueue<Action>();
        private static JobScheduler _instance;

        /// <summary>Makes the object that runs the posted actions; call it on the main thread.</summary>
        public static void Initialize()
        {
            if (_instance == null)
            {
                var go = new GameObject("[JobScheduler]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<JobScheduler>();
            }
        }

        public static void DispatchMain(Action action)
        {
            _actions.Enqueue(action);
        }

        private void Update()
        {
            int count = _actions.Count;
            for (int i = 0; i < count && _actions.TryDequeue(out var action); i++)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
