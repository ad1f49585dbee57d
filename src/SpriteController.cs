/*
 * Swaps the sprite shown on a Unity SpriteRenderer or an NGUI UI2DSprite, choosing from a
 * reorderable list by name or index. Awake copies each sprite's name into a parallel list that
 * Change and GetNowSpriteNum search. When both renderers are assigned, only unity_sprite is used.
 */
using System.Collections.Generic;
using Malee;
using UnityEngine;

public class SpriteController : MonoBehaviour
{
	[System.Serializable]
	public class SpriteList : ReorderableArray<Sprite> { }
	
	[Reorderable]
	public SpriteList sprite;

	[SerializeField]SpriteRenderer unity_sprite;
	[SerializeField]UI2DSprite ngui_sprite;

	/// <summary>
	/// name[i] holds sprite[i]'s name, so the sprite list must not change after Awake.
	/// </summary>
	List<string> name = new List<string>();

	void Awake()
	{
		for (int i = 0; i < sprite.Count; i++)
		{
			name.Add(sprite[i].name);
		}
	}

	public void Change(string spritename)
	{
		if (unity_sprite != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				// Linear search; with duplicate names the first one wins.
				if (name[i] == spritename)
				{
					unity_sprite.sprite = sprite[i];
					return;
				}
			}
		}
		else if (ngui_sprite != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (name[i] == spritename)
				{
					ngui_sprite.sprite2D = sprite[i];
					return;
				}
			}
		}
		// Reached when no sprite has that name or neither renderer is assigned.
		Debug.Log("Error: " + spritename + " is not.");
	}

	public void ChangeNum(int num)
	{
		if (unity_sprite != null)
		{
			// num is not range-checked and must be from 0 to sprite.Count - 1.
			unity_sprite.sprite = sprite[num];
		}
		else if (ngui_sprite != null)
		{
			ngui_sprite.sprite2D = sprite[num];
		}
	}
	
	public string GetNowSprite()
	{
		if (unity_sprite != null)
		{
			return unity_sprite.sprite.name;
		}
		else if (ngui_sprite != null)
		{
			return ngui_sprite.sprite2D.name;
		}
		// Empty when neither renderer is assigned.
		return string.Empty;
	}

	public int GetNowSpriteNum()
	{
		if (unity_sprite != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (name[i] == unity_sprite.sprite.name)
				{
					return i;
				}
			}
		}
		else if (ngui_sprite != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (name[i] == ngui_sprite.sprite2D.name)
				{
					return i;
				}
			}
		}
		// -1 when the current sprite isn't in the list or no renderer is assigned.
		return -1;
	}
}
