/*
 * Detects single-finger flicks that begin on a "Touch"-tagged collider and raises one of four
 * direction events. Each frame Processing follows the touch phase: Began clears the vectors and
 * records the start, Moved updates the offset, and Ended calls Check. Check also runs if the
 * finger moves onto another collider while cont_flg is set. Check picks the dominant axis and its
 * sign.
 */
using UnityEngine.Events;
using UnityEngine;

public class Swipe : MonoBehaviour
{
    public bool cont_flg { get; set; }

    private Vector2 start_pos;
    private Vector2 direction_pos;
    private Vector2 end_pos;

    [SerializeField] private UnityEvent swipe_up;
    [SerializeField] private UnityEvent swipe_down;
    [SerializeField] private UnityEvent swipe_left;
    [SerializeField] private UnityEvent swipe_right;

    void Update() { Processing(); }

    private void Processing()
    {
        // Frames with zero or several touches are skipped, so a second finger pauses tracking
        // without ending the gesture.
        if (Input.touchCount == 1 )
        {
            Touch touch = Input.GetTouch(0);

            ///タッチ対象がTouchタグのオブジェクトの場合
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;
            if ( Physics.Raycast( ray,out hit,Mathf.Infinity ) )
            {
                // When the ray hits no collider at all, neither branch runs, so that frame ends
                // nothing.
                if (hit.collider.tag == "Touch")
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            Reset();
                            cont_flg = true;
                            start_pos = touch.position;
                            break;
                        case TouchPhase.Moved:
                            direction_pos = touch.position - start_pos;
                            break;
                        case TouchPhase.Ended:
                            cont_flg = false;
                            end_pos = touch.position;
                            Check();
                            break;
                    }
                }
                else if (cont_flg)
                {
                    // Ending here with the offset from the last Moved frame lets a flick that
                    // slides off the target still count.
                    cont_flg = false;
                    Check();
                }
            }
        }
    }

    private void Check()
    {
        // Equal axes, including a tap with no movement, fire nothing; an offset of (30, -80) is
        // vertical and negative, so swipe_down fires.
        if ( Mathf.Abs( direction_pos.y ) < Mathf.Abs( direction_pos.x ) )
        {
            if (0.0f < direction_pos.x)
            {
                Debug.Log("Flick : Right");
                swipe_right.Invoke();
            }
            else
            {
                Debug.Log("Flick : Left");
                swipe_left.Invoke();
            }
        }
        else if( Mathf.Abs( direction_pos.x ) < Mathf.Abs( direction_pos.y ) )
        {
            if ( 0.0f < direction_pos.y )
            {
                Debug.Log("Flick : Up");
                swipe_up.Invoke();
            }
            else
            {
                Debug.Log("Flick : Down");
                swipe_down.Invoke();
            }
        }
    }

    /// <summary>
    /// Runs when a gesture begins, so a tap with no Moved phase has no delta.
    /// </summary>
    public void Reset()
    {
        start_pos = new Vector2(0.0f, 0.0f);
        direction_pos = new Vector2(0.0f, 0.0f);
        end_pos = new Vector2(0.0f, 0.0f);
    }
}
