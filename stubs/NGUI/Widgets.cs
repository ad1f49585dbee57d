// Stand-in for NGUI's widgets: they hold their values and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
}

public class UITexture : UIWidget
{
}
