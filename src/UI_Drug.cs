/*
 * Drags a UI object to the last touch position as converted to world space by the UI camera, with
 * the same optional box clamp as Drug applied to local x and y. It keeps no grab offset, so the
 * object's position goes straight to the point under the touch.
 */
using UnityEngine;

public class UI_Drug : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public bool limit_on;
    public Vector2 limit_min;
    public Vector2 limit_max;

    private void OnPress()
    {
    }

    private void OnDrag()
    {
        // タッチ位置のワールド座標を計算する
        Vector2 mp = UICamera.lastTouchPosition;
        // The screen point has zero depth, and assigning a Vector2 to position also sets world z
        // to 0.
        Vector2 p = UICamera.currentCamera.ScreenToWorldPoint(mp);

        if (limit_on)
        {
            // Same rule as in Drug: each axis moves only while inside the limits plus a 0.01
            // margin.
            if (transform.localPosition.x <= limit_max.x + 0.01f)
                if (transform.localPosition.x >= limit_min.x - 0.01f)
                    transform.position = new Vector2(p.x, transform.position.y); // X軸を移動
            if (transform.localPosition.y <= limit_max.y + 0.01f)
                if (transform.localPosition.y >= limit_min.y - 0.01f)
                    transform.position = new Vector2(transform.position.x, p.y); // Y軸を移動
            OverReset();
        }
        else
        {
            transform.position = p;
        }

    }

    /// <summary>
    /// Clamps local x and y into the limits; assigning a Vector2 to localPosition also sets local z
    /// to 0.
    /// </summary>
    private void OverReset()
    {
        if (transform.localPosition.x > limit_max.x)
            transform.localPosition = new Vector2(limit_max.x, transform.localPosition.y);
        if (transform.localPosition.x < limit_min.x)
            transform.localPosition = new Vector2(limit_min.x, transform.localPosition.y);
        if (transform.localPosition.y > limit_max.y)
            transform.localPosition = new Vector2(transform.localPosition.x, limit_max.y);
        if (transform.localPosition.y < limit_min.y)
            transform.localPosition = new Vector2(transform.localPosition.x, limit_min.y);
    }
}
