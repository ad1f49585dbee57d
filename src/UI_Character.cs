/*
 * Shows character portraits in three slots (left, right, center) and looks up display names, both
 * by matching a SelectCharacter tag against the inspector-set setting list. CharacterShow fills an
 * empty slot with the matching sprite and calls CharacterSpot, which dims all three slots to half
 * alpha and then restores full alpha on the named one. CharacterHide disables slots chosen by
 * lowercase name. InitName only stores stage_num.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Character : MonoBehaviour
{
	[Serializable]
	public struct Character
	{
		public string name;
		public Sprite sprite;
		public SelectCharacter tag;
	}

	public UILabel name_labels;
	public List<Character> setting;
	//キャラ立ち絵
	public UI2DSprite chara_left;
	public UI2DSprite chara_right;
	public UI2DSprite chara_center;
	int stage_num;

	public void InitName(int stagenum)
	{
		stage_num = stagenum;
	}

	/// <summary>
	/// キャラクター立ち絵を一枚書く
	/// </summary>
	/// <param name="tag_name"/>
	/// <param name="situation">"Left" "Right" "Center"</param>
	public void CharacterShow(SelectCharacter tag_name, string situation)
	{
		//リストから画像を取り出す
		for (var i = 0; i < setting.Count; i++)
		{
			// A tag missing from setting leaves every slot unchanged, and a slot that is already
			// enabled keeps its current sprite, so that request changes nothing.
			if (setting[i].tag == tag_name)
			{
				//タグが無い場合、フォーカスを行う
				if (situation == "None")
				{
					// "None" matches no slot name in CharacterSpot, so all three portraits end at
					// half alpha.
					CharacterSpot(situation);
					break;
				}
				//テキストのみの場合
				if (situation == "TextOnly")
				{
					break;
				}
				//表示状態でない画像なら表示する
				if (situation == "Left" && chara_left.enabled == false)
				{
					chara_left.enabled = true;
					chara_left.sprite2D = setting[i].sprite;
					chara_left.MakePixelPerfect();
					CharacterSpot(situation);
					break;
				}
				if (situation == "Right" && chara_right.enabled == false)
				{
					chara_right.enabled = true;
					chara_right.sprite2D = setting[i].sprite;
					CharacterSpot(situation);
					break;
				}
				if (situation == "Center" && chara_center.enabled == false)
				{
					chara_center.enabled = true;
					chara_center.sprite2D = setting[i].sprite;
					CharacterSpot(situation);
				}
			}
		}
	}

	/// <summary>
	/// タグ名に該当するキャラクターを削除する
	/// </summary>
	/// <param name="tag_name"></param>
	public void CharacterHide(string tag_name)
	{
		for (var i = 0; i < setting.Count; i++)
		{
			// Slot names here are lowercase ("left", "all"), unlike the capitalized situation
			// strings that CharacterShow takes.
			if (tag_name == "all" || tag_name == "left")
			{
				chara_left.enabled = false;
			}
			if (tag_name == "all" || tag_name == "right")
			{
				chara_right.enabled = false;
			}
			if (tag_name == "all" || tag_name == "center")
			{
				chara_center.enabled = false;
			}
		}
	}

	/// <summary>
	/// 表示しているキャラのスポットライトをつける
	/// </summary>
	/// <param name="situation"></param>
	public void CharacterSpot(string situation)
	{
		chara_left.color = new Color(1, 1, 1, 0.5f);
		chara_right.color = new Color(1, 1, 1, 0.5f);
		chara_center.color = new Color(1, 1, 1, 0.5f);
		if (situation == "Left")
		{
			chara_left.color = new Color(1, 1, 1, 1);
		}
		else if (situation == "Right")
		{
			chara_right.color = new Color(1, 1, 1, 1);
		}
		else if (situation == "Center")
		{
			chara_center.color = new Color(1, 1, 1, 1);
		}
	}

	/// <summary>
	/// タグ名からキャラクター名を出力する
	/// </summary>
	/// <param name="tag_name"></param>
	/// <returns></returns>
	public string CharacterName(SelectCharacter tag_name)
	{
		//リストから名前を取り出す
		for (var i = 0; i < setting.Count; i++)
		{
			if (setting[i].tag == tag_name)
			{
				return setting[i].name;
			}
		}
		// Returns an empty string when no entry carries the tag.
		return string.Empty;
	}
}
