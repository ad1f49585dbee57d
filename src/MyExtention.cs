using UnityEngine;

/// <summary>
/// ゲーム共通の拡張メソッド
/// </summary>
public static class MyExtention
{
    // SpriteRendererの拡張(透明度変更)
    public static void SetColor(this SpriteRenderer _this, float arg_alpha)
    {
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    }
}
