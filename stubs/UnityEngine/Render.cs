// Stand-in for Unity's drawn components: they hold their values and draw nothing.
using System.Linq;
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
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

    public class Material : Object { }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for.</summary>
        internal string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class RectTransform : Transform { }

    public class Canvas : Behaviour { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    /// <summary>An orthographic camera at its transform, one world unit a hundred pixels.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? FindObjectOfType<Camera>(); } }
        public float orthographicSize { get; set; } = 6.4f;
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
