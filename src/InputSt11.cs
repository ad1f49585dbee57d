/*
 * Runs a three-button combination lock. Each OnBtn press advances that button's counter through
 * nine states and recolours its sprite to match. OnOkBtn compares the counters with the fixed
 * answer 8, 1, 0 through MyExtention.ListEqual. On a match it disables every button collider,
 * marks the puzzle cleared and invokes okevent.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputSt11 : MonoBehaviour
{
    [SerializeField]
    UnityEngine.Events.UnityEvent okevent;

    public List<SpriteRenderer> btncolor;
    public List<Collider> btncols;

    /// <summary>
    /// One counter per button, so num must be 0–2 and btncolor needs at least three entries.
    /// </summary>
    List<int> pushes = new List<int>() { 0, 0, 0 };
    List<int> answers = new List<int>() { 8, 1, 0 };

    bool isclear;

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_btn");
        pushes[num]++;
        // Wraps the counter, so a button holding 8 goes back to 0 (white) on the next press.
        if (pushes[num] >= 9)
        {
            pushes[num] = 0;
        }
        ColorChange(num);
    }
    void ColorChange(int num)
    {
        switch (pushes[num])
        {
            case 0:
                btncolor[num].color = Color.white;
                break;
            case 1:
                btncolor[num].color = new Color(0, 0.8f, 0.8f, 1);
                break;
            case 2:
                btncolor[num].color = new Color(0.66f, 1, 0.35f, 1);
                break;
            case 3:
                btncolor[num].color = Color.yellow;
                break;
            case 4:
                btncolor[num].color = new Color(1, 0.4f, 0, 1);
                break;
            case 5:
                btncolor[num].color = new Color(1, 0.6f, 0.8f, 1);
                break;
            case 6:
                btncolor[num].color = Color.red;
                break;
            case 7:
                btncolor[num].color = new Color(0.5f, 0.3f, 0.5f, 1);
                break;
            case 8:
                btncolor[num].color = new Color(0.2f, 0.2f, 0.2f, 1);
                break;
            default:
                break;

        }
    }
    public void OnOkBtn()
    {
        // The isclear guard lets okevent fire only once.
        if (!isclear && MyExtention.ListEqual(pushes, answers))
        {
            for (int i = 0; i < btncols.Count; i++)
            {
                btncols[i].enabled = false;
            }
            isclear = true;
            okevent.Invoke();
        }
    }
}
