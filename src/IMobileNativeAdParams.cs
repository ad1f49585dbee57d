/// <summary>
/// ネイティブアドのリクエストパラメータを生成するクラス
/// </summary>
public class IMobileNativeAdParams
{
    /// <summary>
    /// Defaults ask for one ad with images fetched; change the properties before requesting.
    /// </summary>
    public IMobileNativeAdParams()
    {
        requestAdCount = 1;
        nativeImageGetFlag = true;
    }

    /// <summary>
    /// 希望する広告の数
    /// </summary>
    public int requestAdCount { get; set; }
    /// <summary>
    /// 画像取得フラグをfalseにしているとき、pictureResource.iconUrlとpictureResource.coverUrlのみ取得
    /// </summary>
    public bool nativeImageGetFlag { get; set; }
}
