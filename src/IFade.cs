/*
 * Contract for an image that fades through a mask's cutout range and mask texture.
 */
using UnityEngine;

/// <summary>
/// マスクでフェードする画像(FadeImage)
/// </summary>
public interface IFade
{
    float Range { get; }

    void UpdateMaskCutout(float range);

    void UpdateMaskTexture(Texture texture);
}
