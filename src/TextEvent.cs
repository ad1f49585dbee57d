using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 台詞イベント(GameEngine.stage_text に並ぶ)
/// parameters の最後は character が None の行で終わる
/// </summary>
[Serializable]
public class TextEvent
{
    public string event_name;
    public List<TextParameter> parameters = new List<TextParameter>();
    public bool text_log;
}

/// <summary>
/// 台詞一行分
/// </summary>
[Serializable]
public class TextParameter
{
    public SelectCharacter character;
    public SelectCharaFace charaface;
    public SelectSituation situation;
    public Color text_color = Color.white;
    public string text;
    public List<TextTag> tags = new List<TextTag>();
}

/// <summary>
/// 台詞内の文字列(target、"前/後"で範囲指定)に付けるタグ
/// tag_code が[w..]なら表示速度、それ以外の[..]なら色等、[]が無ければテキストギミック
/// </summary>
[Serializable]
public class TextTag
{
    public string target;
    public string tag_code;
}

/// <summary>
/// 話すキャラクター(None はイベントの終わり)
/// </summary>
public enum SelectCharacter
{
    None,
    System,
    Boku,
    Mama,
    Kami,
}

/// <summary>
/// キャラクターの表情
/// </summary>
public enum SelectCharaFace
{
    Normal,
    Smile,
    Sad,
    Surprise,
}

/// <summary>
/// 立ち絵の出し方
/// </summary>
public enum SelectSituation
{
    Single_Left,
    Single_Right,
    Single_Center,
    Multi_Left,
    Multi_Right,
    Multi_Center,
    TextOnly,
}
