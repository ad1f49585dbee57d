/*
 * Checks typed text against accepted answers: TextInput stores it without trailing newlines, ASCII
 * spaces or full-width spaces, and TextCheck fires clear on the first exact match, otherwise ng.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class Quest_Keyboard : MonoBehaviour
{
    private string input_text;
    public string[] answer_text;

    [SerializeField] private UnityEvent clear;
    [SerializeField] private UnityEvent ng;

    public void TextInput(string text)
    {
        if (text != null)
        {
            input_text = text.TrimEnd('\n', ' ', '　');
        }
    }

    /// <summary>
    /// Does nothing until TextInput has received non-null text; if clear is null, a match falls
    /// through to ng.
    /// </summary>
    public void TextCheck()
    {
        if (input_text != null)
        {
            input_text = input_text.TrimEnd('\n', ' ', '　');

            for (int i = 0; i < answer_text.Length; i++)
            {

                if (input_text == answer_text[i] && clear != null)
                {
                    clear.Invoke();

                    return;
                }
            }

            if (ng != null)
                ng.Invoke();

        }
    }
}
