/*
 * Small extension helpers: changing only a colour's alpha, collecting a component from direct
 * children, and an in-order comparison of int lists, which InputSt04 uses for its answer check.
 */
using System.Collections.Generic;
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

    // Colorの拡張(透明度を変えた色を返す)
    public static Color SetColor(this Color _this, float arg_alpha)
    {
        return new Color(_this.r, _this.g, _this.b, arg_alpha);
    }

    // 直下の子(孫は含まない)のコンポーネントを取得
    public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform _this) where T : Component
    {
        List<T> children = new List<T>();
        // Iterating a Transform yields only its direct children. GetComponent takes the first
        // matching component on each child, and children without one are skipped.
        foreach (Transform child in _this)
        {
            T component = child.GetComponent<T>();
            if (component != null) children.Add(component);
        }
        return children;
    }

    // 二つのリストが同じ値を同じ順番で持つか
    public static bool ListEqual(this List<int> _this, List<int> other)
    {
        // Lists of different lengths are unequal, and two empty lists are equal. A null list
        // throws when its Count is read.
        if (_this.Count != other.Count) return false;
        for (int i = 0; i < _this.Count; i++)
        {
            if (_this[i] != other[i]) return false;
        }
        return true;
    }
}
