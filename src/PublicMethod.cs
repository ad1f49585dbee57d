/*
 * Static helpers used across the game: stopwatch logging, coroutine alpha fades, delayed or
 * frame-spaced calls, string building and number formatting, prefab instantiation, weighted random
 * choice, reflection lookup of MyRangeAttribute and byte-level text encoding detection. The
 * helpers are independent except that the timer pair shares one static start time, and several
 * methods build log text through StringBuild. The coroutine helpers return IEnumerator and do
 * nothing until a MonoBehaviour passes them to StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using UnityEngine;

public class PublicMethod
{
    /// <summary>
    /// Shared by TimerStart and TimerStop, so only one measurement runs at a time and a new
    /// TimerStart restarts it.
    /// </summary>
    static private DateTime starttime;
    public PublicMethod()
    {

    }
    //時間計測-------------------------------------
    static public void TimerStart()
    {
        starttime = DateTime.Now;
        StackTrace st = new StackTrace(true);     // 呼び出し元のソースで、「行」と、
        StackFrame sf = st.GetFrame(1);         // 呼び出し階層における、
        int linenum = sf.GetFileLineNumber();   // 行番号（何行目問う）
        string file = sf.GetFileName();         //   を取得
        UnityEngine.Debug.Log(StringBuild(file, "->(", linenum, ")", " PublicMethod:TimerStart"));
    }
    static public void TimerStop()
    {
        StackTrace st = new StackTrace(true);     // 呼び出し元のソースで、「行」と、
        StackFrame sf = st.GetFrame(1);         // 呼び出し階層における、
        int linenum = sf.GetFileLineNumber();   // 行番号（何行目問う）
        string file = sf.GetFileName();         //   を取得
        // Seconds since the last TimerStart. Without one, starttime is DateTime.MinValue and the
        // result is very large.
        double elapsed_time = (double)(DateTime.Now - starttime).TotalSeconds;
        UnityEngine.Debug.Log(StringBuild(file, "->(", linenum, ")", " TimerStop--> :", elapsed_time));
    }

    // SpriteRenderer用
    static public IEnumerator AlphaLerp(SpriteRenderer sprite, float interval, bool addalpha)
    {
        if (sprite == null) yield break;

        // diff is recomputed at the top of each loop pass, so on the final pass diff/interval is
        // past 1. Mathf.Lerp clamps t, so the last SetColor uses exactly max. With interval 0.5
        // and addalpha true, the value goes from 0 to 1 over roughly half a second.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float min = addalpha ? 0 : 1;
        float max = addalpha ? 1 : 0;

        sprite.gameObject.SetActive(true);
        // Starts from the opposite end of the fade. The object stays active after a fade-in and
        // is deactivated when a fade-out ends.
        sprite.SetColor(addalpha ? min : max);

        while (diff <= interval)
        {

            diff = Time.timeSinceLevelLoad - starttime;
            float aplpha = Mathf.Lerp(min, max, diff / interval);
            
            sprite.SetColor(aplpha);


            yield return null;

        }
        // After a fade-out the GameObject is deactivated; after a fade-in it stays active.
        sprite.gameObject.SetActive(addalpha);
        yield break;
    }

    // UISprite用
    static public IEnumerator AlphaLerp(UISprite sprite, float interval, bool addalpha)
    {
        // Same timing as the SpriteRenderer overload, but activation goes through the UISprite's
        // own SetActive.
        if (sprite == null) yield break;

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float min = addalpha ? 0 : 1;
        float max = addalpha ? 1 : 0;

        sprite.SetActive(true);
        sprite.SetColor(addalpha ? min : max);

        while (diff <= interval)
        {

            diff = Time.timeSinceLevelLoad - starttime;
            float aplpha = Mathf.Lerp(min, max, diff / interval);
            sprite.SetColor(aplpha);

            yield return null;

        }
        sprite.SetActive(addalpha);
        yield break;
    }




    //-----Stringの足し算-----
    static public string StringBuild(params object[] param)
    {
        // Append(object) uses each argument's ToString and appends nothing for null, so
        // StringBuild("x=", 3, null) gives "x=3".
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < param.Length; i++)
        {
            str.Append(param[i]);
        }
        return str.ToString();
    }

    //-----頭文字を大文字にする-----
    static public string InitialsUpper(string arg_str)
    {
        // Needs at least one character, since an empty string makes the index throw. "speed"
        // becomes "Speed" and the rest is left as it is.
        return ((arg_str[0]).ToString().ToUpper() + (arg_str.Substring(1)));
    }

    // 指定したゲームオブジェクトにアタッチされているスクリプしを返す
    static public Type FindGetComponent<Type>(string gameObjectName) where Type : MonoBehaviour
    {
        // GameObject.Find searches active objects by name. Null is returned when no object matches
        // or when it lacks the component.
        GameObject obj = GameObject.Find(gameObjectName);
        if (null != obj)
        {
            return obj.GetComponent<Type>();
        }

        return null;
    }


    //WWW.EscapeURL()は記号の「+」を特別視している
    //なのでEscapeURL()をした後にもう一度+を%20に変換してやれば大丈夫（らしい）
    //ブラウザからは大丈夫でも、C# から入力すると+と%20とは同じ扱いにならない
    static public string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    // RendererとColliderをfalseにする
    static public void SetActive(GameObject arg_obj, bool arg_active_flag)
    {
        // Only the first Renderer and the first Collider on the object itself are toggled. The
        // GameObject stays active, so its scripts keep running.
        if (arg_obj.GetComponent<Renderer>())
        {
            arg_obj.GetComponent<Renderer>().enabled = arg_active_flag;
        }
        if (arg_obj.GetComponent<Collider>())
        {
            arg_obj.GetComponent<Collider>().enabled = arg_active_flag;
        }
    }

    // 値の比較
    public static bool Comparison(int arg_reference_value, int arg_comparison_value)
    {
        // 比較元よりも優先’度の高い物がきた場合は許可するよってこと
        // 引数：参照の機敏と、比較したい値を入れてください
        // 0が一番優先度が高い
        // ※HPとか記録する用の変数用じゃない
        if (arg_comparison_value < arg_reference_value)
        {
            // Strict comparison: equal values return false, so a reference of 2 accepts 0 or 1 but
            // not 2.
            return true;
        }
        return false;
    }


    //現在の加速度を取得し返す関数--------
    static public UnityEngine.Vector3 Acceleration()
    {
        var dir = UnityEngine.Vector3.zero;
        // Each axis of the device acceleration is mapped through Rad2Deg below into the range 0 to
        // 180.
        dir.x = Rad2Deg(UnityEngine.Input.acceleration.x);
        dir.y = Rad2Deg(UnityEngine.Input.acceleration.y);
        dir.z = Rad2Deg(UnityEngine.Input.acceleration.z);
        return dir;
    }

    //----------------------------------
    static private float Rad2Deg(float rad)
    {
        // 引数のラジアンが-1~1の想定
        float d = rad;
        // Mathf.Rad2Deg * PI equals 180, so the result is d*180 clamped to 0..180. Input 0 gives d
        // 0.5, i.e. 90; 0.5 gives 180; -0.7 gives -0.2, shifted to 0.3, i.e. 54; -1 gives 0.
        d += 0.5f;
        d = (d < 0) ? (d + 0.5f) : d;
        // 0~180度の範囲に制限をかける
        return Mathf.Clamp((Mathf.Rad2Deg * d * Mathf.PI), 0.0f, 180.0f);
    }

    // ワンフレーム間隔でメソッドを実行させる
    public static IEnumerator PseudoTask(Action[] arg_action)
    {
        // The first action runs synchronously when the coroutine starts, and each later one runs
        // on a following frame.
        foreach (Action action in arg_action)
        {
            action();
            yield return null;
        }
    }

    // アクション入力には無名メソッドのほうがいいかも
    // StartCoroutine(PublicMethod.WaitMethod(秒, () => {}));
    public static IEnumerator WaitMethod(float arg_wait_time, Action arg_action = null)
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 postpones the action for as long
        // as it stays 0.
        yield return new WaitForSeconds(arg_wait_time);
        if (arg_action != null)
        {
            arg_action();
        }
    }


    // 度をラジアンに
    static public float DegToRad(float arg_degree)
    {
        // 90 gives 0.5π, about 1.5708; RadToDeg below inverts it.
        return ((arg_degree / 180) * Mathf.PI);
    }

    // ラジアンを度に
    static public float RadToDeg(float arg_radian)
    {
        return ((arg_radian * 180) / Mathf.PI);
    }

    public static GameObject PrefabMake(GameObject arg_prefab)
    {
        GameObject obj = GameObject.Instantiate(arg_prefab);
        string cloneString = "(Clone)";
        // Instantiate appends "(Clone)" to the name. Only the first occurrence is removed, so
        // "Enemy(Clone)" becomes "Enemy".
        int num = obj.name.IndexOf(cloneString);
        if (num >= 0)
        {
            obj.name = obj.name.Remove(num, cloneString.Length);
        }
        return obj;
    }

    // ゲームオブジェクト作成
    public static GameObject PrefabMake(GameObject arg_prefab, Vector3 arg_position)
    {
        // Same renaming as above, with the instance placed at arg_position with no rotation.
        GameObject obj = (GameObject)GameObject.Instantiate(arg_prefab, arg_position, Quaternion.identity);
        string cloneString = "(Clone)";
        int num = obj.name.IndexOf(cloneString);
        if (num >= 0)
        {
            obj.name = obj.name.Remove(num, cloneString.Length);
        }
        return obj;
    }

    public static int Choose(float[] probs)
    {
        float total = 0;

        foreach (float elem in probs)
        {
            total += elem;
        }

        // Roulette selection. With probs {1, 3}, total is 4 and randomPoint lies in 0..4: below 1
        // picks 0, otherwise 1 is subtracted and a remainder below 3 picks 1. The weights need not
        // sum to 1.
        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        // Reached when randomPoint equals total, since Random.value can return 1. An empty array
        // returns -1.
        return probs.Length - 1;
    }



    

    //MyRange属性用------------------------速度低下
    public static MyRangeAttribute GetMyRange(Type arg_type, string arg_variable_name)
    {
        // Looks up a property, not a field, by name on each call. The result is null when that
        // property carries no MyRangeAttribute.
        return (MyRangeAttribute)Attribute.GetCustomAttribute
            (arg_type.GetProperty(arg_variable_name), typeof(MyRangeAttribute));
    }

    /// <summary>
    /// 文字コード変換
    /// </summary>
    /// <param name="arg_str">変換したい文字</param>
    /// <returns>文字コード変換された文字</returns>
    public static string ConvertEncoding(string arg_str, Encoding arg_enco)
    {
        //Unity側で使用されている文字,RSSの都合上 indefinedだと正しく変換できない
        byte[] utfBytes = Encoding.UTF8.GetBytes(arg_str);
        //Byte配列の変換
        byte[] sjisBytes = Encoding.Convert(Encoding.UTF8, arg_enco, utfBytes);
        //指定文字コードでの文字列読み込み
        return arg_enco.GetString(sjisBytes);
    }


    /// <summary>
    ///  5,500,230,023⇒55.0億、10,556⇒1.1万とか
    /// </summary>
    /// <param name="value">変換したい数字</param>
    /// <returns>単位を変換した値</returns>
    public static string UnitConvert(decimal value)
    {
        // Values from 10,000 up are divided by their unit's power of ten and formatted with one
        // decimal, which rounds: 10,556 becomes "1.1 万" and 5,500,230,023 becomes "55.0 億". Below
        // 10,000, negatives included, the value is printed whole with separators. Above 10^24 the
        // empty string is returned.
        string returnStr = string.Empty;
        decimal val = value;
        string[] Unit = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, " 万", " 億", " 兆", " 京", " 垓" };
        int valueLength = value.ToString().Length;

        if (value >= 10000 && value < 100000000)
        {
            decimal keta = (decimal)(Math.Pow(10, 4));
            val = value / keta;
            returnStr = StringBuild(val.ToString("#,##0.0"), Unit[4]);
        }
        else if (value >= 100000000 && value < 1000000000000)
        {
            decimal keta = (decimal)(Math.Pow(10, 8));
            val = value / keta;
            returnStr = StringBuild(val.ToString("#,##0.0"), Unit[5]);
        }
        else if (value >= 1000000000000 && value < 10000000000000000)
        {
            decimal keta = (decimal)(Math.Pow(10, 12));
            val = value / keta;
            returnStr = StringBuild(val.ToString("#,##0.0"), Unit[6]);
        }
        else if (value >= 10000000000000000 && value < 100000000000000000000m)
        {
            decimal keta = (decimal)(Math.Pow(10, 16));
            val = value / keta;
            returnStr = StringBuild(val.ToString("#,##0.0"), Unit[7]);
        }
        else if (value >= 100000000000000000000m && value <= 100000000000000000000000m)
        {
            decimal keta = (decimal)(Math.Pow(10, 20));
            val = value / keta;
            returnStr = StringBuild(val.ToString("#,##0.0"), Unit[8]);
        }
        else if (value < 10000)
        {
            returnStr = StringBuild(val.ToString("#,##0"));
        }
        return returnStr;
    }

   

    //-----------------------------------
    public static Encoding GetCode(byte[] bytes)
    {
        // Detection runs in stages, and the first stage that decides wins. Control bytes mark
        // binary data, with a 0x00 followed by a byte up to 0x7F taken as Encoding.Unicode. No
        // 0x1B byte and nothing at or above 0x80 means ASCII. An escape sequence starting with
        // 0x1B selects code page 50220. Otherwise byte-pattern scores decide. An empty array
        // returns ASCII.
        int max = bytes.Length;
        byte c1, c2, c3, c4;
        bool isBinary = false;
        for (int i = 0; i < max; i++)
        {
            c1 = bytes[i];
            if (c1 <= 0x06 || c1 == 0x7f || c1 == 0xff)
            {
                isBinary = true;
                if (c1 == 0x00 && i < max - 1 && bytes[i + 1] <= 0x7f)
                {
                    return Encoding.Unicode;
                }
            }
        }

        if (isBinary)
        {
            // Binary data with no qualifying 0x00 pair returns null.
            return null;
        }

        bool isAscii = true;
        for (int i = 0; i < max; i++)
        {
            c1 = bytes[i];
            if (c1 == 0x1b || 0x80 <= c1)
            {
                isAscii = false;
                break;
            }
        }
        if (isAscii)
        {
            return Encoding.ASCII;
        }

        // Each recognised escape sequence returns code page 50220 at its first occurrence.
        for (int i = 0; i < max - 2; i++)
        {
            c1 = bytes[i];
            c2 = bytes[i + 1];
            c3 = bytes[i + 2];
            if (c1 == 0x1b)
            {
                if (c2 == 0x24 && c3 == 0x40)
                {
                    return Encoding.GetEncoding(50220);

                }
                else if (c2 == 0x24 && c3 == 0x42)
                {
                    return Encoding.GetEncoding(50220);
                }
                else if (c2 == 0x28)
                {
                    if (c3 == 0x42 || c3 == 0x4a)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                }
                if (c2 == 0x28 && c3 == 0x49)
                {
                    return Encoding.GetEncoding(50220);
                }
                if (i < max - 3)
                {
                    c4 = bytes[i + 3];
                    if (c2 == 0x24 && c3 == 0x28 && c4 == 0x44)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    if (i < max - 5 &&
                        c2 == 0x26 && c3 == 0x40 && c4 == 0x1B &&
                        bytes[i + 4] == 0x24 && bytes[i + 5] == 0x42)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                }
            }

        }

        // Each scoring loop counts the bytes that fit its encoding's two- or three-byte patterns
        // and skips past them. For the bytes E3 81 82, the SJIS loop adds 2, the EUC loop adds 0
        // and the UTF-8 loop adds 3, so UTF-8 wins.
        int sjis = 0;
        int euc = 0;
        int utf8 = 0;
        for (int i = 0; i < max - 1; i++)
        {
            c1 = bytes[i];
            c2 = bytes[i + 1];
            if ((0x81 <= c1 && c1 <= 0x9f) || (0xe0 <= c1 && c1 <= 0xfc))
            {
                if ((0x40 <= c2 && c2 <= 0x7e) || (0x80 <= c2 && c2 <= 0xfc))
                {
                    sjis += 2;
                    i++;
                }
            }
        }
        for (int i = 0; i < max - 1; i++)
        {
            c1 = bytes[i];
            c2 = bytes[i + 1];
            if (((0xa1 <= c1 && c1 <= 0xfe) && (0xa1 <= c2 && c2 <= 0xfe))
                || (c1 == 0x8e && (0xa1 <= c2 && c2 <= 0xdf)))
            {
                euc += 2;
                i++;
            }
            else if (i < max - 2)
            {
                c3 = bytes[i + 2];
                if (c1 == 0x8f && (0xa1 <= c2 && c2 <= 0xfe) &&
                       (0xa1 <= c3 && c3 <= 0xfe))
                {
                    euc += 3;
                    i += 2;
                }
            }
        }
        for (int i = 0; i < max - 1; i++)
        {
            c1 = bytes[i];
            c2 = bytes[i + 1];
            if ((0xc0 <= c1 && c1 <= 0xdf) && (0x80 <= c2 && c2 <= 0xbf))
            {
                utf8 += 2;
                i++;
            }
            else if (i < max - 2)
            {
                c3 = bytes[i + 2];
                if ((0xe0 <= c1 && c1 <= 0xef) && (0x80 <= c2 && c2 <= 0xbf) &&
                       (0x80 <= c3 && c3 <= 0xbf))
                {
                    utf8 += 3;
                    i += 2;
                }
            }
        }
        
        // A strictly highest score is required, so ties or all-zero scores return null.
        if (euc > sjis && euc > utf8)
        {
            //EUC
            return Encoding.GetEncoding(51932);
        }
        if (sjis > euc && sjis > utf8)
        {
            //SJIS
            return Encoding.GetEncoding(932);
        }
        if (utf8 > sjis && utf8 > euc)
        {
            //UTF8
            return Encoding.UTF8;
        }
        return null;
    }
}
