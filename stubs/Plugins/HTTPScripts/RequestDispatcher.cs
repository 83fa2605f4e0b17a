// Stands in for the HTTP library's main-thread hand-over: answers that came in on other threads reach their callbacks in the next Update.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace HTTPScripts
{
    public class RequestDispatcher : MonoBehaviour
    {
        private static RequestDispatcher _instance;
        private static readonly ConcurrentQueue<Action> answered = new ConcurrentQueue<Action>();

        public static void Enqueue(Action callback)
        {
            answered.Enqueue(callback);
        }

        public static void Ensure()
        {
            if (_instance == null)
            {
                GameObject holder = new GameObject("HTTPScripts.RequestDispatcher");
                DontDestroyOnLoad(holder);
                _instance = holder.AddComponent<RequestDispatcher>();
            }
        }

        void Update()
        {
            Action callback;
            while (answered.TryDequeue(out callback))
            {
                callback();
            }
        }
    }
}
