// Stand-in for Unity's data services: PlayerPrefs, Application, Resources, JsonUtility, ScriptableObject, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            // Only OnEnable is called on the new object here, while Unity calls Awake and then
            // OnEnable.
            var m = type.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(so, null);
            return so;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        /// <summary>
        /// Here bytes are the UTF-8 encoding of text, while Unity gives the asset file's raw bytes,
        /// which need not be text.
        /// </summary>
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
    }

    public static class Resources
    {
        /// <summary>Resources/&lt;path&gt;.json into a new ScriptableObject, or Resources/&lt;path&gt;.txt as a TextAsset; null when absent.</summary>
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Without a type, only a .txt file is found here, as a TextAsset, while Unity's Load(path)
        /// returns an asset of any type at that path.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
        public static Object Load(string path, Type type)
        {
            var file = Path.Combine(Application.dataPath, "Resources", path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json"))
            {
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), so);
                so.name = Path.GetFileName(path);
                return so;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
                return new TextAsset { text = File.ReadAllText(file + ".txt"), name = Path.GetFileName(path) };
            return null;
        }
        /// <summary>
        /// Nothing is unloaded here and the operation is done at once, while in Unity it completes
        /// later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        /// <summary>GAME_DATA, or a folder under the system temp folder.</summary>
        internal static string DataFolder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        static string Folder(string name)
        {
            var dir = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(dir);
            return dir;
        }
        /// <summary>The build output, where StreamingAssets and Resources are copied.</summary>
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static NetworkReachability internetReachability
        {
            // Reachability here comes only from whether GAME_SERVER is set, not from the device's
            // network as in Unity.
            get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }
        /// <summary>The phone's language: GAME_LANGUAGE (a SystemLanguage name), Japanese when unset.</summary>
        public static SystemLanguage systemLanguage
        {
            get { var name = Environment.GetEnvironmentVariable("GAME_LANGUAGE"); return string.IsNullOrEmpty(name) ? SystemLanguage.Japanese : (SystemLanguage)Enum.Parse(typeof(SystemLanguage), name); }
        }
        /// <summary>
        /// Always Android here, whatever the machine, while Unity reports the platform the game
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// The address is only printed here, while Unity opens it in the browser or in the app that
        /// handles it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        /// <summary>
        /// Here Quit saves the preferences and prints but leaves the process running, while a Unity
        /// player shuts down.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); Console.WriteLine("Application.Quit"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.DataFolder, "playerprefs.txt"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        var key = Encoding.UTF8.GetString(Convert.FromBase64String(p[1]));
                        if (p[0] == "i") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                        else if (p[0] == "f") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                        else values[key] = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
                    }
                return values;
            }
        }
        static T Get<T>(string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int def = 0) { return Get(key, def); }
        public static float GetFloat(string key, float def = 0f) { return Get(key, def); }
        public static string GetString(string key, string def = "") { return Get(key, def); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        internal static IEnumerable<string> Keys { get { return Values.Keys.ToList(); } }
        internal static object Value(string key) { return Values[key]; }
        /// <summary>Writes every value to the data folder.</summary>
        public static void Save()
        {
            var lines = Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p.Key)) + "\t" +
                (p.Value is string ? Convert.ToBase64String(Encoding.UTF8.GetBytes((string)p.Value)) : Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath, lines);
        }
        /// <summary>Forgets the values in memory, so that the next read comes from the file (a restart).</summary>
        public static void Reload() { values = null; }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here, while in Unity it is true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Every Log overload here ignores the context object, which Unity uses to highlight that
        /// object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarningFormat(format, args); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { LogErrorFormat(format, args); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        /// <summary>
        /// The Draw methods do nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>JSON over the fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
    public static class JsonUtility
    {
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized && !f.Name.Contains("<"))
                        yield return f;
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            var o = type == typeof(string) ? "" : Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            var parsed = new Parser(json).Value() as Dictionary<string, object>;
            if (parsed == null) throw new ArgumentException("JSON parse error: not an object");
            Fill(target, parsed);
        }
        public static string ToJson(object obj) { return ToJson(obj, false); }
        /// <summary>
        /// prettyPrint is ignored here and the output is always compact, while Unity indents the
        /// JSON when it is true.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            var sb = new StringBuilder();
            Write(sb, obj);
            return sb.ToString();
        }

        static void Fill(object target, Dictionary<string, object> data)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                object v;
                if (!data.TryGetValue(f.Name, out v)) continue;
                var converted = Convert(v, f.FieldType, f.GetValue(target));
                if (converted != null || !f.FieldType.IsValueType) f.SetValue(target, converted);
            }
        }

        static object Convert(object v, Type t, object existing)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v as string ?? System.Convert.ToString(v, CultureInfo.InvariantCulture);
            if (t.IsEnum) return Enum.ToObject(t, System.Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if (t == typeof(bool)) return v is bool ? v : System.Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v is bool ? ((bool)v ? 1 : 0) : v, t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t) || t == typeof(object)) return existing;
            var items = v as List<object>;
            if (t.IsArray)
            {
                if (items == null) return existing;
                var arr = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], t.GetElementType(), null), i);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                if (items == null) return existing;
                var list = (IList)Activator.CreateInstance(t);
                var element = ElementType(t);
                foreach (var item in items) list.Add(Convert(item, element, null));
                return list;
            }
            var dict = v as Dictionary<string, object>;
            if (dict == null) return existing;
            var o = existing ?? Activator.CreateInstance(t, true);
            Fill(o, dict);
            return o;
        }

        static Type ElementType(Type listType)
        {
            for (var t = listType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return typeof(object);
        }

        static void Write(StringBuilder sb, object v)
        {
            if (v == null) { sb.Append("null"); return; }
            var t = v.GetType();
            if (v is string) { WriteString(sb, (string)v); return; }
            if (v is bool) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(System.Convert.ToInt64(v)); return; }
            if (t.IsPrimitive || v is decimal) { sb.Append(System.Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (v is Object && !(v is ScriptableObject && sb.Length == 0)) { sb.Append("{}"); return; }
            if (v is IList)
            {
                sb.Append('[');
                var first = true;
                foreach (var item in (IList)v) { if (!first) sb.Append(','); first = false; Write(sb, item); }
                sb.Append(']');
                return;
            }
            sb.Append('{');
            var comma = false;
            foreach (var f in SerializedFields(t))
            {
                if (f.FieldType == typeof(object)) continue;
                if (comma) sb.Append(',');
                comma = true;
                WriteString(sb, f.Name);
                sb.Append(':');
                Write(sb, f.GetValue(v));
            }
            sb.Append('}');
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (var ch in s)
            {
                if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch == '\n') sb.Append("\\n");
                else if (ch == '\r') sb.Append("\\r");
                else if (ch == '\t') sb.Append("\\t");
                else if (ch < ' ') sb.AppendFormat("\\u{0:x4}", (int)ch);
                else sb.Append(ch);
            }
            sb.Append('"');
        }

        sealed class Parser
        {
            readonly string s;
            int i;
            public Parser(string s) { this.s = s; }
            void Skip() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
            char Next() { Skip(); if (i >= s.Length) throw new ArgumentException("JSON parse error: unexpected end"); return s[i]; }
            void Expect(char c) { if (Next() != c) throw new ArgumentException("JSON parse error at " + i + ": expected " + c); i++; }

            public object Value()
            {
                var c = Next();
                if (c == '{')
                {
                    i++;
                    var d = new Dictionary<string, object>();
                    if (Next() == '}') { i++; return d; }
                    while (true)
                    {
                        var key = String();
                        Expect(':');
                        d[key] = Value();
                        if (Next() == ',') { i++; continue; }
                        Expect('}');
                        return d;
                    }
                }
                if (c == '[')
                {
                    i++;
                    var l = new List<object>();
                    if (Next() == ']') { i++; return l; }
                    while (true)
                    {
                        l.Add(Value());
                        if (Next() == ',') { i++; continue; }
                        Expect(']');
                        return l;
                    }
                }
                if (c == '"') return String();
                if (s.Substring(i).StartsWith("true")) { i += 4; return true; }
                if (s.Substring(i).StartsWith("false")) { i += 5; return false; }
                if (s.Substring(i).StartsWith("null")) { i += 4; return null; }
                int start = i;
                while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
                if (start == i) throw new ArgumentException("JSON parse error at " + i);
                return double.Parse(s.Substring(start, i - start), CultureInfo.InvariantCulture);
            }

            string String()
            {
                Expect('"');
                var sb = new StringBuilder();
                while (s[i] != '"')
                {
                    var ch = s[i++];
                    if (ch != '\\') { sb.Append(ch); continue; }
                    ch = s[i++];
                    if (ch == 'n') sb.Append('\n');
                    else if (ch == 'r') sb.Append('\r');
                    else if (ch == 't') sb.Append('\t');
                    else if (ch == 'b') sb.Append('\b');
                    else if (ch == 'f') sb.Append('\f');
                    else if (ch == 'u') { sb.Append((char)System.Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; }
                    else sb.Append(ch);
                }
                i++;
                return sb.ToString();
            }
        }
    }
}
