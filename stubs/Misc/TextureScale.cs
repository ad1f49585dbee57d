// Stand-in for the TextureScale helper script: resizes a texture's pixels in place by bilinear sampling.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        var source = tex.GetPixels();
        int w = tex.width, h = tex.height;
        var result = new Color[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
            for (int x = 0; x < newWidth; x++)
            {
                float fx = newWidth > 1 ? x * (w - 1f) / (newWidth - 1) : 0, fy = newHeight > 1 ? y * (h - 1f) / (newHeight - 1) : 0;
                int x0 = (int)fx, y0 = (int)fy, x1 = Mathf.Min(x0 + 1, w - 1), y1 = Mathf.Min(y0 + 1, h - 1);
                var top = Color.Lerp(source[y0 * w + x0], source[y0 * w + x1], fx - x0);
                var bottom = Color.Lerp(source[y1 * w + x0], source[y1 * w + x1], fx - x0);
                result[y * newWidth + x] = Color.Lerp(top, bottom, fy - y0);
            }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(result);
        tex.Apply();
    }
}
