/*
 * Adds up mouse-axis deltas while this object is dragged and sets drag_target's local rotation to
 * pitch y*speed and yaw x*speed.
 */
using UnityEngine;

public class DrugObjectRotation : MonoBehaviour
{
    public GameObject drag_target;
    public float speed;
    float x, y;

    void OnMouseDrag()
    {
        x -= Input.GetAxis("Mouse X");
        y += Input.GetAxis("Mouse Y");
        drag_target.transform.localRotation = Quaternion.Euler(y * speed, x * speed, 0f);
    }
}
