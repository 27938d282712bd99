using System.Collections;
using UnityEngine;

namespace Model
{
    /// <summary>
    /// Runs coroutines on an object of its own that outlives scene loads, so they go on when the
    /// object that started them is destroyed.
    /// </summary>
    public class CoroutineExecutor : MonoBehaviour
    {
        private static CoroutineExecutor _instance;

        public static Coroutine DoStartCoroutine(IEnumerator routine)
        {
            if (_instance == null)
            {
                var go = new GameObject("[CoroutineExecutor]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<CoroutineExecutor>();
            }
            return _instance.StartCoroutine(routine);
        }
    }
}
