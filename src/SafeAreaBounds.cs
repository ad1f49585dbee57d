/*
 * Pulls this object's RectTransform anchors inside the screen safe area once, in Awake; later
 * screen or orientation changes are not applied.
 */
using UnityEngine;

//============================
// Safe Area Boundary
// Safe Areaの領域内に, 指定したRectTransformの範囲を押し込める
//============================

/// <summary>
/// Safe Areaの領域を外側に広げるのではなく、オブジェクトのアンカー座標の方を押し込める
/// </summary>
public class SafeAreaBounds : MonoBehaviour
{
    RectTransform target;

    void Awake()
    {
        this.target = GetComponent<RectTransform>();
        this.ApplySafeArea();
    }

    // Safe Areaがモバイルのノッチなどに引っかからないよう, 領域内に収める
    void ApplySafeArea()
    {
        var safeAreaRect = Screen.safeArea;
        var min = safeAreaRect.position;
        var max = safeAreaRect.position + safeAreaRect.size;
        // Dividing by the screen size turns the pixel safe area into 0–1 anchor space. With width
        // 1000 and a safe area from x 50 to 950, min.x is 0.05 and max.x is 0.95.
        min.x /= Screen.width;
        min.y /= Screen.height;
        max.x /= Screen.width;
        max.y /= Screen.height;

        // Clamping moves only anchors that lie outside the safe area: an anchorMin.x of 0 becomes
        // 0.05, while 0.5 stays.
        this.target.anchorMin = new Vector2(Mathf.Clamp(target.anchorMin.x, min.x, max.x),
            Mathf.Clamp(target.anchorMin.y, min.y, max.y));
        this.target.anchorMax = new Vector2(Mathf.Clamp(target.anchorMax.x, min.x, max.x),
            Mathf.Clamp(target.anchorMax.y, min.y, max.y));
    }
}
