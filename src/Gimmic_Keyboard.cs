/*
 * Checks a typed answer. TextInput stores the text with trailing newlines, ASCII spaces and
 * full-width spaces removed. TextCheck compares it by exact string equality against each
 * answer_text entry and invokes clear on the first match; otherwise it invokes faild and clears
 * the stored text and the input.
 */
using UnityEngine;

/// <summary>
/// キーボード
/// </summary>
public class Gimmic_Keyboard : MonoBehaviour
{
    public UILabel input_label;
    string input_text;
    public string init_text;
    public string[] answer_text;

    [SerializeField] UnityEngine.Events.UnityEvent clear;
    [SerializeField] UnityEngine.Events.UnityEvent faild;

    /// <summary>
    /// 入力初期化
    /// </summary>
    public UIInput input;
    public void InitInput()
    {
        input_label.text = string.Empty;
        input_text = string.Empty;
        input.value = string.Empty;
    }

    /// <summary>
    /// テキスト入力
    /// </summary>
    /// <param name="text">テキスト</param>
    public void TextInput(string text)
    {
        // A null argument is ignored, and the previous input is kept.
        if (text != null)
        {
            input_text = text.TrimEnd(new char[] { '\n', ' ', '　' });
        }
    }

    /// <summary>
    /// テキスト判定
    /// </summary>
    public void TextCheck()
    {
        if (input_text != null)
        {
            input_text = input_text.TrimEnd(new char[] { '\n', ' ', '　' });
        }
        for (int i = 0; i < answer_text.Length; i++)
        {
            // If clear is unassigned, a match is skipped, so a correct answer falls through to
            // faild.
            if (input_text == answer_text[i] && clear != null)
            {
                clear.Invoke();
                return;
            }
        }
        if (faild != null)
        {
            faild.Invoke();
            // The label goes back to init_text.
            input_label.text = string.Empty;
            input_label.text = init_text;
            input_text = string.Empty;
            input.value = string.Empty;
        }
    }
}
