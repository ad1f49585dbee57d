/*
 * Renders a dialogue line from a TextEvent into a UILabel, either character by character or all at
 * once. TextRebuild replaces #C with the character name stored in PlayerPrefs and wraps each tag's
 * target text in bracket markup; a tag code without brackets is recorded in text_gimmic instead.
 * TextScrollShow splits the rebuilt text at newlines and plays each line through TextScroll, where
 * [w...] tags change the per-character delay. text_completed is false while drawing, and
 * TextScroll stops as soon as it becomes true. coroutine holds the running line so that a new show
 * can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// テキスト表示UI
/// </summary>
public class UI_Text : MonoBehaviour
{
    /// <summary>
    /// テキストに表示するラベル
    /// </summary>
    public UILabel text_labels;
    
    /// <summary>
    /// 初期スクロール速度
    /// </summary>
    float default_wait = 0.02f;
    
    /// <summary>
    /// テキスト完成状況
    /// </summary>
    public bool text_completed = true;
    
    /// <summary>
    /// テキストギミック
    /// </summary>
    public string text_gimmic { get; set; }
    
    public TextEvent now_event { get; set; }
    
    public IEnumerator coroutine { get; set; }

    /// <summary>
    /// テキストをスクロール表示する．
    /// </summary>
    /// <param name="label"></param>
    /// <param name="text_event"></param>
    /// <param name="text_num"></param>
    /// <returns></returns>
    public IEnumerator TextScrollShow(UILabel label, TextEvent text_event, int text_num)
    {
        //最後のテキストのみ改行を分ける
        List<string> temp_text = new List<string>();

        //ギミック操作
        text_gimmic = string.Empty;

        // The text_num-th parameter is rebuilt with skip false, so [w tags are kept for the
        // scroll.
        string rebuild_text = TextRebuild(text_event.parameters[text_num]);
        temp_text = TextLineSplit(rebuild_text);

        label.text = string.Empty;
        text_completed = false;

        // Stops a line scroll still running from an earlier call before this call starts writing
        // to the label.
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        for (int i = 0; i < temp_text.Count; i++)
        {
            coroutine = TextScroll(label, temp_text[i]);
            yield return StartCoroutine(coroutine);
            // Newlines removed by TextLineSplit are put back between lines but not after the last
            // one.
            if (i != temp_text.Count - 1)
            {
                label.text += "\n";
            }
        }
        //すべて描画されたらtrue
        text_completed = true;
    }

	/// <summary>
    /// テキストを一括表示する
	/// </summary>
	/// <param name="label"></param>
	/// <param name="text_event"></param>
	/// <param name="text_num"></param>
    public void TextSkipShow(UILabel label, TextEvent text_event, int text_num)
    {
        //ギミック操作
        text_gimmic = string.Empty;

        // skip drops [w tags, so the full text appears at once without wait markup.
        string rebuild_text = TextRebuild(text_event.parameters[text_num], true);

        label.text = string.Empty;
        text_completed = false;

        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        label.text = rebuild_text;

        //すべて描画されたらtrue
        text_completed = true;
    }

    private string TextRebuild(TextParameter param, bool skip = false)
    {
        //キャラ名置き換え
        string chara_name = PlayerPrefs.GetString("キャラ名");
        string rebuild_text = param.text.Replace("#C", chara_name);

        string tag_str = string.Empty;
        string text_str = string.Empty;
        List<string> rebuild_temp = new List<string>();
        List<string> rebuild_temp2 = new List<string>();
        //タグ置き換え├
        for (int i = 0; i < param.tags.Count; i++)
        {
            //"/"が入っているとき
            if (param.tags[i].target.Contains("/"))
            {
                //"/"を範囲にする
                int idx = param.tags[i].target.IndexOf("/");
                // Example: target "key/the key" gives tag_str "key" and text_str "the key"; a
                // target without '/' uses the same string for both.
                tag_str = param.tags[i].target.Substring(0, idx);  //"/"の前の文字列
                text_str = param.tags[i].target.Substring(idx + 1);//"/"の後の文字列
            }
            //"/"が入っていないとき
            else
            {
                tag_str = param.tags[i].target;
                text_str = param.tags[i].target;
            }
            
            //[]がないとき
            if (!param.tags[i].tag_code.Contains("["))
            {
                //ギミック操作
                text_gimmic = param.tags[i].tag_code;
            }
            else if (param.tags[i].tag_code.Contains("[w"))
            {            
                // In skip mode a [w tag is dropped entirely and its target text stays plain. A
                // code without '[' never becomes markup and only sets text_gimmic, with the last
                // such tag winning.
                if (!skip)
                {
                    // Example: code "[w0.1]" with tag_str "key" gives "[w0.1]key[/w]", which then
                    // replaces "key" inside text_str.
                    string tag_temp = tag_str.Insert(0, param.tags[i].tag_code);//置換
                    tag_temp = tag_temp.Insert(tag_temp.Length, "[/w]");//文字最後に[/w]の挿入
                    rebuild_temp.Add(text_str);
                    rebuild_temp2.Add(text_str.Replace(tag_str, tag_temp));//テキスト内の置き換えたい文字を置き換える
                }
            }
            else
            {
                string tag_temp = tag_str.Insert(0, param.tags[i].tag_code);//置換
                // Any other bracket code is closed with [-] instead of [/w].
                tag_temp = tag_temp.Insert(tag_temp.Length, "[-]");//文字最後に[]の挿入
                rebuild_temp.Add(text_str);
                rebuild_temp2.Add(text_str.Replace(tag_str, tag_temp));//テキスト内の置き換えたい文字を置き換える
            }
        }

        //置換準備で置き換えたくない文字が掴まれているため一時的に書き換え
        for (int i = 0; i < rebuild_temp2.Count; i++)
        {
            if(rebuild_temp2.Count != 0)
            {
                // Each recorded text_str is replaced across the whole text in tag order, so every
                // occurrence changes, not only the first.
                rebuild_text = rebuild_text.Replace(rebuild_temp[i], rebuild_temp2[i]);//文書全体のテキストを置き換える
            }
        }
        return rebuild_text;
    }

    private List<string> TextLineSplit(string sprit_text)
    {
        List<string> window_texts = new List<string>();

        //改行（\n）ごとに区切りをつける
        while (sprit_text.IndexOf('\n') != -1)
        {
            int spliter = sprit_text.IndexOf('\n');
            window_texts.Add(sprit_text.Substring(0, spliter));
            // Example: "ab\ncd" yields ["ab", "cd"]. A text with no newline yields one entry, and
            // a trailing newline yields a final empty entry.
            sprit_text = sprit_text.Remove(0, spliter + 1);
        }
        window_texts.Add(sprit_text.Substring(0, sprit_text.Length));

        return window_texts;
    }

    private IEnumerator TextScroll(UILabel label, string scroll_text)
    {
        float wait_time = default_wait;

        for (int i = 0; i < scroll_text.Length; i++)
        {
            // 描画中であれば
            if (!text_completed)
            {
                // [wかどうか
                if (scroll_text[i] == '[' && scroll_text.IndexOf(']', i) != -1)
                {
                    // The whole bracket tag is consumed at once and i jumps to its ']'. A '[' with
                    // no ']' after it is drawn as a plain character.
                    string text = scroll_text.Remove(0, i);
                    // text2 runs from the '[' through the first ']', for example "[w0.1]". Tags
                    // other than [w and [/w are appended whole with no delay, so the label never
                    // shows a half-written tag.
                    string text2 = text.Substring(0, text.IndexOf("]") + 1);
                    i = i + text2.Length - 1;

                    // [wの判定
                    if (text2.Contains("[w"))
                    {
                        // Only digits and dots are kept, so "[w0.1]" parses as 0.1; if parsing
                        // fails, TryParse sets wait_time to 0.
                        Regex re = new Regex("[^0-9.]");
                        float.TryParse(re.Replace(text2, string.Empty), out wait_time); // 遅延時間をセット
                    }
                    else if (text2.Contains("[/w"))
                    {
                        // [/w] restores the default delay of 0.02 seconds per character.
                        wait_time = default_wait;
                    }
                    else
                    {
                        // [wでない場合は文章
                        label.text += text2;
                    }
                }
                else
                {
                    // 文章が[でないなら描画
                    label.text += scroll_text[i];
                    // 文章を描画して遅延
                    yield return new WaitForSeconds(wait_time);
                }
            }
            else
            {
                break;
            }
        }
    }
}
