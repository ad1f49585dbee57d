/*
 * Enums name the interstitial and rewarded-video networks, when an interstitial may be shown, and
 * the states a rewarded video passes through. MovieEvent is the delegate that reports a network
 * name, a state and a log object.
 */
namespace AdExtension
{
    /// <summary>
    /// インステ広告の種類
    /// </summary>
    public enum AdInsteType
    {
        /// <summary>
        /// None is the first value, so an unset AdInsteType field defaults to it.
        /// </summary>
        None,
        Nend,
        NendFull,
        NendInsteMovie,
        Imobile,
        ImobileText,
        ImobileBig,
        UnityAds,
        Zucks,
        GoodAd,
        Five,
        Admob,
        Fluct,
        ImobileAdx,
        Zalviza,
    }

    /// <summary>
    /// 報酬動画広告の種類
    /// </summary>
    public enum AdMovieType
    {
        Nend,
        Maio,
        Vungle,
        UnityAds,
        ImobileAdx,
        Zalviza,
    }

    /// <summary>
    /// インステ広告を出す場面
    /// </summary>
    public enum AdInsteShowTiming
    {
        BACKGROUND,
        SELECT,
    }

    /// <summary>
    /// 報酬動画の状態
    /// </summary>
    public enum MovieState
    {
        LOAD_COMPLETE,
        FAILD,
        PLAY,
        SKIP,
        FINISH,
        CLOSE,
    }

    /// <summary>
    /// 報酬動画のイベント(広告名、状態、ログ)
    /// </summary>
    public delegate void MovieEvent(string movietype, MovieState state, object log);
}
