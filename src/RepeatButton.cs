/*
 * Repeats a button's first press action while the button is held. NGUI's OnPress message records
 * the held state, and Update then fires the action every interval seconds until release, pausing
 * while the lock object is active.
 */
using UnityEngine;

public class RepeatButton : MonoBehaviour {

    // 長押しによる連続入力の間隔
    public float interval = 0.25f;
    // ロックボタン
    public GameObject lock_button;
    // イベント
    private UIEventTrigger event_action;
    // 長押し判定用フラグ
    private bool mIsPressed = false;
    // 次に処理を実行する時間
    private float mNextClick = 0f;

    // ボタンのアクティブ判定用処理
    public bool IsLockButtonActive
    {
        get
        {
            bool isActive = false;
            if (lock_button != null)
            {
                isActive = lock_button.activeSelf;
            }
            return isActive;
        }
    }

    void Awake()
    {
        event_action = this.GetComponent<UIEventTrigger>();
    }

    void Start()
    {

    }

    void Update()
    {
        // ボタンを押していて、ボタンロックがかかっていない場合にイベントを実行する
        if (mIsPressed == true && Time.realtimeSinceStartup > mNextClick && IsLockButtonActive == false)
        {
            // realtimeSinceStartup keeps the repeat pace independent of Time.timeScale, even when
            // the time scale is zero.
            mNextClick = Time.realtimeSinceStartup + interval;
            if (event_action != null)
            {
                // Only the first onPress delegate runs, so the trigger needs at least one entry.
                event_action.onPress[0].Execute();
            }
        }
    }

    // ボタンの押下処理　
    private void OnPress(bool isPressed)
    {
        mIsPressed = isPressed;
        // Resetting the time here delays the first repeat by one interval after the press.
        mNextClick = Time.realtimeSinceStartup + interval;
    }
}
