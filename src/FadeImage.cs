/*
 * UI Graphic that feeds its material. UpdateMaskCutout writes 1 - range to _Range (0.3 gives 0.7)
 * and disables the component when range is 0. UpdateMaskTexture sets _MaskTex and the graphic's
 * color.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : Graphic, IFade
{

	[SerializeField]
	private Texture maskTexture;

	public float Range
	{
		get;
		private set;
	}

	public void UpdateMaskCutout(float range)
	{
		enabled = true;
		material.SetFloat("_Range", 1 - range);
		var mask = GetComponent<Mask>();
		
		if(range == 0)
		{
			enabled = false;
		}		
	}

	public void UpdateMaskTexture(Texture texture)
	{
		material.SetTexture("_MaskTex", texture);
		material.SetColor("_Color", this.color);
	}
}
