/*
 * A four-bar puzzle that checks itself on every press, with no confirm button. Each button hides
 * the object at its row's current index, advances that index with wrap-around and shows the next
 * object. BarCheck then compares all four indices with answers. On the first match it disables
 * every button collider and invokes okevent; isclear blocks any later invoke.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public class InputSt08 : MonoBehaviour
{
    [SerializeField]
    UnityEvent okevent;

    public List<GameObject> bar1;
    public List<GameObject> bar2;
    public List<GameObject> bar3;
    public List<GameObject> bar4;
    public List<Collider> btncols;
    /// <summary>
    /// Index of the visible object in bar1 to bar4. All start at 0, so the first press on a row
    /// hides element 0 of that list.
    /// </summary>
    List<int> pushes = new List<int>() { 0, 0, 0, 0 };
    List<int> answers = new List<int>() { 1, 3, 0, 2 };
    bool isclear = false;

    public void OnBtn(int num)
    {
        switch (num)
        {
            case 0:
                bar1[pushes[num]].SetActive(false);
                pushes[num]++;
                // With a bar list of 4 objects, index 3 wraps to 0, so presses cycle 0, 1, 2, 3,
                // 0. The same pattern repeats for each case below.
                if (pushes[num] >= bar1.Count)
                {
                    pushes[num] = 0;
                }
                bar1[pushes[num]].SetActive(true);
                BarCheck();
                break;
            case 1:
                bar2[pushes[num]].SetActive(false);
                pushes[num]++;
                if (pushes[num] >= bar2.Count)
                {
                    pushes[num] = 0;
                }
                bar2[pushes[num]].SetActive(true);
                BarCheck();
                break;
            case 2:
                bar3[pushes[num]].SetActive(false);
                pushes[num]++;
                if (pushes[num] >= bar3.Count)
                {
                    pushes[num] = 0;
                }
                bar3[pushes[num]].SetActive(true);
                BarCheck();
                break;
            case 3:
                bar4[pushes[num]].SetActive(false);
                pushes[num]++;
                if (pushes[num] >= bar4.Count)
                {
                    pushes[num] = 0;
                }
                bar4[pushes[num]].SetActive(true);
                BarCheck();
                break;
            // Any num outside 0 to 3 changes nothing and skips BarCheck.
            default:
                break;
        }
    }

    void BarCheck()
    {
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                isclear = true;
                // Disabling the colliders keeps the solved arrangement from being changed
                // afterwards.
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                okevent.Invoke();
            }
        }
    }
}
