/*
 * Fades a sprite's color between two Inspector colors by driving an NGUI TweenColor on the same
 * object. Awake caches the tween and one renderer, trying SpriteRenderer, then UISprite, then
 * UI2DSprite, so at most one renderer field is set. The color property reads or writes whichever
 * renderer was found. FadeStart plays start_color to end_color, FadeReverse plays the other way,
 * and each waits out the fade time so a caller can yield on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(TweenColor))]
public class ImageFade : MonoBehaviour
{
	SpriteRenderer uni_sprite;
	UISprite ngui_sprite;
	UI2DSprite ngui_2dsprite;
	TweenColor tween;
	
	/// <summary>
	/// Returns white when no supported renderer was found, and setting it then does nothing.
	/// </summary>
	public Color color
	{
		get
		{
			Color ret = Color.white;
			if (uni_sprite != null)
			{
				ret = uni_sprite.color;
			}
			else if (ngui_2dsprite != null)
			{
				ret = ngui_2dsprite.color;
			}
			else if (ngui_sprite != null)
			{
				ret = ngui_sprite.color;
			}
			return ret;
		}
		set
		{
			if (uni_sprite != null)
			{
				uni_sprite.color = value;
			}
			else if (ngui_2dsprite != null)
			{
				ngui_2dsprite.color = value;
			}
			else if (ngui_sprite != null)
			{
				ngui_sprite.color = value;
			}
			
		}
	}

	public Color start_color = new Color();
	public Color end_color = new Color();

	void Awake()
	{
		// Adds the tween if missing, as a fallback to RequireComponent.
		if (GetComponent<TweenColor>() == null)
		{
			gameObject.AddComponent<TweenColor>();
		}
		tween = GetComponent<TweenColor>();
		if (GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite = GetComponent<SpriteRenderer>();
		}
		else if (GetComponent<UISprite>() != null)
		{
			ngui_sprite = GetComponent<UISprite>();
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite = GetComponent<UI2DSprite>();
		}
	}

	public IEnumerator FadeStart(float time)
	{
		SetFadeTween(start_color, end_color, time);
		// ResetToBeginning before PlayForward restarts from the from color even if an earlier fade
		// ended at the other end.
		tween.ResetToBeginning();
		tween.PlayForward();
		// Waits as long as the tween's duration, so a yielding caller resumes about when the fade
		// ends.
		yield return new WaitForSeconds(time);
	}

	public IEnumerator FadeReverse(float time)
	{
		SetFadeTween(end_color, start_color, time);
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Sets the found renderer back to white without touching the tween.
	/// </summary>
	public void FadeReset()
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite.color = Color.white;
		}
		else if (GetComponent<UISprite>() != null)
		{
			ngui_sprite.color = Color.white;
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite.color = Color.white;
		}
	}

	void SetFadeTween(Color f, Color t, float set_time)
	{
		tween.from = f;
		tween.to = t;
		tween.duration = set_time;
	}
}
