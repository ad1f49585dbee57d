// Stand-in for the Unity engine's player loop: life cycle, coroutines, yield instructions and simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The frame loop the host and the tests drive.</summary>
    public static class Engine
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        internal static bool suspended;

        /// <summary>Runs one frame: scene loads, Start, Update, coroutines, LateUpdate, delayed work.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            SceneManager.RunPending();
            // No FixedUpdate, OnGUI or rendering step runs in this loop, unlike Unity's player
            // loop.
            foreach (var b in behaviours.ToArray())
                if (b && !started.Contains(b) && b.isActiveAndEnabled)
                {
                    started.Add(b);
                    Call(b, "Start");
                }
            foreach (var b in behaviours.ToArray())
                if (b && started.Contains(b) && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var c in coroutines.ToArray()) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var b in behaviours.ToArray())
                if (b && started.Contains(b) && b.isActiveAndEnabled) Call(b, "LateUpdate");
            var due = later.Where(p => p.Key <= Time.time).ToList();
            foreach (var p in due) { later.Remove(p); p.Value(); }
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given simulated seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            var until = Time.time + seconds;
            do Frame(); while (Time.time < until);
        }

        internal static void Later(float delay, Action action) { later.Add(new KeyValuePair<float, Action>(Time.time + delay, action)); }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (!suspended && b.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void Removed(Component c, bool withObject = false)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            if (!withObject && b.isActiveAndEnabled && awoken.Contains(b)) Call(b, "OnDisable");
            if (awoken.Contains(b)) Call(b, "OnDestroy");
            StopCoroutines(b, x => true);
            behaviours.Remove(b);
            awoken.Remove(b);
            started.Remove(b);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (suspended) return;
            foreach (var c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || !b) continue;
                if (active) Activate(b);
                else
                {
                    if (b.enabled && awoken.Contains(b)) Call(b, "OnDisable");
                    StopCoroutines(b, x => true);
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        /// <summary>Awake and OnEnable for every behaviour of a tree that has become active (after a scene build).</summary>
        internal static void ActivateTree(GameObject go)
        {
            if (go.activeInHierarchy) ActiveChanged(go, true);
        }

        static void Activate(MonoBehaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (awoken.Add(b)) Call(b, "Awake");
            if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour behaviour, bool value)
        {
            var b = behaviour as MonoBehaviour;
            if (b == null || suspended || !awoken.Contains(b)) return;
            Call(b, value ? "OnEnable" : "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) return m;
            }
            return null;
        }

        static void Call(MonoBehaviour b, string name) { Invoke(b, name, null); }

        /// <summary>Calls a method by name as Unity's messages do; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Invoke(MonoBehaviour b, string name, object value)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return false;
            try
            {
                var args = m.GetParameters().Length == 0 ? null : new[] { value };
                var result = m.Invoke(b, args);
                if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == owner && which(c)) c.done = true;
        }
    }

    public class YieldInstruction { }
    /// <summary>
    /// Here this resumes on the next frame like yield return null, while Unity resumes it at the
    /// end of the current frame, after rendering.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is only 0 or 1, while Unity reports values in between as an operation
        /// loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        int resume_frame;
        float resume_time;
        internal bool done;
        internal string method;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
        internal bool Holds(IEnumerator routine) { return stack.Contains(routine); }
        internal void Stop() { done = true; }

        bool Ready()
        {
            if (Time.frameCount < resume_frame || Time.time < resume_time) return false;
            if (waiting is Coroutine) return ((Coroutine)waiting).done;
            if (waiting is AsyncOperation) return ((AsyncOperation)waiting).isDone;
            if (waiting is CustomYieldInstruction) return !((CustomYieldInstruction)waiting).keepWaiting;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
                var top = stack.Peek();
                bool moved;
                try
                {
                    if (!Ready()) return;
                    waiting = null;
                    moved = top.MoveNext();
                }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { stack.Push((IEnumerator)y); continue; }
                waiting = y;
                resume_frame = Time.frameCount + 1;
                resume_time = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
                if (y is Coroutine || y is AsyncOperation || y is CustomYieldInstruction) resume_frame = 0;
                return;
            }
        }
    }

    public static class Time
    {
        /// <summary>The fixed step every frame advances simulated time by.</summary>
        public const float step = 1f / 30f;
        static float level_load_time;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Every frame here lasts exactly step seconds scaled by timeScale, while Unity measures
        /// the real time each frame took.
        /// </summary>
        public static float deltaTime { get { return step * timeScale; } }
        /// <summary>
        /// This follows the simulated frames rather than the wall clock, unlike Unity's
        /// realtimeSinceStartup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - level_load_time; } }
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += step;
        }
        internal static void LevelLoaded() { level_load_time = time; }
    }
}
