/*
 * Turns mouse and touch input on this object into press, hold, release, exit and double-tap
 * UnityEvents. state_flg marks a press in progress: OnMouseDown or a touch beginning on this
 * object sets it, and OnMouseUp or the final finger ending clears it and counts a tap. Update
 * polls touches through OnRelease first, then fires On_Hold every frame while pressed, and raises
 * On_DubClick when a second tap comes within dub_time of the first.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityEventTrigger : MonoBehaviour
{
    [SerializeField] private UnityEvent On_Press;
    [SerializeField] private UnityEvent On_Release;
    [SerializeField] private UnityEvent On_Hold;
    [SerializeField] private UnityEvent On_Exit;
    [SerializeField] private UnityEvent On_DubClick;

    private bool state_flg;
    /// <summary>
    /// Double-tap window in seconds, timed by Update from the first counted release.
    /// </summary>
    private float dub_time = .5f;
    private float dub_temp;
    private int dub_tap;
    /// <summary>
    /// Starts each frame at the touch count and drops by one for each touch that ends on this
    /// object or misses it; release and exit fire only when it reaches 0, so with two fingers on
    /// the object, lifting one leaves it at 1 and fires nothing.
    /// </summary>
    private int finger_num;

    void Update()
	{
        OnRelease();

        if (state_flg)
        {
            On_Hold.Invoke();
        }

        // Example: a release sets dub_tap to 1 and starts the timer; a second release 0.3 s later
        // makes it 2, so the next Update fires On_DubClick and clears it, while one after 0.5 s
        // finds the count back at 0 and opens a new window.
        if (dub_tap == 1)
        {
            dub_temp += Time.deltaTime;
            if (dub_temp >= dub_time)
            {
                dub_tap = 0;
                dub_temp = 0;
            }
        }
        else if(dub_tap == 2) 
        {
            On_DubClick.Invoke();
            dub_tap = 0;
            dub_temp = 0;
        }

	}

    private void EditorControl()
    {

    }

    void OnMouseDown()
    {
        if (state_flg == false)
        {
            state_flg = true;
            On_Press.Invoke();
        }
    }

    void OnMouseUp()
    {
        if (state_flg)
        {
            state_flg = false;
            dub_tap++;
            On_Release.Invoke();
        }
    }

    /// <summary>
    /// Leaving with the mouse cancels any press and any pending double tap.
    /// </summary>
    void OnMouseExit()
    {
        state_flg = false;
        dub_tap = 0;
        dub_temp = 0;
        On_Exit.Invoke();
    }

    void OnRelease()
    {
        finger_num = Input.touchCount;

        if (0 < Input.touchCount)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                ///タッチ対象がこのオブジェクトの場合
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    // Matches by object name, so another object with the same name counts as this
                    // one.
                    if (hit.transform.name == transform.name)
                    {
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                if (state_flg == false)
                                {
                                    state_flg = true;
                                    On_Press.Invoke();
                                }
                                break;
                            case TouchPhase.Ended:
                                finger_num -= 1;
                                if (state_flg && finger_num == 0)
                                {
                                    state_flg = false;
                                    dub_tap++;
                                    On_Release.Invoke();
                                }
                                break;
                        }
                    }
                    else
                    {
                        finger_num -= 1;
                        if (finger_num == 0)
                        {
                            state_flg = false;
                            dub_tap = 0;
                            dub_temp = 0;
                            On_Exit.Invoke();
                        }
                    }
                }
                else
                {
                    finger_num -= 1;
                    if (finger_num == 0)
                    {
                        state_flg = false;
                        dub_tap = 0;
                        dub_temp = 0;
                        On_Exit.Invoke();
                    }
                }
            }
        }
    }
}
