// Stand-in for NGUI's widgets, panel, input and camera: they hold their values and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color { get; set; } = Color.white;
    public override float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }
    public Pivot pivot { get; set; } = Pivot.Center;
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public int depth { get; set; }
    /// <summary>
    /// Empty body; NGUI's version snaps the widget to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text { get; set; } = "";
    public int fontSize { get; set; } = 16;
    public int spacingX { get; set; }
    public int spacingY { get; set; }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public Overflow overflowMethod { get; set; }
}

public class UISpriteData
{
    public string name;
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
    /// <summary>
    /// Never null, even for a name in no atlas; NGUI's returns null when the atlas lacks the
    /// sprite.
    /// </summary>
    public UISpriteData GetAtlasSprite() { return new UISpriteData { name = spriteName }; }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D { get; set; }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UIPanel : UIRect
{
    public int depth { get; set; }
}

/// <summary>A tap flips it (in a group, turns it on and the group's others off); each change runs onChange.</summary>
public class UIToggle : MonoBehaviour
{
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>
    /// A plain property: setting it from code runs no onChange and turns off no group member,
    /// unlike NGUI, whose setter goes through its change logic.
    /// </summary>
    public bool value { get; set; }

    void Start() { EventDelegate.Execute(onChange); }
    void OnClick() { Set(group == 0 ? !value : true); }
    void Set(bool state)
    {
        if (state == value) return;
        if (state && group != 0)
            foreach (var other in FindObjectsOfType<UIToggle>()) if (other != this && other.group == group) other.Set(false);
        value = state;
        EventDelegate.Execute(onChange);
    }
}

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UICamera : MonoBehaviour
{
    public static Vector2 lastTouchPosition { get { return Input.mousePosition; } }
    /// <summary>
    /// Always Camera.main here; NGUI gives the camera that sent the current event.
    /// </summary>
    public static Camera currentCamera { get { return Camera.main; } }
}

/// <summary>Drives the alpha of the widget or panel on its object from its own value.</summary>
public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;
    void LateUpdate()
    {
        var rect = gameObject.Held<UIRect>();
        if (rect != null) rect.alpha = alpha;
    }
}
