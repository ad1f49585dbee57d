/*
 * Three-button counter puzzle with an OK button. Each press of a button lights its next mark, and
 * the fifth press clears them all. OK fires okevent once, when the counts are 4, 2 and 3, and then
 * disables every button collider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InputSt04 : MonoBehaviour {

    [SerializeField]
    UnityEvent okevent;
    public List<GameObject> btn1;
    public List<GameObject> btn2;
    public List<GameObject> btn3;
    public List<Collider> btncols;

    /// <summary>
    /// Press counts per button, each between 0 and 4; the index matches OnBtn's num.
    /// </summary>
    List<int> pushes = new List<int>{ 0, 0, 0 };
    /// <summary>
    /// Target counts, compared in order by ListEqual.
    /// </summary>
    List<int> answers = new List<int> { 4, 2, 3 };

    bool isclear;

    public void OnBtn(int num) {
        switch (num) {
            case 0:
                pushes[num]++;
                // The fifth press resets the count to zero and hides every mark of that button, so
                // counts cycle from 0 to 4. For example, four presses light btn1[0] through
                // btn1[3], and the fifth clears them.
                if (pushes[num] == 5) {
                    pushes[num] = 0;
                    for (int i = 0; i < btn1.Count; i++) {
                        btn1[i].SetActive(false);
                    }
                } else {
                    // Count n lights only element n-1; earlier marks stay lit from earlier
                    // presses, so each list needs at least four entries.
                    btn1[pushes[num] - 1].SetActive(true);
                }
                break;
            case 1:
                pushes[num]++;
                if (pushes[num] == 5) {
                    pushes[num] = 0;
                    for (int i = 0; i < btn2.Count; i++) {
                        btn2[i].SetActive(false);
                    }
                } else {
                    btn2[pushes[num] - 1].SetActive(true);
                }
                break;
            case 2:
                pushes[num]++;
                if (pushes[num] == 5) {
                    pushes[num] = 0;
                    for (int i = 0; i < btn3.Count; i++) {
                        btn3[i].SetActive(false);
                    }
                } else {
                    btn3[pushes[num] - 1].SetActive(true);
                }
                break;
            default:
                // Button numbers other than 0, 1 and 2 are ignored.
                break;
        }
    }

    public void OnOkBtnCheck() {
        // isclear makes the success path run only once, however often OK is pressed afterwards.
        if (!isclear && MyExtention.ListEqual(pushes, answers)) {
            isclear = true;
            for (int i = 0; i < btncols.Count; i++) {
                btncols[i].enabled = false;
            }
            okevent.Invoke();
        }
    }
}
