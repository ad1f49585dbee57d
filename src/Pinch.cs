/*
 * Turns a two-finger pinch into zoom_value within [-1, 1]. The finger spacing is stored when
 * either touch begins, and while both move the change in spacing divided by zoom_speed sets the
 * value, positive when spreading; it returns to 0 when either touch ends.
 */
using UnityEngine;

public class Pinch : MonoBehaviour
{
    public GameObject pinch_target;
    private float backdist;
    private float newdist;
    public float zoom_value;
    private float zoom_speed = 500;

    void Update()
    {
        if (Input.touchCount >= 2)
        {
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);

            if (t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)
            {
                backdist = Vector2.Distance(t1.position, t2.position);
            }
            else if (t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved)
            {
                newdist = Vector2.Distance(t1.position, t2.position);
                // Example: spacing grows from 200 to 450 px, giving (200 - 450) / 500 * -1 = 0.5;
                // growth of 600 px would clamp to 1.
                zoom_value = (backdist - newdist) / zoom_speed * -1;

                if (zoom_value >= 1)
                {
                    zoom_value = 1;
                }
                else if (zoom_value <= -1)
                {
                    zoom_value = -1;
                }
            }
            else if (t1.phase == TouchPhase.Ended || t2.phase == TouchPhase.Ended)
            {
                zoom_value = 0;
            }
        }
    }
}
