/*
 * Counts shakes from the accelerometer's x reading: a value above sensitivity arms a swing, and a
 * later value below -sensitivity counts one shake. After shake_max shakes it raises shake_event
 * once and stops reading.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class Shake : MonoBehaviour
{
    private float katamuki_x, katamuki_y;
    private int shake_cnt;
    private bool shake_check;
    private bool shake_clear;
    public float sensitivity;
    public int shake_max;
    [SerializeField] private UnityEvent shake_event;

    // Update is called once per frame
    void Update()
    {
        //傾き取得
        if (!shake_clear)
        {
            katamuki_x = Input.acceleration.x;
            katamuki_y = Input.acceleration.x;

            // Needing the positive peak first means holding the device tilted one way counts
            // nothing.
            if (sensitivity < katamuki_x)
            {
                shake_check = true;
            }
            else if (sensitivity * -1 > katamuki_x && shake_check)
            {
                shake_cnt++;
                shake_check = false;
            }

            if (shake_cnt >= shake_max)
            {
                shake_clear = true;
                shake_event.Invoke();
            }
        }
    }
}
