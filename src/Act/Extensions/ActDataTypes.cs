namespace Act.Extensions
{
    /// <summary>
    /// 値を使う端末
    /// </summary>
    public enum DEVICE_TYPE
    {
        ALL,
        ANDROID,
        IOS,
    }

    /// <summary>
    /// 値の取得元
    /// </summary>
    public enum LOAD_TYPE
    {
        SERVER,
        LOCAL,
    }

    /// <summary>
    /// 値の型
    /// </summary>
    public enum DATA_TYPE
    {
        STRING,
        INT,
        FLOAT,
        BOOL,
    }
}
