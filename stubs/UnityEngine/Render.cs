// Stand-in for Unity's drawn components: they hold their values and draw nothing.
using System.Linq;
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; } = new Material();
        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material { get { return own ?? (own = sharedMaterial = new Material(sharedMaterial)); } set { own = sharedMaterial = value; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Sprite : Object { }

    /// <summary>Holds its properties by name: floats, colours, textures and texture offsets.</summary>
    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { foreach (var p in source.values) values[p.Key] = p.Value; name = source.name; }
        T Get<T>(string key) { object v; return values.TryGetValue(key, out v) ? (T)v : default(T); }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetFloat(string key, float value) { values[key] = value; }
        public float GetFloat(string key) { return Get<float>(key); }
        public void SetColor(string key, Color value) { values[key] = value; }
        public void SetTexture(string key, Texture value) { values[key] = value; }
        public Texture GetTexture(string key) { return Get<Texture>(key); }
        public void SetTextureOffset(string key, Vector2 value) { values[key + "_ST"] = value; }
        public Vector2 GetTextureOffset(string key) { return Get<Vector2>(key + "_ST"); }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for.</summary>
        internal string state;
        /// <summary>
        /// Only records the name; Unity also starts playing that state.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = Vector2.zero;
        public Vector2 anchorMax { get; set; } = Vector2.one;
        public Vector2 sizeDelta { get; set; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        /// <summary>
        /// Does nothing here; Unity updates the content of all canvases at once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        /// <summary>The stand-in phone's notch and home bar take 80 px at the top and 40 at the bottom.</summary>
        public static Rect safeArea { get { return new Rect(0, 40, width, height - 120); } }
    }

    /// <summary>An orthographic camera at its transform, one world unit a hundred pixels.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera") ?? FindObjectOfType<Camera>(); } }
        public float orthographicSize { get; set; } = 6.4f;
        /// <summary>
        /// Only the camera's position is used; its rotation is ignored, unlike Unity, which maps
        /// points through the camera's full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var unit = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var unit = orthographicSize * 2 / Screen.height;
            var d = p - transform.position;
            return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
        }
    }
}
