/*
 * Drags the object in the camera's depth plane with the mouse, keeping the grab point under the
 * cursor, and can clamp its local position into the box from limit_min to limit_max. OnMouseDown
 * records the screen depth and grab offset, and each OnMouseDrag call reuses them, so a drag
 * depends on the press coming first. With limits on, each axis moves only while its local
 * coordinate is inside the box plus a 0.01 margin, and OverReset then pulls any overshoot back
 * onto the box edge.
 */
using UnityEngine;

public class Drug : MonoBehaviour
{
    /// <summary>
    /// Screen-space position of the object at press time; its z (depth) is reused so the mouse maps
    /// back onto the same depth plane.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the object and the point under the cursor at press time, so the
    /// object does not jump to centre on the cursor.
    /// </summary>
    private Vector3 offset;
    public bool limit_on;
    /// <summary>
    /// The limits are compared with transform.localPosition, so they are in parent space, while the
    /// dragged target p is in world space.
    /// </summary>
    public Vector3 limit_min;
    public Vector3 limit_max;

    private void OnMouseDown()
    {
        // 自身のスクリーン座標を格納しておく
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        // 自身のオブジェクトの座標からマウスのワールド座標を引いて格納
        offset = transform.position - Camera.main.ScreenToWorldPoint
            (new Vector3(Input.mousePosition.x,
            Input.mousePosition.y, screenPoint.z));
    }

    private void OnMouseDrag()
    {
        // マウスのワールド座標を計算する
        var mp = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        // マウスの座標+オフセットを代入
        var p = Camera.main.ScreenToWorldPoint(mp) + offset;

        if(limit_on)
        {
            // The test uses the position before this frame's move, and the 0.01 margin lets an
            // object clamped exactly to an edge keep moving: with limit_max.x = 2 and x clamped to
            // 2, 2 <= 2.01 passes.
            if (transform.localPosition.x <= limit_max.x + 0.01f)
                if (transform.localPosition.x >= limit_min.x - 0.01f)
                    transform.position = new Vector3(p.x, transform.position.y, transform.position.z); // X軸を移動
            if (transform.localPosition.y <= limit_max.y + 0.01f)
                if (transform.localPosition.y >= limit_min.y - 0.01f)
                    transform.position = new Vector3(transform.position.x, p.y, transform.position.z); // Y軸を移動
            if (transform.localPosition.z <= limit_max.z + 0.01f)
                if (transform.localPosition.z >= limit_min.z - 0.01f)
                    transform.position = new Vector3(transform.position.x, transform.position.y, p.z); // Z軸を移動
            // One frame's move can overshoot the box, and this pulls the local coordinates back
            // inside.
            OverReset();
        }
        else
        {
            transform.position = p;
        }

    }

    /// <summary>
    /// Clamps each local axis on its own; if min exceeds max on an axis, the min check runs second
    /// and wins.
    /// </summary>
    private void OverReset()
    {
        if (transform.localPosition.x > limit_max.x)
            transform.localPosition = new Vector3(limit_max.x, transform.localPosition.y, transform.localPosition.z);
        if (transform.localPosition.x < limit_min.x)
            transform.localPosition = new Vector3(limit_min.x, transform.localPosition.y, transform.localPosition.z);
        if (transform.localPosition.y > limit_max.y)
            transform.localPosition = new Vector3(transform.localPosition.x, limit_max.y, transform.localPosition.z);
        if (transform.localPosition.y < limit_min.y)
            transform.localPosition = new Vector3(transform.localPosition.x, limit_min.y, transform.localPosition.z);
        if (transform.localPosition.z > limit_max.z)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, limit_max.z);
        if (transform.localPosition.z < limit_min.z)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, limit_min.z);
    }
}
