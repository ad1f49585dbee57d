/*
 * Each Change_Rotation call steps roll_state cyclically through change_rotation and applies that
 * entry as local Euler angles to target_object, or to this object if none is set; starting at 0,
 * the first call applies entry 1.
 */
using UnityEngine;

public class ToggleRotation : MonoBehaviour
{
    public int roll_state { get; set; }
    public GameObject target_object;
    [SerializeField] private Vector3[] change_rotation;

    public void Change_Rotation()
    {
        if (roll_state == change_rotation.Length - 1)
        {
            roll_state = 0;
        }
        else
        {
            roll_state++;
        }

        if (target_object == null)
        {
            transform.localEulerAngles = change_rotation[roll_state];
        }
        else
        {
            target_object.transform.localEulerAngles = change_rotation[roll_state];
        }
    }
}
