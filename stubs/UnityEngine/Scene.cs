// Stand-in for Unity's scene manager: a table of scene name -> root components, filled by the host, built as DESIGN.md lays out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneHandle
    {
        public string name;
        public bool loaded = true;
        public SceneHandle(string name) { this.name = name; }
    }

    public struct Scene
    {
        internal readonly SceneHandle handle;
        internal Scene(SceneHandle handle) { this.handle = handle; }
        public string name { get { return handle == null ? null : handle.name; } }
        public GameObject[] GetRootGameObjects()
        {
            var h = handle;
            // An unloaded scene gives an empty array here, where Unity throws an
            // ArgumentException.
            return GameObject.all.Where(g => g.transform.parent == null && g.scene_handle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene && ((Scene)o).handle == handle; }
        public override int GetHashCode() { return handle == null ? 0 : handle.GetHashCode(); }
    }

    public static class SceneManager
    {
        /// <summary>Scene name -> the root components its scene file would hold. Filled by the host.</summary>
        public static readonly Dictionary<string, Type[]> table = new Dictionary<string, Type[]>();
        /// <summary>Runs after a scene's objects are made and filled, before Awake (the host's `set` data).</summary>
        public static Action<Scene> beforeAwake;
        /// <summary>Runs for a component added to a placeholder after its scene's load, before its Awake (the host's `set` data).</summary>
        public static Action<Component> placeholderAdded;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static readonly SceneHandle DontDestroyScene = new SceneHandle("DontDestroyOnLoad");
        static readonly List<SceneHandle> loaded = new List<SceneHandle> { new SceneHandle("") };
        static readonly List<Action> pending = new List<Action>();
        internal static SceneHandle ActiveHandle = loaded[0];
        internal static SceneHandle Building;

        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(loaded[index]); }
        public static Scene GetActiveScene() { return new Scene(ActiveHandle); }

        public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (Check(name)) pending.Add(() => Load(name, mode));
        }
        public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            if (!Check(name)) return null;
            var op = new AsyncOperation();
            pending.Add(() => { Load(name, mode); op.isDone = true; });
            return op;
        }
        public static bool UnloadScene(string name)
        {
            var h = loaded.FirstOrDefault(x => x.name == name);
            if (h == null) return false;
            Unload(h);
            return true;
        }

        static bool Check(string name)
        {
            if (table.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void RunPending()
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var a in now) a();
        }

        static void Unload(SceneHandle h)
        {
            foreach (var go in new Scene(h).GetRootGameObjects()) go.DestroyNow();
            h.loaded = false;
            loaded.Remove(h);
            if (ActiveHandle == h) ActiveHandle = loaded.FirstOrDefault() ?? new SceneHandle("");
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var h in loaded.ToArray()) Unload(h);
            var scene = new SceneHandle(name);
            loaded.Add(scene);
            // Additive loads keep the active scene, as in Unity, except that the empty starting
            // scene always gives way to the new one.
            if (mode == LoadSceneMode.Single || ActiveHandle.name == "") ActiveHandle = scene;
            Building = scene;
            Engine.suspended = true;
            var roots = new List<GameObject>();
            try
            {
                // Unity reads a scene file here. This stub instead makes one placeholder root per
                // listed component type, named after the type.
                foreach (var type in table[name])
                {
                    var go = new GameObject(type.Name);
                    go.placeholder = true;
                    go.AddComponent(type);
                    roots.Add(go);
                }
                // Every scene file holds a main camera and the UI camera
                if (!roots.Any(g => g.Held<Camera>() != null))
                    foreach (var tag in new[] { "MainCamera", "UICamera" })
                        roots.Add(new GameObject(tag == "MainCamera" ? "Main Camera" : tag, typeof(Camera)) { tag = tag });
                // Filling runs once before beforeAwake and once after it, so objects the hook adds
                // are filled too. The shared done set skips objects already filled.
                var filler = new Filler(scene);
                foreach (var go in roots) filler.FillTree(go);
                if (beforeAwake != null) beforeAwake(new Scene(scene));
                foreach (var go in new Scene(scene).GetRootGameObjects()) filler.FillTree(go);
            }
            finally
            {
                Engine.suspended = false;
                Building = null;
            }
            Time.LevelLoaded();
            foreach (var go in new Scene(scene).GetRootGameObjects()) Engine.ActivateTree(go);
            if (sceneLoaded != null) sceneLoaded(new Scene(scene), mode);
        }

        /// <summary>Fills the null serialized fields of an object made after its scene's load (a placeholder's added component, a host's list entry).</summary>
        internal static object Fill(object target, GameObject owner)
        {
            new Filler(owner.transform.root.gameObject.scene_handle).FillObject(target, owner, 0);
            return target;
        }

        /// <summary>Fills the null serialized fields of the scene's src/ components, as a scene file would hold them.</summary>
        sealed class Filler
        {
            readonly SceneHandle scene;
            readonly HashSet<object> done = new HashSet<object>();
            public Filler(SceneHandle scene) { this.scene = scene; }

            static bool IsGame(Type t) { return t.Assembly != typeof(Object).Assembly && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly; }

            public void FillTree(GameObject go)
            {
                foreach (var c in go.components.ToArray()) if (IsGame(c.GetType())) FillObject(c, go, 0);
                foreach (Transform child in go.transform) FillTree(child.gameObject);
            }

            internal void FillObject(object target, GameObject owner, int depth)
            {
                if (depth > 6 || !done.Add(target)) return;
                foreach (var f in JsonUtility.SerializedFields(target.GetType()))
                {
                    var v = f.GetValue(target);
                    var t = f.FieldType;
                    if (v == null) v = Make(t, f.Name, owner, depth);
                    else if (t.IsValueType && IsGame(t) && t.IsDefined(typeof(SerializableAttribute), false)) FillObject(v, owner, depth + 1);
                    if (v != null) f.SetValue(target, v);
                }
            }

            object Make(Type t, string field, GameObject owner, int depth)
            {
                if (t == typeof(string)) return "";
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (t == typeof(GameObject)) return Child(owner, field);
                if (t == typeof(Transform)) return Child(owner, field).transform;
                // Unity leaves an unassigned component reference null. Here a game component is
                // taken from any object of the scene if one exists. Otherwise it is made on a new
                // placeholder child named after the field, standing in for what the scene file
                // would link.
                if (typeof(Component).IsAssignableFrom(t))
                {
                    if (IsGame(t))
                    {
                        var existing = GameObject.all.Where(g => g.scene_handle == scene || g.transform.root.gameObject.scene_handle == scene)
                            .SelectMany(g => g.components).FirstOrDefault(c => t.IsInstanceOfType(c));
                        if (existing != null) return existing;
                        if (t.IsAbstract) return null;
                        var go = Child(owner, field);
                        var made = go.AddComponent(t);
                        FillObject(made, go, depth + 1);
                        return made;
                    }
                    if (t.IsAbstract) return null;
                    return Child(owner, field).AddComponent(t);
                }
                if (typeof(ScriptableObject).IsAssignableFrom(t))
                {
                    if (t.IsAbstract) return null;
                    var so = ScriptableObject.CreateInstance(t);
                    if (IsGame(t)) FillObject(so, owner, depth + 1);
                    return so;
                }
                if (t == typeof(Material)) return new Material();
                if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return null;
                if (typeof(IList).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var list = Activator.CreateInstance(t);
                    return list;
                }
                if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    var o = Activator.CreateInstance(t, true);
                    FillObject(o, owner, depth + 1);
                    return o;
                }
                return null;
            }

            static GameObject Child(GameObject owner, string field)
            {
                var go = new GameObject(field);
                go.placeholder = true;
                go.transform.SetParentQuiet(owner.transform);
                return go;
            }
        }
    }
}
