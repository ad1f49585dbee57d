/*
 * Runs a puzzle where each object in input_objs cycles through input_max states on each toggle,
 * shown as a sprite number, colour, local position or local rotation depending on mode.
 * ToggleInput takes an object index or the codes 100 (check) and 101 (reset). ToggleCheck joins
 * the state numbers into a string and raises clear when it equals answer_text. input_num is
 * allocated in Start, which must run before any toggle.
 */
using UnityEngine.Events;
using UnityEngine;

public class Quest_ToggleObject : MonoBehaviour
{
    public enum Mode
    {
        Sprite,
        Color,
        Position,
        Rotation
    }

    [SerializeField] Mode mode;

    [SerializeField]GameObject[] input_objs;
    [SerializeField]GameObject btn_ok;
    [SerializeField]GameObject btn_reset;

    [SerializeField] SpriteController[] change_sprt;
    /// <summary>
    /// Indexed by state number, so Position and Rotation modes need input_max entries, used as
    /// local position or local Euler angles.
    /// </summary>
    [SerializeField] Vector3[] change_transform;
    /// <summary>
    /// Per-state colours for Color mode, also indexed by state.
    /// </summary>
    [SerializeField] Color[] change_color;


    [SerializeField] string answer_text;
    /// <summary>
    /// One state per object, each kept in 0..input_max-1.
    /// </summary>
    public int[] input_num { get; set; }
    public int input_max;
    public string input_state { get; set; }

    [SerializeField] private UnityEvent clear;

    // Use this for initialization
    void Start ()
    {
        input_num = new int[input_objs.Length];

    }

    public void ToggleInput(int num)
    {
        if (num == 100)
        {
            ToggleCheck();
        }
        else if (num == 101)
        {
            TenkeyReset();
        }
        else
        {
            // Wraps to 0 after the last state: with input_max 3 a state goes 0, 1, 2, 0.
            if (input_num[num] == input_max - 1)
            {
                input_num[num] = 0;
            }
            else
            {
                input_num[num]++;
            }

            if(mode == Mode.Sprite)
            {
                SpriteController _sprite = input_objs[num].GetComponent<SpriteController>();
                _sprite.ChangeNum(input_num[num]);
            }
            else if(mode == Mode.Color)
            {
                SpriteRenderer _sprite =input_objs[num].GetComponent<SpriteRenderer>();
                _sprite.color = change_color[input_num[num]];
            }
            else if (mode == Mode.Position)
            {
                Transform _transform = input_objs[num].transform;
                _transform.localPosition = change_transform[input_num[num]];
            }
            else if (mode == Mode.Rotation)
            {
                Transform _transform = input_objs[num].transform;
                _transform.localEulerAngles = change_transform[input_num[num]];
            }
        }
    }

    public void ToggleCheck()
    {
        string current_text = string.Empty;

        // Joins digits with no separator: states {1, 0, 2} give "102", and a state of 10 or more
        // would add two characters.
        for (int i = 0; i < input_objs.Length; i++)
        {
            current_text += input_num[i];
        }

        // A wrong answer changes nothing and raises no event.
        if (current_text == answer_text)
        {
            input_state = "input_clear";
            TenkeyClear();
        }
    }

    /// <summary>
    /// Sets every object back to state 0 and its first look.
    /// </summary>
    public void TenkeyReset()
    {
        for (int i = 0; i < input_objs.Length; i++)
        {
            input_num[i] = 0;
            if (mode == Mode.Sprite)
            {
                input_objs[i].GetComponent<SpriteController>().ChangeNum(0);
            }
            else if (mode == Mode.Color)
            {
                input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];
            }
            else if (mode == Mode.Position)
            {
                input_objs[i].transform.localPosition = change_transform[0];
            }
            else if (mode == Mode.Rotation)
            {
                input_objs[i].transform.localEulerAngles = change_transform[0];
            }
        }
    }

    /// <summary>
    /// Disables object colliders so a solved puzzle can no longer be toggled; btn_ok and btn_reset
    /// are untouched.
    /// </summary>
    public void TenkeyClear()
    {
        for (int i = 0; i < input_objs.Length; i++)
        {
            input_objs[i].GetComponent<Collider>().enabled = false;
        }

        if (clear != null)
            clear.Invoke();
    }
}
