/*
 * Saves the current screen as a PNG at one fixed path under Application.persistentDataPath and
 * loads PNG files back into textures. The capture coroutines wait for the end of the frame so the
 * rendered image is complete, then call an optional callback. The load overloads all go through
 * _ReadTexture and ReadPngFile.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;



public class ScreenShot
{
    /// <summary>
    /// Initialised once, when the class is first used; every capture overwrites the same file.
    /// </summary>
    static string filepath = Application.persistentDataPath + "/Screenshot.png";
    public static string FilePath
    {
        get { return filepath; }
    }
    public static string FileName
    {
        get
        {
            return Path.GetFileName(FilePath);
        }

    }

    // スクリーンショットを撮る
    public static IEnumerator ICaptureScreenshot(System.Action action = null)
    {
        yield return new WaitForEndOfFrame();
        // Only the file name is passed here, not FilePath, and the callback runs straight after
        // the call.
        ScreenCapture.CaptureScreenshot(FileName);
        Debug.Log("ScreenshotPath---->" + FilePath);
        if (action != null) action();

    }

    public static IEnumerator ITakeScreenShot(System.Action action = null)
    {
        yield return new WaitForEndOfFrame();
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Height becomes 500 and width keeps the aspect ratio: on a 1920x1080 screen,
        // 500/1080*1920 is about 888.9, truncated to 888.
        TextureScale.Bilinear(ss, (int)(500f / Screen.height * Screen.width), 500);
        ss.Apply();
        yield return new WaitForEndOfFrame();
        byte[] bytes = ss.EncodeToPNG();
        using (FileStream fs = new FileStream(FilePath, FileMode.Create))
        {
            try
            {
                var writer = new BinaryWriter(fs);
                writer.Write(bytes);
                Debug.Log("ScreenshotPath---->" + FilePath);
                writer.Close();
                // The callback runs only after a successful write; an exception is logged and the
                // callback is skipped.
                if (action != null) action();
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("ScreenshotPath---->" + FilePath);
                Debug.LogWarning(e.Message);
            }

        }

    }

    public static Texture LoadScreenShot()
    {
        // The default size uses height 580 and a width scaled by the screen's aspect ratio, as
        // ITakeScreenShot does.
        return _ReadTexture(FilePath, (int)(580f / Screen.height * Screen.width), 580);
    }
    public static Texture LoadScreenShot(string path)
    {
        return _ReadTexture(path, (int)(580f / Screen.height * Screen.width), 580);
    }
    public static Texture LoadScreenShot(int width, int height)
    {
        return _ReadTexture(FilePath, width, height);
    }
    public static Texture LoadScreenShot(string path, int width, int height)
    {
        return _ReadTexture(path, width, height);
    }
    /// <summary>
    /// アタッチされたテクスチャを上書きするだけのテクスチャを読み込む
    /// </summary>
    /// <param name="path">パス</param>
    static Texture _ReadTexture(string path, int width, int height)
    {
        byte[] readBinary = ReadPngFile(path);
        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);

        // LoadImage resizes the texture to the PNG's own dimensions, so width and height matter
        // only when loading fails, and then the blank texture is returned unnamed.
        if (texture.LoadImage(readBinary))  // LoadImage()の引数にbyte[]を渡すことで画像読込みテクスチャに反映してくれる
        {
            texture.name = "スクショ";

            texture.filterMode = FilterMode.Bilinear;        // 画像の表示方法を変更 
            texture.wrapMode = TextureWrapMode.Clamp;
        }
        return texture;
    }
    /// <summary>
    /// 画像読込みのバイナリデータ作成
    /// </summary>
    /// <param name="path">パス</param>
    static private byte[] ReadPngFile(string path)
    {
        //バイナリ読込み
        byte[] readBinary = null;
        using (FileStream fileSteam = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            try
            {
                var writer = new BinaryReader(fileSteam);
                readBinary = writer.ReadBytes((int)writer.BaseStream.Length);
                writer.Close();
                Debug.Log("ScreenshotPath---->" + path);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("ScreenshotPath---->" + path);
                Debug.LogWarning(e.Message);
            }

        }
        // Null when reading failed inside the try.
        return readBinary;

    }
}
