/*
 * Extension methods for NGUI widgets that write a number into a label's text, replace or fade the
 * tint color of labels, sprites and textures, and show or hide a widget by toggling its whole
 * GameObject. Each method does a single assignment on the widget it extends, and no state is kept
 * between calls.
 */
using UnityEngine;

public static class NGUIExtention
{
	// UILabelの拡張(値をStringにして入れる)
	// 引数
	// value: 格納する値
	// format: String.Formatに指定できる書式
	public static void SetText(this UILabel _this, int value, string format = "")
	{
		// A null or empty format falls back to plain ToString in the current culture. Otherwise
		// the string is a numeric format: 1234 with "N0" gives "1,234" in an en-US culture.
		_this.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
	}

	// UILabelの拡張(値をStringにして入れる)
	// 引数
	// value: 格納する値
	// format: String.Formatに指定できる書式
	public static void SetText(this UILabel _this, decimal value, string format = "")
	{
		_this.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
	}

	// UILabelの拡張(値をStringにして入れる)
	// 引数
	// value: 格納する値
	// format: String.Formatに指定できる書式
	public static void SetText(this UILabel _this, float value, string format = "")
	{
		// Floats follow the same rule: 3.14159f with "F2" gives "3.14" in a culture that uses a
		// dot as the decimal separator.
		_this.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
	}

    // UITextureの拡張(アクティブの状態変更)
    public static void SetActive(this UITexture _this, bool active)
    {
        // This switches the GameObject that holds the texture, so every other component and child
        // on that object is shown or hidden with it.
        _this.gameObject.SetActive(active);
    }
    // UITextureの拡張(色変更)
    public static void SetColor(this UITexture _this,Color arg_color)
    {
        _this.color = arg_color;
    }
    // UITextureの拡張(透明度変更)
    public static void SetColor(this UITexture _this, float arg_alpha)
    {
        // Red, green and blue are kept and only alpha is replaced. Color is a struct, so a new
        // value is built and assigned back through the color property.
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    }

    // UISpriteの拡張(色変更)
    public static void SetColor(this UISprite _this,Color arg_color)
    {
        _this.color = arg_color;
    }
    // UISpriteの拡張(透明度変更)
    public static void SetColor(this UISprite _this,float arg_alpha)
    {
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    }
    // UISpriteの拡張(色・透明度変更)
    public static void SetColor(this UISprite _this,  Color arg_color,float arg_alpha)
    {
        // The alpha argument overrides arg_color's own alpha: Color.red with 0.5 gives (1, 0, 0,
        // 0.5).
        _this.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
    }

    // UILabelの拡張(色変更)
    public static void SetColor(this UILabel _this,Color arg_color)
    {
        _this.color = arg_color;
    }
    // UILabelの拡張(透明度変更)
    public static void SetColor(this UILabel _this, float arg_alpha)
    {
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    }
    // UILabelの拡張(色・透明度変更)
    public static void SetColor(this UILabel _this, Color arg_color, float arg_alpha)
    {
        _this.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
    }


    /// UISpriteの表示非表示変更
    public static void SetActive(this UISprite _this, bool arg_flag)
    {
        _this.gameObject.SetActive(arg_flag);
    }

    /// UILabelの表示非表示変更
    public static void SetActive(this UILabel _this, bool arg_flag)
    {
        _this.gameObject.SetActive(arg_flag);
    }
}
