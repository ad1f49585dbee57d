/*
 * Runs actions posted from any thread on Unity's main thread during Update. Initialize creates a
 * GameObject whose Awake registers the single instance that survives scene loads. Callers then
 * post through Instance.PostOnMainThread. The static queue is locked both when actions are added
 * and when they are drained.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DravoLix.Common
{
    internal class ZalvizaAdMainThreadManager : MonoBehaviour
    {
        static private readonly Queue<Action> s_ActionQueue = new Queue<Action>();
        private static ZalvizaAdMainThreadManager s_Instance = null;

        /// <summary>
        /// Null until Initialize has run, and null again after the live instance is destroyed.
        /// </summary>
        internal static ZalvizaAdMainThreadManager Instance { get { return s_Instance; } }

        private ZalvizaAdMainThreadManager() { }

        void Awake()
        {
            if (null == s_Instance)
            {
                s_Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // A second copy destroys itself, so only one component drains the shared queue.
                Destroy(gameObject);
            }
        }

        void Start()
        {
        }

        void Update()
        {
            lock (s_ActionQueue)
            {
                // Actions run while the lock is held. C# locks are reentrant, so an action that
                // posts from here adds to the queue and runs in this same loop. Other threads
                // block until the drain ends.
                while (0 < s_ActionQueue.Count)
                {
                    s_ActionQueue.Dequeue()();
                }
            }
        }

        private void OnDestroy()
        {
            // Clearing the instance lets Initialize create a new one; a destroyed duplicate
            // leaves the live one in place.
            if (s_Instance == this) s_Instance = null;
        }

        internal static void Initialize()
        {
            if (null == s_Instance)
            {
                GameObject go = new GameObject("ZalvizaAdMainThreadManager");
                go.AddComponent<ZalvizaAdMainThreadManager>();
            }
        }

        internal void PostOnMainThread(Action action)
        {
            lock (s_ActionQueue)
            {
                s_ActionQueue.Enqueue(action);
            }
        }
    }
}
