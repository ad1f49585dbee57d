/*
 * Rotates roll_obj about its local X or Y axis while dragging, in proportion to the pointer's
 * offset from the press point, but only on frames where the pointer ray hits a collider tagged
 * "Touch".
 */
using UnityEngine;

public class DrugRoll : MonoBehaviour
{
    public enum Coordinate
    {
        X,
        Y,
        None
    }

    private Vector3 screenPoint;
    private Vector3 offset;
    public Coordinate Select_Axis;
    public GameObject roll_obj;
    public float move_speed;
        
    [SerializeField] float test_x;

    [SerializeField] float test_y;

    /// <summary>
    /// Stores the press position in screen pixels as screenPoint; drags measure their offset from
    /// it, so the offset covers the whole drag, not one frame.
    /// </summary>
    private void OnMouseDown()
    {
        // マウスの座標を格納しておく
        screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        offset = roll_obj.transform.localEulerAngles;

        // With no axis selected, a press sets world angles to (0, 0, z - 30) instead, and drags
        // rotate nothing.
        if(Select_Axis == Coordinate.None)
        {
            float z = roll_obj.transform.eulerAngles.z;
            roll_obj.transform.eulerAngles = new Vector3(0, 0, z - 30);
        }
    }

    private void OnMouseDrag()
    {
        var mp = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        // Rotate is relative and tm is the total offset since the press, so the turn per frame
        // grows with distance: 40 px right with move_speed 0.1 adds 4 degrees every frame.
        var tm = mp - screenPoint;

        var x = roll_obj.transform.localEulerAngles.x;
        var y = roll_obj.transform.localEulerAngles.y;
        var z = roll_obj.transform.localEulerAngles.z;

        ///タッチ対象がTouchタグのオブジェクトの場合
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (hit.collider.tag == "Touch")
            {
                if (Select_Axis == Coordinate.X)
                {
                    roll_obj.transform.Rotate(tm.x * move_speed, 0, 0);
                }
                else if (Select_Axis == Coordinate.Y)
                {
                    roll_obj.transform.Rotate(0, tm.y * move_speed, 0);
                }
            }

        }

    }
}
