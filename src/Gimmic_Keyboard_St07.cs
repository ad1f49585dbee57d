/*
 * Runs the same answer check against two answer sets. answer_textA is tried before answer_textB,
 * so text listed in both triggers only clearA. When nothing matches, faild runs and the label
 * returns to init_text, but the stored input_text keeps its value.
 */
using UnityEngine;

/// <summary>
/// キーボード
/// </summary>
public class Gimmic_Keyboard_St07 : MonoBehaviour
{
    public UILabel input_label;
    string input_text;
    public string init_text;
    public string[] answer_textA;
    public string[] answer_textB;

    [SerializeField] UnityEngine.Events.UnityEvent clearA;
    [SerializeField] UnityEngine.Events.UnityEvent clearB;
    [SerializeField] UnityEngine.Events.UnityEvent faild;

    /// <summary>
    /// 入力初期化
    /// </summary>
    public void InitInput()
    {
        // Only the label is cleared; input_text keeps its last value until the next TextInput
        // call.
        input_label.text = string.Empty;
    }

    /// <summary>
    /// テキスト入力
    /// </summary>
    /// <param name="text">テキスト</param>
    public void TextInput(string text)
    {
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
        for (int i = 0; i < answer_textA.Length; i++)
        {
            // Matching is exact and case-sensitive after trimming. A match while clearA is
            // unassigned moves on to the B list.
            if (input_text == answer_textA[i] && clearA != null)
            {
                clearA.Invoke();
                return;
            }
        }
        for (int i = 0; i < answer_textB.Length; i++)
        {
            if (input_text == answer_textB[i] && clearB != null)
            {
                clearB.Invoke();
                return;
            }
        }
        if (faild != null)
        {
            faild.Invoke();
            input_label.text = init_text;
        }
    }
}
