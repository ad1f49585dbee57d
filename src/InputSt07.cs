/*
 * A four-digit dial lock tied to Manager07. Each button advances its own digit through the frames
 * of a SpriteController, and the OK button compares all four digits with a fixed answer. On a
 * match it fires okevent once; otherwise it shows the failure object for half a second.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;
using UnityEngine;

public class InputSt07 : MonoBehaviour
{
    [SerializeField]
    UnityEvent okevent;
    //フィールド
    public Manager07 mana;
    public List<SpriteController> btnnums;
    public List<Collider> btncols;
    /// <summary>
    /// Current digit for each button index. The num passed to OnBtn must be 0 to 3 and must also be
    /// a valid index into btnnums.
    /// </summary>
    List<int> pushes = new List<int>() { 0, 0, 0, 0 };
    List<int> answers = new List<int>() { 1, 3, 1, 0 };
    bool isclear = false;
    public GameObject okobj;
    public GameObject ngobj;

    public void OnBtn(int num)
    {
        mana.TextClose();
        AudioController.Play("tenkey_btn");
        pushes[num]++;
        // Wraps the digit to 0 at the sprite count, so with 10 sprites a press at digit 9 goes
        // back to 0.
        if (pushes[num] >= btnnums[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btnnums[num].ChangeNum(pushes[num]);
    }

    public void OnOkBtn()
    {
        mana.TextClose();
        // Buttons are disabled before the check. After a wrong answer INgAfter turns them back on,
        // but after a match they stay off.
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("collect");
                okobj.SetActive(true);
                isclear = true;
                okevent.Invoke();
            }
            else
            {
                AudioController.Play("uncollect");
                ngobj.SetActive(true);
                StartCoroutine(INgAfter());
            }
        }
    }

    IEnumerator INgAfter()
    {
        // The NG object stays up for 0.5 seconds of scaled time before the buttons come back.
        yield return new WaitForSeconds(0.5f);
        ngobj.SetActive(false);
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
