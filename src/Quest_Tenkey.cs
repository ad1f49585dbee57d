/*
 * Runs a numeric keypad puzzle. TenkeyInput takes digit codes, appends them to input_text and
 * lights the matching display_num sprites, with 100 meaning check and 101 meaning reset.
 * TenkeyCheck compares the entry with answer_text: a match disables the keys and raises clear,
 * while a miss raises ng, locks keys and buttons for one second with their sprites shown, then
 * resets the entry. input_cnt also indexes the next display slot, so display_num needs at least
 * input_max entries when it is not empty.
 */
using System.Collections;
using UnityEngine.Events;
using UnityEngine;

public class Quest_Tenkey : MonoBehaviour
{
    /// <summary>
    /// Key objects, each needing a SpriteRenderer and a Collider; their colliders are switched off
    /// to block taps during feedback.
    /// </summary>
    public GameObject[] input_obj;
    public GameObject btn_check;
    public GameObject btn_reset;
    public GameObject[] display_num;

    /// <summary>
    /// Starts as null, which string concatenation treats as empty, so the first digit 7 gives "7".
    /// </summary>
    public string input_text
    {
        get;
        set;
    }

    public int input_cnt
    {
        get;
        set;
    }

    public string answer_text;

    public int input_max;

    public bool autocheck;

    /// <summary>
    /// Set to "input_clear" or "input_ng" by TenkeyCheck and emptied by TenkeyReset; TenkeyPush
    /// skips its press effect while it is "input_ng".
    /// </summary>
    public string input_state
    {
        get;
        set;
    }

    [SerializeField] private UnityEvent clear;
    [SerializeField] private UnityEvent ng;

    /// <summary>
    /// Codes 100 and 101 are tested before the length limit, so check and reset still work once
    /// input_max digits are in; further digits are ignored.
    /// </summary>
    public void TenkeyInput(int num)
    {
            if (num == 100)
            {
                StartCoroutine(TenkeyCheck());
            }
            else if (num == 101)
            {
                TenkeyReset();
            }
            else if (input_cnt < input_max)
            {
                // With an empty display_num, digits are still recorded but nothing is shown.
                if (display_num.Length != 0)
                {
                    display_num[input_cnt].GetComponent<SpriteController>().ChangeNum(num);
                    display_num[input_cnt].GetComponent<SpriteRenderer>().enabled = true;
                }

                input_cnt++;
                input_text = input_text + num;
                // Fires only on reaching exactly input_max: with input_max 4, the fourth digit
                // starts the check.
                if (autocheck == true && input_cnt == input_max)
                {
                    StartCoroutine(TenkeyCheck());
                }
            }
    }

        /// <summary>
        /// Runs as a coroutine so the failure path can wait; the success path ends without
        /// yielding.
        /// </summary>
        public
        IEnumerator TenkeyCheck()
        {
        Debug.Log("aaaa");
        if (input_text == answer_text)
        {
            input_state = "input_clear";
            TenkeyClear();
        }
        else
        {
            input_state = "input_ng";

            if (ng != null)
                ng.Invoke();

            ///NGの場合
            //ボタンを無効化
            for (int i = 0; i < input_obj.Length; i++)
            {
                input_obj[i].GetComponent<SpriteRenderer>().enabled = true;
                input_obj[i].GetComponent<Collider>().enabled = false;
            }

            if(btn_check != null)
            {
                btn_check.GetComponent<SpriteRenderer>().enabled = true;
                btn_check.GetComponent<Collider>().enabled = false;
            }

            if (btn_reset != null)
            {
                btn_reset.GetComponent<SpriteRenderer>().enabled = true;
                btn_reset.GetComponent<Collider>().enabled = false;
            }

            // Colliders stay off during this wait, so keys and buttons receive no taps.
            yield return new WaitForSeconds(1);

            for (int i = 0; i < input_obj.Length; i++)
            {
                input_obj[i].GetComponent<SpriteRenderer>().enabled = false;
                input_obj[i].GetComponent<Collider>().enabled = true;
            }

            if (btn_check != null)
            {
                btn_check.GetComponent<SpriteRenderer>().enabled = false;
                btn_check.GetComponent<Collider>().enabled = true;
            }

            if (btn_reset != null)
            {
                btn_reset.GetComponent<SpriteRenderer>().enabled = false;
                btn_reset.GetComponent<Collider>().enabled = true;
            }

            // Emptying the entry after the lockout lets the player retry from a blank display.
            TenkeyReset();
        }
    }

    /// <summary>
    /// Also empties input_state, which lets TenkeyPush act again after a failure.
    /// </summary>
    public void TenkeyReset()
    {
        input_text = string.Empty;
        input_state = string.Empty;
        input_cnt = 0;

        if (display_num.Length != 0)
        {
            for (int i = 0; i < display_num.Length; i++)
            {
                display_num[i].GetComponent<SpriteRenderer>().enabled = false;
            }
        }

    }

    /// <summary>
    /// Turns off only the key colliders, leaving the check and reset buttons as they are, then
    /// raises clear.
    /// </summary>
    public void TenkeyClear()
    {
        for (int i = 0; i < input_obj.Length; i++)
        {
            input_obj[i].GetComponent<Collider>().enabled = false;
        }

        if (clear != null)
            clear.Invoke();
    }

    /// <summary>
    /// Plays a 0.1 second press effect: codes 100 and 101 show the button sprite and ignore taps,
    /// while a digit key gets ChangeNum(1), blocks all keys, then gets ChangeNum(0) and reopens
    /// them.
    /// </summary>
    IEnumerator TenkeyPush(int num)
    {
        if (input_state != "input_ng")
        {
            if (num == 100)
            {
                btn_check.GetComponent<SpriteRenderer>().enabled = true;
                btn_check.GetComponent<Collider>().enabled = false;
                yield return new WaitForSeconds(.1f);
                btn_check.GetComponent<SpriteRenderer>().enabled = false;
                btn_check.GetComponent<Collider>().enabled = true;
            }
            else if (num == 101)
            {
                btn_reset.GetComponent<SpriteRenderer>().enabled = true;
                btn_reset.GetComponent<Collider>().enabled = false;
                yield return new WaitForSeconds(.1f);
                btn_reset.GetComponent<SpriteRenderer>().enabled = false;
                btn_reset.GetComponent<Collider>().enabled = true;
            }
            else
            {
                SpriteController _sprt = input_obj[num].GetComponent<SpriteController>();
                Collider _collider = input_obj[num].GetComponent<Collider>();
                _sprt.ChangeNum(1);

                for (int i = 0; i < input_obj.Length; i++)
                {
                    input_obj[i].GetComponent<Collider>().enabled = false;
                }

                yield return new WaitForSeconds(.1f);
                _sprt.ChangeNum(0);

                for (int i = 0; i < input_obj.Length; i++)
                {
                    input_obj[i].GetComponent<Collider>().enabled = true;
                }
            }
        }
    }
}
