/*
 * Runs a three-dial combination puzzle: each button press advances that dial's counter, wrapping
 * at its sprite count, and OK compares the counters with the stored answer. A match plays a sound,
 * latches isclear and fires okevent; a miss shows batsu and locks the buttons for half a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InputSt06 : MonoBehaviour
{
    public Manager06 mana;
    [SerializeField]
    private UnityEvent okevent;
    
    public List<SpriteController> btns;//ボタン

    public List<Collider> btncols;

    //ボタン判定
    public GameObject okbtn;
    public GameObject batsu;
    private List<int> pushes = new List<int>() { 0, 0, 0 };
    List<int> answers = new List<int>(){ 3, 2, 4 };


    private bool isclear;

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_btn");
        mana.TextClose();
        pushes[num]++;
        // Example: with 5 sprites, a dial at 4 goes to 5, which resets it to 0, so values stay
        // within 0 to 4.
        if (pushes[num] == btns[num].sprite.Count)
        {
            pushes[num] = 0;
         }
        btns[num].ChangeNum(pushes[num]);
    }
    public void OnOkBtn()
    {
        // Disabled before checking so repeated taps cannot run the check again; only the failure
        // path turns it back on.
        okbtn.GetComponent<Collider>().enabled = false;
        BtnCheck();
    }

    void BtnCheck()
    {
        if (isclear) return;
        if (pushes.ListEqual(answers))
        {
            AudioController.Play("collect");
            isclear = true;
            okevent.Invoke();
            
        }
        else
        {
            //間違い音
            AudioController.Play("uncollect");
            
            batsu.SetActive(true);
            for(int i = 0; i < btns.Count; i++)
            {
                btncols[i].enabled = false;
            }
            StartCoroutine(INgAfter());            
        }
    }

    IEnumerator INgAfter()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
        okbtn.GetComponent<Collider>().enabled = true;
        batsu.SetActive(false);
        mana.ui.tool.action.obj.SetActive(true);
    }

}
