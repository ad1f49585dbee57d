/*
 * Keeps three digit buttons that each cycle through their sprite images. The OK button compares
 * the digits with a fixed answer; on a match it disables every button collider and fires okevent
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InputSt12 : MonoBehaviour
{
    [SerializeField] UnityEvent okevent;
    public List<SpriteController> btnnums;
    public List<Collider> btncols;

    List<int> pushes = new List<int>() { 0, 0, 0 };
    List<int> answers = new List<int>() { 2, 3, 7 };
    bool isclear;

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_btn");
        pushes[num]++;
        // Wraps the digit back to 0 when it reaches the sprite count. With 10 sprites, for
        // example, 9 becomes 0.
        if (pushes[num] >= btnnums[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btnnums[num].ChangeNum(pushes[num]);
    }

    public void OnOkBtn()
    {
        // isclear blocks a second success, because the colliders are already off and the event has
        // fired.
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
