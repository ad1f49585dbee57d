/*
 * Runs interstitial and rewarded-video ads from several networks behind one persistent singleton.
 * Init turns configuration strings into a network for two interstitial slots and one
 * rewarded-video network, then creates the matching SDK objects as children of this object. When a
 * network fails to init or show, its name is parsed from the exception message and removed from
 * the comma-separated backup list, and the first backup that initializes takes over; rewarded
 * video falls back to Maio, then Unity Ads. Teardown and pause reach network objects through two
 * private events, and playback progress reaches callers through the static OnMovieEvent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using AdExtension;
using AdData;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.FullBoard;
using NendUnityPlugin.AD.Video;
using NendUnityPlugin.Platform;
using NendUnityPlugin.Common;
using DravoLix.AD;
using Imobile;
using Zucks;
using GoogleMobileAds.Api;
using System.Text;

/// <summary>
/// All static properties below go through Instance, so the singleton component must exist before
/// any of them is read or written.
/// </summary>
public class AdInterstitial : AdExtension.Singleton<AdInterstitial>
{
    /// <summary>
    /// Backing field for InsteType, the slot shown by FocusInsteShow and InterstitialShow; it is
    /// serialized but hidden in the Inspector.
    /// </summary>
    [SerializeField, HideInInspector]
    private AdInsteType instetype;
    public static AdInsteType InsteType
    {
        get { return Instance.instetype; }
        private set { Instance.instetype = value; }
    }
    /// <summary>
    /// Backing field for SelectInsteType, the slot shown by SelectInsteShow and StageSelectAdShow.
    /// </summary>
    [SerializeField, HideInInspector]
    private AdInsteType selectinstetype;
    public static AdInsteType SelectInsteType
    {
        get { return Instance.selectinstetype; }
        private set { Instance.selectinstetype = value; }
    }
    /// <summary>
    /// Backing field for the rewarded-video network; MovieShow and IsMovie branch on it, and load
    /// or show failures rewrite it to Maio or UnityAds.
    /// </summary>
    [SerializeField, HideInInspector]
    private AdMovieType movietype;
    public static AdMovieType MovieType
    {
        get
        {
            return Instance.movietype;
        }

        private set
        {
            Instance.movietype = value;
        }
    }
    /// <summary>
    /// One-shot suppression flag: when true, the next Show call clears it and shows nothing.
    /// Full-screen, video and MoreApp shows set it so the interstitial that follows is skipped
    /// once.
    /// </summary>
    public static bool IsExclusion { get; set; }

    /// <summary>
    /// Set only by AdInit, so a second Init with ads enabled reloads the slot types but leaves
    /// existing network objects in place.
    /// </summary>
    bool isinit;
    /// <summary>
    /// Comma-separated backup network names, refreshed from "sub_inste" on every Init with spaces
    /// removed, and shortened by InitInsteDelete each time a network fails.
    /// </summary>
    string sub_inste;

    #region インステ
    //nend広告
    NendAdInterstitial_Custom nendinste;
    NendInsteData nendinstedata;
    /// <summary>
    /// Spot ID passed to Load, kept so NendInsteShow shows the same spot that was loaded.
    /// </summary>
    string nendinste_spotid;
    NendAdFullBoard nendfullboard;
    /// <summary>
    /// Full-board settings, shared by NendFullInit and NendInsteMovieInit, which uses them as the
    /// video's fallback full board.
    /// </summary>
    NendInsteData nendfulldata;
    NendAdInterstitialVideo nendinstemovie;
    NendInsteData nendinstemoviedata;
    //インモビ
    Imobile.ImobileAdFullScreen imobile_inste;
    //インモビ
    Imobile.ImobileAdFullScreen imobile_fullscreen;
    //インモビ
    Imobile.ImobileAdFullScreen imobile_text;
    //ZucksAd
    Zucks.ZucksAdInterstitial zucks_inter;
    //GoogleAds
    Dictionary<string, GoogleMobileAds.Api.InterstitialAd> googleinstes = new Dictionary<string, GoogleMobileAds.Api.InterstitialAd>();
    GoogleAdsData googleadsdata;
    /// <summary>
    /// Name of the Google-based interstitial last passed to GoogleAdsShow; the close handler uses
    /// it to pick which dictionary entry to destroy and reload.
    /// </summary>
    string googleads_show;
    //google2
    GoogleMobileAds.Api.RewardBasedVideoAd googlemovie;
    /// <summary>
    /// Name reported in logs and OnMovieEvent for the Google rewarded video; only
    /// AdMovieType.ImobileAdx maps to a non-empty name.
    /// </summary>
    string movie_aspname;
    /// <summary>
    /// Static so the static IsMovie getter can read it; true only between a Google rewarded-video
    /// load and a failed load or the next GoogleAdMovieInit.
    /// </summary>
    static bool is_googlemovie;
    GoogleAdsData google_moviedata;
    //グッドアド
    GoodAdPlugin goodad;
    //ヴィードルインステ動画
    DravoLix.AD.ZalvizaAd viidleinstemovie;
    ZalvizaInsteData viidleinstemoviedata;

    /// <summary>
    /// Teardown callbacks added by each network as it is created; OnDestroy raises it once for all
    /// of them.
    /// </summary>
    private event Action OnInsteDestroy;
    /// <summary>
    /// Pause and resume callbacks, currently added only by the Zalviza objects, raised from
    /// OnApplicationPause.
    /// </summary>
    private event Action<bool> OnInsteApplicationPause;
    #endregion

    #region 報酬動画
    //ムービーチェック
    static bool ismovie;
    /// <summary>
    /// Static, so subscribers outlive scene changes and are cleared only by MovieDispose; handlers
    /// receive the network name, a MovieState and an optional extra such as a Maio fail reason.
    /// </summary>
    public static event MovieEvent OnMovieEvent;
    //nendムービー
    NendAdRewardedVideo nendmovie;
    NendInsteData nendmoviedata;
    //maio
    MaioData maiodata;
    /// <summary>
    /// Guards MaioInit so the SDK is started and its static events are subscribed only once per
    /// run.
    /// </summary>
    bool ismaioinit;
    //ヴィードル動画
    DravoLix.AD.ZalvizaAd viidlemovie;
    ZalvizaInsteData viidlemoviedata;
    #endregion

    //js呼び出し用
    static Action jw;

    #region 構築・破棄
    /// <summary>
    /// A duplicate instance stops here, so only the surviving singleton is kept across scene loads.
    /// </summary>
    void Awake()
    {
        if (!CheckInstance())
            return;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Releases every network object that subscribed to OnInsteDestroy.
    /// </summary>
    void OnDestroy()
    {
        InsteDestroy();
    }

    /// <summary>
    /// Forwards Unity's pause and resume to the network objects that need to pause playback.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        InsteApplicationPause(pause);
    }
    #endregion

    #region インステ初期化関連
    /// <summary>
    /// The backup list is re-read before the early return, so a later Init also restores names that
    /// earlier failures removed, even though no new network objects are created on that path.
    /// </summary>
    public void Init()
    {
        sub_inste = Act.ActData.GetString("sub_inste").Replace(" ", string.Empty);

        // Already initialized: only the slot types are re-read; an object for a newly chosen
        // network is not created here.
        if (isinit)
        {
            AdSettingLoad();
            return;
        }

        // With ads disabled, isinit stays false, so each Init call takes this path again; this is
        // why UnityAdsInit drops earlier subscriptions before adding its own.
        if (!AdUtility.IsAd)
        {
            AdDisableInit();
            return;
        }

        AdInit();
    }

    /// <summary>
    /// Sets up rewarded video and one fixed interstitial network by region: nend in Japan, Fluct
    /// elsewhere. SelectInsteType is left unchanged, and init errors are not caught here.
    /// </summary>
    private void AdDisableInit()
    {
        MovieInit();
        switch (AdUtility.IsJapan)
        {
            case true:
                InsteType = AdInsteType.Nend;
                NendInsteInit();
                break;

            case false:
                InsteType = AdInsteType.Fluct;
                FluctInit();
                break;
        }
    }

    /// <summary>
    /// 広告初期化
    /// </summary>
    private void AdInit()
    {
        // Types are read first because InsteInit initializes whichever networks they name;
        // MovieInit runs after the interstitial slots are settled.
        AdSettingLoad();
        InsteInit();
        MovieInit();
        isinit = true;
    }

    #region インステ設定類
    /// <summary>
    /// 各種設定読込
    /// </summary>
    private void AdSettingLoad()
    {
        //通常クエストのインステート設定読込
        string instemode = string.Empty;
        // Outside Japan the world setting replaces the Japanese one; an empty or unknown value
        // falls back to nend in AdTypeCheck.
        instemode = Act.ActData.GetString("interstitialmode");
        if (!AdUtility.IsJapan)
            instemode = Act.ActData.GetString("world_interstitialmode");
        InsteType = AdTypeCheck(AdInsteShowTiming.BACKGROUND, instemode);

        //ステージセレクトのインステート設定読込
        string focusmode = string.Empty;
        focusmode = Act.ActData.GetString("stageselectfullmode");
        // Outside Japan the stage-select slot is always Fluct, whatever the configuration says.
        if (!AdUtility.IsJapan)
            focusmode = "fluct";
        SelectInsteType = AdTypeCheck(AdInsteShowTiming.SELECT, focusmode);
    }

    /// <summary>
    /// 各インステタイプ設定読込
    /// </summary>
    private AdInsteType AdTypeCheck(AdInsteShowTiming timing, string mode)
    {
        // nend is the default, so any string not matched below, including empty, yields
        // AdInsteType.Nend. "imobilebig" and "imobilefull" both give ImobileBig. The timing
        // argument does not affect the result.
        AdInsteType type = AdInsteType.Nend;
        if (mode == "nend")
            type = AdInsteType.Nend;
        else if (mode == "nendfull")
            type = AdInsteType.NendFull;
        else if (mode == "nmovie")
            type = AdInsteType.NendInsteMovie;
        else if (mode == "goodad")
            type = AdInsteType.GoodAd;
        else if (mode == "imobile")
            type = AdInsteType.Imobile;
        else if (mode == "imobiletext")
            type = AdInsteType.ImobileText;
        else if (mode == "imobilebig" || mode == "imobilefull")
            type = AdInsteType.ImobileBig;
        else if (mode == "unityads")
            type = AdInsteType.UnityAds;
        else if (mode == "zucks")
            type = AdInsteType.Zucks;
        else if (mode == "five")
            type = AdInsteType.Five;
        else if (mode == "admob")
            type = AdInsteType.Admob;
        else if (mode == "fluct")
            type = AdInsteType.Fluct;
        else if (mode == "imobileadx")
            type = AdInsteType.ImobileAdx;
        else if (mode == "unityads")
            type = AdInsteType.UnityAds;
        else if (mode == "zalviza")
            type = AdInsteType.Zalviza;

        return type;
    }
    #endregion

    /// <summary>
    /// インステ広告初期化
    /// </summary>
    private void InsteInit()
    {
        //AdInsteの広告を初期化
        try
        {
            // Each slot is initialized on its own, so one failing network does not stop the other
            // slot. When both slots name the same network, most init methods see their object
            // already exists and do nothing the second time.
            InsteTypeInit(InsteType);
        }
        catch (AdInitException ex)
        {
            // The replacement comes from InsteInitErr: a message such as "zucks Init Exception" is
            // reduced to "zucks", that name is removed from sub_inste, and the first backup that
            // initializes is returned, or None if none does.
            InsteType = InsteInitErr(ex);
        }

        //AdStageSelectの広告を初期化
        try
        {
            InsteTypeInit(SelectInsteType);
        }
        catch (AdInitException ex)
        {
            SelectInsteType = InsteInitErr(ex);
        }
    }

    /// <summary>
    /// 初期化失敗時
    /// </summary>
    /// <param name="ex">AdInitException</param>
    /// <returns></returns>
    private AdInsteType InsteInitErr(AdInitException ex)
    {
        //アセットボンドからデータ取得できなかったASP名
        string aspname = ex.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
        //初期化できないASPを設定から削除
        InitInsteDelete(aspname);
        LogWarning("AdInitException ASP Name: " + aspname);

        //新たな広告の初期化
        return SubInsteInit();
    }


    /// <summary>
    /// 各インステーの初期化
    /// </summary>
    /// <param name="value"></param>
    private void InsteTypeInit(AdInsteType value)
    {
        // Maps the slot type to its config name and init method. UnityAds and None have no branch
        // here, so they pass without any initialization.
        try
        {
            if (value == AdInsteType.Nend)
                InitException("nend", NendInsteInit);

            else if (value == AdInsteType.NendFull)
                InitException("nendfull", NendFullInit);

            else if (value == AdInsteType.NendInsteMovie)
                InitException("nmovie", NendInsteMovieInit);

            else if (value == AdInsteType.Imobile)
                InitException("imobile", ImobileInsteInit);

            else if (value == AdInsteType.ImobileText)
                InitException("imobiletext", ImobileTextPopupInit);

            else if (value == AdInsteType.ImobileBig)
                InitException("imobilebig", ImobileFullScreenInit);

            else if (value == AdInsteType.Zucks)
                InitException("zucks", ZucksInit);

            else if (value == AdInsteType.GoodAd)
                InitException("goodad", GoodAdInit);

            else if (value == AdInsteType.Five)
                InitException("five", FiveAdInit);

            else if (value == AdInsteType.Admob)
                InitException("admob", AdmobInit);

            else if (value == AdInsteType.Fluct)
                InitException("fluct", FluctInit);

            else if (value == AdInsteType.ImobileAdx)
                InitException("imobileadx", ImobileAdxInit);

            else if (value == AdInsteType.Zalviza)
                InitException("zalviza", ZalvizaInsteMovieInit);
        }
        catch (AdInitException exception)
        {
            //アセットボンドからデータ取得できなかったASP名
            string aspname = exception.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
            //新たなニューAdInitExceptionをスローする
            string message = string.Format("{0} Init Exception", aspname);
            // InitException already reports "{name} Init Exception"; the name is recovered and
            // rethrown in the same format so InsteInit and its callers can parse it the same way.
            throw new AdInitException(message, exception);
        }
    }

    /// <summary>
    /// 各インステーの切り替え
    /// </summary>
    /// <param name="value"></param>
    private void InsteTypeChange(AdInsteType value)
    {
        // Points both slots at one network; it does not initialize that network.
        InsteType = value;
        SelectInsteType = value;
    }

    /// <summary>
    /// 予備の広告初期化処理
    /// </summary>
    private AdInsteType SubInsteInit()
    {
        // Returns None when the list is empty or every entry fails, and callers assign that to the
        // slot, after which Show matches no branch and displays nothing.
        AdInsteType type = AdInsteType.None;
        // Example: with sub_inste "zucks,admob", zucks is tried first; if it initializes, Zucks is
        // returned and admob is never touched.
        string[] strs = sub_inste.Split(new char[] { ',' });
        for (int i = 0; i < strs.Length; i++)
        {
            string inste = strs[i];
            // Empty entries, such as the single entry from splitting an empty list, are skipped.
            if (string.IsNullOrEmpty(inste))
                continue;
            Log("New InitInste: " + inste);
            try
            {
                if (inste == "nend")
                {
                    InitException(inste, NendInsteInit);
                    type = AdInsteType.Nend;
                    break;
                }

                else if (inste == "nendfull")
                {
                    InitException(inste, NendFullInit);
                    type = AdInsteType.NendFull;
                    break;
                }

                else if (inste == "nmovie")
                {
                    InitException(inste, NendInsteMovieInit);
                    type = AdInsteType.NendInsteMovie;
                    break;
                }

                else if (inste == "imobile")
                {
                    InitException(inste, ImobileInsteInit);
                    type = AdInsteType.Imobile;
                    break;
                }

                else if (inste == "imobiletext")
                {
                    InitException(inste, ImobileTextPopupInit);
                    type = AdInsteType.ImobileText;
                    break;
                }

                else if (inste == "imobilebig" || inste == "imobilefull")
                {
                    InitException(inste, ImobileFullScreenInit);
                    type = AdInsteType.ImobileBig;
                    break;
                }

                else if (inste == "zucks")
                {
                    InitException(inste, ZucksInit);
                    type = AdInsteType.Zucks;
                    break;
                }

                else if (inste == "goodad")
                {
                    InitException(inste, GoodAdInit);
                    type = AdInsteType.GoodAd;
                    break;
                }

                else if (inste == "five")
                {
                    InitException(inste, FiveAdInit);
                    type = AdInsteType.Five;
                    break;
                }

                else if (inste == "admob")
                {
                    InitException(inste, AdmobInit);
                    type = AdInsteType.Admob;
                    break;
                }

                else if (inste == "fluct")
                {
                    InitException(inste, FluctInit);
                    type = AdInsteType.Fluct;
                    break;
                }

                else if (inste == "imobileadx")
                {
                    InitException(inste, ImobileAdxInit);
                    type = AdInsteType.ImobileAdx;
                    break;
                }

                else if (inste == "unityads")
                {
                    // Unity Ads needs no per-slot init here; its events are wired in UnityAdsInit
                    // from MovieInit.
                    type = AdInsteType.UnityAds;
                    break;
                }

                else if (inste == "zalviza")
                {
                    InitException(inste, ZalvizaInsteMovieInit);
                    type = AdInsteType.Zalviza;
                    break;
                }
            }
            catch (AdInitException exception)
            {
                //アセットボンドからデータ取得できなかったASP名
                string aspname = exception.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
                //初期化できないASPを設定から削除
                InitInsteDelete(aspname);
                // After a failure the failed name has been removed from sub_inste, so the list is
                // split again and i set to -1, which the loop's i++ turns into 0: the scan
                // restarts from the first remaining backup.
                strs = sub_inste.Split(new char[] { ',' });
                LogWarning("AdInitException ASP Name: " + aspname);
                LogWarning("AdInitException New InitInste: " + sub_inste);
                i = -1;
            }
        }
        // Any entry that matches no name above is skipped without being removed.
        return type;
    }

    /// <summary>
    /// 初期化できないインステ広告を設定から削除する
    /// </summary>
    /// <param name="aspname"></param>
    private void InitInsteDelete(params string[] aspnames)
    {
        // Removes every exact match of the given names and rejoins the rest. Example:
        // "nend,imobile,zucks" minus "imobile" gives "nend,,zucks," before cleanup and
        // "nend,zucks" after it.
        string[] strs = sub_inste.Split(new char[] { ',' });
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < strs.Length; i++)
        {
            for (int j = 0; j < aspnames.Length; j++)
            {
                // Comparison is exact and case-sensitive, so a name must match the config
                // spelling, with spaces already stripped by Init.
                if (strs[i] == aspnames[j]) strs[i] = string.Empty;
            }
            sb.Append(strs[i]).Append(",");
        }
        // Collapses doubled commas left by blanked entries, and the trims remove commas at either
        // end.
        sub_inste = sb.ToString().Replace(",,", ",");
        sub_inste = sub_inste.TrimStart(',').TrimEnd(',');
    }
    #endregion

    #region 例外処理
    /// <summary>
    /// 初期化例外チェック
    /// </summary>
    /// <param name="aspname"></param>
    /// <param name="action"></param>
    private void InitException(string aspname, Action action)
    {
        // Logs "{name} Init" and runs the init action through AdExtensions.ExceptionCheck. An
        // AdException is rethrown as AdInitException with the message "{name} Init Exception", the
        // format every catch in this class parses the name from.
        try
        {
            string msg = string.Format("{0} Init", aspname);
            Log(msg);
            AdExtensions.ExceptionCheck(action);
        }
        catch (AdException exception)
        {
            //キャッチした例外に新たな情報を付加してスローする
            string message = string.Format("{0} Init Exception", aspname);
            throw new AdInitException(message, exception);
        }
    }

    /// <summary>
    /// Same as InitException but for showing: it logs "{name} Show" and rethrows an AdException as
    /// AdShowException with the message "{name} Show Exception".
    /// </summary>
    private void ShowException(string aspname, Action action)
    {
        try
        {
            string msg = string.Format("{0} Show", aspname);
            Log(msg);
            AdExtensions.ExceptionCheck(action);
        }
        catch (AdException exception)
        {
            //キャッチした例外に新たな情報を付加してスローする
            string message = string.Format("{0} Show Exception", aspname);
            throw new AdShowException(message, exception);
        }
    }
    #endregion

    /// <summary>
    /// インステ広告表示
    /// </summary>
    private void Show(AdInsteType type)
    {
        // An exclusive ad shown earlier consumes this one show request: the flag is cleared and
        // nothing is displayed, so only the next request after it shows.
        if (AdInterstitial.IsExclusion)
        {
            AdInterstitial.IsExclusion = false;
            return;
        }

        try
        {
            // Dispatches to the network's show method. None and unmatched types fall through and
            // show nothing.
            if (type == AdInsteType.Nend)
                NendInsteShow();

            else if (type == AdInsteType.NendFull)
                NendFullShow();

            else if (type == AdInsteType.NendInsteMovie)
                NendInsteMovieShow();

            else if (type == AdInsteType.Imobile)
                ImobileInsteShow();

            else if (type == AdInsteType.ImobileText)
                ImobileTextPopupShow();

            else if (type == AdInsteType.ImobileBig)
                ImobileFullScreenShow();

            else if (type == AdInsteType.Zucks)
                ZucksShow();

            else if (type == AdInsteType.GoodAd)
                GoodAdInsteShow();

            else if (type == AdInsteType.Five)
                FiveShow();

            else if (type == AdInsteType.Admob)
                AdmobShow();

            else if (type == AdInsteType.Fluct)
                FluctShow();

            else if (type == AdInsteType.ImobileAdx)
                ImobileAdxShow();

            else if (type == AdInsteType.UnityAds)
                UnityAdsShow();

            else if (type == AdInsteType.Zalviza)
                ZalvizaInsteMovieShow();
        }
        catch (AdShowException exception)
        {
            //アセットボンドからデータ取得できなかったASP名
            string aspname = exception.Message.Replace("Show Exception", string.Empty).Replace(" ", string.Empty);
            //初期化できないASPを設定から削除
            InitInsteDelete(aspname);
            // A show failure removes the network from the backup list, parsing "{name} Show
            // Exception" the same way as for init, and then initializes the first remaining
            // backup, which takes over each slot that used the failed network.
            LogWarning("AdShowException ASP Name: " + aspname);

            //新たな広告の初期化
            AdInsteType newtype = SubInsteInit();
            // Only the slots that were using the failed network are moved; a slot on another
            // network keeps its type.
            if (InsteType == type) InsteType = newtype;
            if (SelectInsteType == type) SelectInsteType = newtype;
            LogWarning("AdInitException New InitInste: " + InsteType);
        }
    }

    /// <summary>
    /// Stage選択時画面用広告
    /// </summary>
    public virtual void FocusInsteShow()
    {
        // Shows the InsteType slot, the one configured by "interstitialmode" or
        // "world_interstitialmode".
        Show(InsteType);
    }

    /// <summary>
    /// Stage選択画面用広告
    /// </summary>
    public virtual void SelectInsteShow()
    {
        // Shows the SelectInsteType slot, the one configured by "stageselectfullmode", or Fluct
        // outside Japan.
        Show(SelectInsteType);
    }

    /// <summary>
    /// クエスト終了後からホーム画面への移動時の広告
    /// </summary>
    [Obsolete("Old Method: New FocusInsteShow")]
    public virtual void InterstitialShow()
    {
        Show(InsteType);
    }

    /// <summary>
    /// Stage選択画面用広告
    /// </summary>
    [Obsolete("Old Method: New SelectInsteShow")]
    public virtual void StageSelectAdShow()
    {
        Show(SelectInsteType);
    }

    /// <summary>
    /// MoreAppでは他のインステ広告が表示されないように
    /// 広告の排他制御をオン
    /// </summary>
    public void MoreAppShow()
    {
        Log("AdInterstitial->MoreAppShow");
        // The flag is set before the Unity Ads show, so the next interstitial request is skipped
        // even if the Unity Ads show does not happen. A Unity Ads failure surfaces here as
        // AdShowException, because this path does not go through Show's catch.
        IsExclusion = true;
        UnityAdsShow();
    }

    /// <summary>
    /// Destroy
    /// </summary>
    private void InsteDestroy()
    {
        // A null check is needed because raising an event with no subscribers would throw.
        if (OnInsteDestroy != null)
            OnInsteDestroy();
    }

    private void InsteApplicationPause(bool isPaused)
    {
        if (OnInsteApplicationPause != null)
            OnInsteApplicationPause(isPaused);
    }

    #region Nend

    /// <summary>
    /// nendインステ広告初期化
    /// </summary>
    private void NendInsteInit()
    {
        // When NendData is null, the field keeps any value from an earlier call, so only a field
        // that was never set triggers the failure path.
        if (AdDataUtility.NendData != null) nendinstedata = AdDataUtility.NendData.Inste;
        if (nendinstedata == null)
        {
            InitInsteDelete("nend");
            InitAvailabilityErrLog(this, "NendInste");
            NendInsteDestroy();
            throw new AdInitException("nend");
        }
        if (nendinste == null)
        {
            // The component lives on a child object, so it stays alive with this object across
            // scene loads; handlers are attached before the first Load so its result is not
            // missed.
            nendinste = new GameObject().AddComponent<NendAdInterstitial_Custom>();
            nendinste.name = "NendAdInterstitial";
            nendinste.transform.parent = transform;
            nendinste.AdLoaded += OnNendInsteFinishLoad;
            nendinste.AdShown += OnNendInsteShow;
            nendinste.AdClicked += OnNendInsteClick;
            // The first load starts only when the component is created; later loads come from the
            // retry paths in OnNendInsteFinishLoad.
            NendInsteLoad();
        }
    }

    private void NendInsteLoad()
    {
        if (nendinste == null) return;
        // An unavailable spot is allowed only in test mode; otherwise the component is destroyed
        // and nend is removed from the backups.
        if (!nendinstedata.IsAvailability && !nendinstedata.IsTestMode)
        {
            InitInsteDelete("nend");
            InitAvailabilityErrLog(this, "NendInste");
            NendInsteDestroy();
            throw new AdInitException("nend");
        }
        var apikey = nendinstedata.ApiKey;
        nendinste_spotid = nendinstedata.SpotID;
        // Test mode swaps in the test key and spot so live settings are never requested during
        // testing.
        if (nendinstedata.IsTestMode)
        {
            Log("NendInste: TestMode");
            apikey = "YOUR_NEND_INTERSTITIAL_TEST_API_KEY";
            nendinste_spotid = "YOUR_NEND_INTERSTITIAL_TEST_SPOT_ID";
        }
        AdDebug.LogFormat("Nend Inste: ApiKey[{0}] SpotID[{1}]", apikey, nendinste_spotid);
        // The spot ID stored in nendinste_spotid before this call is the one NendInsteShow later
        // shows.
        nendinste.Load(apikey, nendinste_spotid);
    }

    /// <summary>
    /// nendインステ広告表示
    /// </summary>
    private void NendInsteShow()
    {
        if (nendinste == null)
        {
            LogWarning("AdInste----->NendInste Init Err");
            return;
        }
        // The show call is wrapped so a nend error becomes "nend Show Exception", which Show uses
        // to drop nend and switch the slot to a backup.
        ShowException("nend", () => { nendinste.Show(nendinste_spotid); });
    }

    /// <summary>
    /// nendインステ広告残数Destroy
    /// </summary>
    private void NendInsteDestroy()
    {
        if (nendinste != null) Destroy(nendinste.gameObject);
        nendinste = null;
    }

    private void OnNendInsteFinishLoad(System.Object sender, NendAdInterstitialLoadEventArgs args)
    {
        // Request and download failures start a new load immediately; an invalid response type is
        // only logged and not retried.
        switch (args.StatusCode)
        {
            case NendAdInterstitialStatusCode.SUCCESS:
                Log("nendインステ広告のロード完了イベントを受け取りました。");
                break;
            case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
                LogWarning("不正なnendインステ広告タイプです。");
                break;
            case NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
                LogWarning("nendインステ広告の抽選リクエストに失敗しました。");
                NendInsteLoad();
                break;
            case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
                LogWarning("nendインステ広告のロードに失敗しました。");
                NendInsteLoad();
                break;
        }
    }

    private void OnNendInsteClick(System.Object sender, NendAdInterstitialClickEventArgs args)
    {
        Log("nendインステ広告のクリックイベントを受け取りました。");
        switch (args.ClickType)
        {
            case NendAdInterstitialClickType.CLOSE:
                break;
            case NendAdInterstitialClickType.DOWNLOAD:
                break;
            case NendAdInterstitialClickType.INFORMATION:
                break;
        }
    }

    private void OnNendInsteShow(System.Object sender, NendAdInterstitialShowEventArgs args)
    {
        Log("nendインステ広告の表示イベントを受け取りました。" + args.ShowResult.ToString());
        switch (args.ShowResult)
        {
            case NendAdInterstitialShowResult.AD_DOWNLOAD_INCOMPLETE:
                break;
            case NendAdInterstitialShowResult.AD_FREQUENCY_NOT_RECHABLE:
                break;
            case NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE:
                break;
            case NendAdInterstitialShowResult.AD_REQUEST_INCOMPLETE:
                break;
            case NendAdInterstitialShowResult.AD_SHOW_ALREADY:
                break;
            case NendAdInterstitialShowResult.AD_SHOW_SUCCESS:
                break;
        }
    }
    #endregion

    #region nend full
    private void NendFullInit()
    {
        // Full board reuses the shared nendfulldata field, which NendInsteMovieInit also sets.
        if (AdDataUtility.NendData != null) nendfulldata = AdDataUtility.NendData.FullBoard;
        if (nendfulldata == null)
        {
            InitInsteDelete("nendfull");
            InitAvailabilityErrLog(this, "NendFull");
            throw new AdInitException("nendfull");
        }

        if (nendfullboard == null)
        {
            NendInsteData data = nendfulldata;
            // As with nend interstitials, an unavailable full board is rejected unless test mode
            // is on.
            if (!nendfulldata.IsAvailability && !nendfulldata.IsTestMode)
            {
                InitInsteDelete("nendfull");
                InitAvailabilityErrLog(this, "NendFull");
                throw new AdInitException("nendfull");
            }
            string apikey = data.ApiKey;
            string spotid = data.SpotID;
            if (nendfulldata.IsTestMode)
            {
                apikey = "YOUR_NEND_FULLBOARD_TEST_API_KEY";
                spotid = "YOUR_NEND_FULLBOARD_TEST_SPOT_ID";
                Log("NendFull: TestMode");
            }
            // If the SDK returns null, no handlers are attached and no error is raised, so
            // NendFullShow later logs an init error.
            nendfullboard = NendAdFullBoard.NewFullBoardAd(spotid, apikey);
            if (nendfullboard != null)
            {
                // Dispose is tied to the component's teardown event before loading, so the ad is
                // released even if loading later fails.
                OnInsteDestroy += nendfullboard.Dispose;
                nendfullboard.AdLoaded += NendFullLoad;
                nendfullboard.AdFailedToLoad += NendFullFailed;
                nendfullboard.AdShown += NendFullShown;
                nendfullboard.AdClicked += NendFullClicked;
                nendfullboard.AdDismissed += NendFullDismissed;
                try
                {
                    // A synchronous Load error is turned into an AdInitException after removing
                    // nendfull from the backups; the Dispose subscription above stays in place.
                    nendfullboard.Load();
                    AdDebug.LogFormat("Nend Full: ApiKey[{0}] SpotID[{1}]", apikey, spotid);
                }
                catch (Exception)
                {
                    InitInsteDelete("nendfull");
                    InitAvailabilityErrLog(this, "NendFull");
                    throw new AdInitException("nendfull");
                }
            }
        }
    }

    /// <summary>
    /// nendインステ広告表示
    /// </summary>
    private void NendFullShow()
    {
        if (nendfullboard != null)
        {
            // The full board is shown without checking that it has loaded; any SDK error is
            // reported as "nendfull Show Exception".
            ShowException("nendfull", nendfullboard.Show);
            // Set only after a successful show call, so the next interstitial request is skipped.
            IsExclusion = true;
        }
        else
        {
            LogWarning("AdInste----->NendFull Init Err");
        }
    }

    private void NendFullLoad(NendAdFullBoard instance)
    {
        Log("nendフル広告のロード完了イベントを受け取りました。");
    }

    private void NendFullFailed(NendAdFullBoard instance, NendAdFullBoard.FullBoardAdErrorType type)
    {
        LogWarning("nendフル広告のロードに失敗しました。\n" + type.ToString());
        // Reloads on every load failure, whatever the error type, with no delay between attempts.
        nendfullboard.Load();
    }

    private void NendFullShown(NendAdFullBoard instance)
    {
    }

    private void NendFullClicked(NendAdFullBoard instance)
    {
    }

    private void NendFullDismissed(NendAdFullBoard instance)
    {
    }

    #endregion

    #region nend inste video
    private void NendInsteMovieInit()
    {
        if (AdDataUtility.NendData != null)
        {
            // The video needs both its own settings and the full-board settings, which it uses as
            // a fallback; if either is missing, init fails.
            nendinstemoviedata = AdDataUtility.NendData.InsteMovie;
            nendfulldata = AdDataUtility.NendData.FullBoard;
        }
        if (nendinstemoviedata == null || nendfulldata == null)
        {
            InitInsteDelete("nmovie");
            InitAvailabilityErrLog(this, "NendInsteMovie");
            throw new AdInitException("nmovie");
        }

        if (nendinstemovie == null)
        {
            if (!nendinstemoviedata.IsAvailability && !nendinstemoviedata.IsTestMode)
            {
                InitInsteDelete("nmovie");
                InitAvailabilityErrLog(this, "NendInsteMovie");
                throw new AdInitException("nmovie");
            }
            string apikey = nendinstemoviedata.ApiKey;
            string spotid = nendinstemoviedata.SpotID;
            if (nendinstemoviedata.IsTestMode)
            {
                apikey = "YOUR_NEND_INTERSTITIAL_VIDEO_TEST_API_KEY";
                spotid = "YOUR_NEND_INTERSTITIAL_VIDEO_TEST_SPOT_ID";
                Log("NendInsteMovie: TestMode");
            }
            // Handlers and the teardown subscription are attached only when the SDK returns an
            // object.
            nendinstemovie = NendAdInterstitialVideo.NewVideoAd(spotid, apikey);
            if (nendinstemovie != null)
            {
                OnInsteDestroy += nendinstemovie.Release;
                nendinstemovie.AdLoaded += NendInsteMovieLoad;
                nendinstemovie.AdFailedToLoad += NendInsteMovieFailed;
                nendinstemovie.AdShown += NendInsteMovieShown;
                nendinstemovie.AdClicked += NendInsteMovieClicked;
                nendinstemovie.AdClosed += NendInsteMovieDismissed;
                if (nendfulldata != null)
                {
                    NendInsteData fulldata = nendfulldata;
                    string fullapi = fulldata.ApiKey;
                    string fullspotid = fulldata.SpotID;
                    // In test mode the fallback always uses the test full board; in live mode it
                    // is added only when the full board is marked available, otherwise the video
                    // has no fallback.
                    if (nendinstemoviedata.IsTestMode)
                    {
                        fullapi = "YOUR_NEND_FULLBOARD_TEST_API_KEY";
                        fullspotid = "YOUR_NEND_FULLBOARD_TEST_SPOT_ID";
                        nendinstemovie.AddFallbackFullboard(fullspotid, fullapi);
                    }
                    else if (fulldata.IsAvailability)
                    {
                        nendinstemovie.AddFallbackFullboard(fullspotid, fullapi);
                    }
                }
                else
                {
                    nendinstemovie.Release();
                    InitInsteDelete("nmovie");
                    InitAvailabilityErrLog(this, "NendInsteMovie");
                    throw new AdInitException("nmovie");
                }
                try
                {
                    // A synchronous load error releases the video and throws, but the field still
                    // holds the released object, so a later init call will not create a new one.
                    nendinstemovie.Load();
                    AdDebug.LogFormat("Nend Inste Movie: ApiKey[{0}] SpotID[{1}]", apikey, spotid);
                }
                catch (Exception ex)
                {
                    nendinstemovie.Release();
                    LogWarning(ex.Message);
                    InitInsteDelete("nmovie");
                    InitAvailabilityErrLog(this, "NendInsteMovie");
                    throw new AdInitException("nmovie");
                }
            }
        }
    }

    private void NendInsteMovieShow()
    {
        if (nendinstemovie != null)
        {
            // A video that has not finished loading is skipped silently, with no warning and no
            // exclusion flag set.
            if (!nendinstemovie.IsLoaded()) return;
            ShowException("nmovie", nendinstemovie.Show);
            IsExclusion = true;
        }
        else
        {
            LogWarning("AdInste----->NendInsteMovie Init Err");
        }
    }

    private void NendInsteMovieLoad(NendAdVideo instance)
    {
        Log("NendInsteMovie広告のロード完了イベントを受け取りました。");
    }

    private void NendInsteMovieFailed(NendAdVideo instance, int errorcode)
    {
        // Codes 204, 400, 500 to 599, 600, 602 and 603 release the video, drop nmovie from the
        // backups and move each slot that uses it to the first working backup. 601 and any other
        // code are only logged.
        bool re_Init = false;
        string errormsg = string.Empty;
        if (errorcode == 204)
        {
            errormsg = "配信広告なし";
            re_Init = true;
        }
        else if (errorcode == 400)
        {
            errormsg = "不正なリクエスト";
            re_Init = true;
        }
        else if (errorcode >= 500 && errorcode < 600)
        {
            errormsg = "サーバーエラー";
            re_Init = true;
        }
        else if (errorcode == 600)
        {
            errormsg = "SDK内部エラー";
            re_Init = true;
        }
        else if (errorcode == 601)
        {
            errormsg = "広告ダウンロード失敗";
        }
        else if (errorcode == 602)
        {
            errormsg = "フルボード広告のフォールバック失敗";
            re_Init = true;
        }
        else if (errorcode == 603)
        {
            errormsg = "ネットワークが無効";
            re_Init = true;
        }
        LogError("NendInsteMovie Error!!---->" + errorcode + ": " + errormsg);

        if (re_Init)
        {
            OnInsteDestroy -= nendinstemovie.Release;
            nendinstemovie.Release();
            nendinstemovie = null;
            InitInsteDelete("nmovie");
            LogWarning("AdInitException ASP Name: nmovie");

            // Each slot still using the nend video gets its own SubInsteInit call, so when both
            // slots used it the second call starts from the list the first call left.
            if (InsteType == AdInsteType.NendInsteMovie)
            {
                InsteType = SubInsteInit();
            }
            if (SelectInsteType == AdInsteType.NendInsteMovie)
            {
                SelectInsteType = SubInsteInit();
            }
        }
    }

    private void NendInsteMovieShown(NendAdVideo instance)
    {
    }

    private void NendInsteMovieClicked(NendAdVideo instance)
    {
    }

    private void NendInsteMovieDismissed(NendAdVideo instance)
    {
        // Each closed video is released and unhooked from teardown, then init builds and loads a
        // fresh one for the next show, reusing the stored settings.
        OnInsteDestroy -= nendinstemovie.Release;
        nendinstemovie.Release();
        nendinstemovie = null;
        NendInsteMovieInit();
    }
    #endregion

    #region imobile inste
    private bool ImobileAvailability(ImobileData.InsteData instedata)
    {
        // Test mode passes regardless of the global flag; otherwise both the global i-mobile flag
        // and the per-format flag must be true.
        if (instedata.IsTestMode) return true;
        if (AdDataUtility.ImobileData == null) return false;
        return AdDataUtility.ImobileData.IsAvailability && instedata.IsAvailability;
    }

    /// <summary>
    /// imobileインステ広告初期化
    /// </summary>
    private void ImobileInsteInit()
    {
        ImobileData data = AdDataUtility.ImobileData;
        // With no i-mobile data, this method does nothing and throws nothing, so the slot keeps
        // the i-mobile type and Show only logs an init error.
        if (imobile_inste == null && data != null)
        {
            if (!ImobileAvailability(data.Inste))
            {
                InitInsteDelete("imobile");
                InitAvailabilityErrLog(this, "ImobileInste");
                throw new AdInitException("imobile");
            }
            imobile_inste = new GameObject("ImobileInste").AddComponent<ImobileAdFullScreen>();
            imobile_inste.transform.parent = transform;
            try
            {
                imobile_inste.Init(data, data.Inste);
                // The lambda reads the field when teardown runs, not when it is added.
                OnInsteDestroy += () => { ImobileInsteDestroy(imobile_inste); };
            }
            catch (Exception)
            {
                // On an init error the child object is destroyed and the name removed from the
                // backups before rethrowing as imobile.
                ImobileInsteDestroy(imobile_inste);
                InitInsteDelete("imobile");
                throw new AdInitException("imobile");
            }
        }
    }

    /// <summary>
    /// imobileインステ広告表示
    /// </summary>
    private void ImobileInsteShow()
    {
        if (imobile_inste == null)
        {
            LogWarning("AdInste----->ImobileInste Init Err");
            return;
        }
        ShowException("imobile", imobile_inste.Show);
    }
    #endregion

    #region imobile fullscreen
    /// <summary>
    /// imobileインステ広告フルスクリーン初期化
    /// </summary>
    private void ImobileFullScreenInit()
    {
        ImobileData data = AdDataUtility.ImobileData;
        if (imobile_fullscreen == null && data != null)
        {
            if (!ImobileAvailability(data.FullScreen))
            {
                // Both aliases that AdTypeCheck maps to ImobileBig are removed from the backups,
                // so neither is retried.
                InitInsteDelete("imobilebig", "imobilefull");
                InitAvailabilityErrLog(this, "ImobileFull");
                throw new AdInitException("imobilebig");
            }
            imobile_fullscreen = new GameObject("ImobileFullscreen").AddComponent<ImobileAdFullScreen>();
            imobile_fullscreen.transform.parent = transform;
            try
            {
                imobile_fullscreen.Init(data, data.FullScreen);
                OnInsteDestroy += () => { ImobileInsteDestroy(imobile_fullscreen); };
            }
            catch (Exception)
            {
                ImobileInsteDestroy(imobile_fullscreen);
                InitInsteDelete("imobilebig", "imobilefull");
                throw new AdInitException("imobilebig");
            }
        }
    }

    /// <summary>
    /// imobileインステ広告フルスクリーン表示
    /// </summary>
    private void ImobileFullScreenShow()
    {
        if (imobile_fullscreen == null)
        {
            LogWarning("AdInste----->ImobileBig Init Err");
            return;
        }
        ShowException("imobilebig", imobile_fullscreen.Show);
    }
    #endregion

    #region imobile text popup
    /// <summary>
    /// imobileインステ広告テキストポップアップ初期化
    /// </summary>
    private void ImobileTextPopupInit()
    {
        ImobileData data = AdDataUtility.ImobileData;
        if (imobile_text == null && data != null)
        {
            if (!ImobileAvailability(data.Text))
            {
                InitInsteDelete("imobiletext");
                InitAvailabilityErrLog(this, "ImobileText");
                throw new AdInitException("imobiletext");
            }
            imobile_text = new GameObject("ImobileText").AddComponent<ImobileAdFullScreen>();
            imobile_text.transform.parent = transform;
            try
            {
                imobile_text.Init(data, data.Text);
                OnInsteDestroy += () => { ImobileInsteDestroy(imobile_text); };
            }
            catch (Exception)
            {
                ImobileInsteDestroy(imobile_text);
                InitInsteDelete("imobiletext");
                throw new AdInitException("imobiletext");
            }
        }
    }

    /// <summary>
    /// imobileインステ広告テキストポップアップ表示
    /// </summary>
    private void ImobileTextPopupShow()
    {
        if (imobile_text == null)
        {
            LogWarning("AdInste----->ImobileTextPop Init Err");
            return;
        }
        ShowException("imobiletext", imobile_text.Show);
    }

    /// <summary>
    /// imobileインステ広告Destroy
    /// </summary>
    private void ImobileDestroy()
    {
        // Destroys the child objects of all three i-mobile formats that have been created.
        ImobileInsteDestroy(imobile_inste);
        ImobileInsteDestroy(imobile_fullscreen);
        ImobileInsteDestroy(imobile_text);
    }

    private void ImobileInsteDestroy(Imobile.ImobileAdFullScreen fullscreen)
    {
        if (fullscreen != null)
        {
            if (fullscreen.gameObject != null)
                Destroy(fullscreen.gameObject);
            fullscreen = null;
        }
    }
    #endregion

    #region zucks
    /// <summary>
    /// Zucksインステ広告初期化
    /// </summary>
    private void ZucksInit()
    {
        ZucksData data = AdDataUtility.ZucksData;
        // With no Zucks data, nothing happens and no exception is raised. Zucks has no test-mode
        // bypass of the availability flag.
        if (zucks_inter == null && data != null)
        {
            if (!data.Inste.IsAvailability)
            {
                InitInsteDelete("zucks");
                InitAvailabilityErrLog(this, "ZucksInste");
                throw new AdInitException("zucks");
            }
            // Teardown is added before the object is created, so the catch below and OnDestroy
            // both run the same cleanup.
            OnInsteDestroy += ZucksDestroy;
            zucks_inter = new GameObject("ZucksAdInterstitial").AddComponent<ZucksAdInterstitial>();
            zucks_inter.transform.parent = transform;
            try
            {
                zucks_inter.Init(data.Inste);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                ZucksDestroy();
                throw new AdInitException("zucks");
            }
        }
    }

    /// <summary>
    /// Zucksインステ広告表示
    /// </summary>
    private void ZucksShow()
    {
        if (zucks_inter == null)
        {
            LogWarning("AdInste----->Zucks Init Err");
            return;
        }
        ShowException("zucks", zucks_inter.Show);
    }

    private void ZucksDestroy()
    {
        if (zucks_inter != null)
        {
            if (zucks_inter.gameObject != null)
                Destroy(zucks_inter.gameObject);
        }
    }
    #endregion

    #region google ads
    /// <summary>
    /// Gives the dictionary key and config name for the three Google-based interstitial types; any
    /// other type maps to an empty string.
    /// </summary>
    private string GetGoogleAdsAspName(AdInsteType instetype)
    {
        string aspname = string.Empty;
        if (instetype == AdInsteType.Admob)
            aspname = "admob";
        else if (instetype == AdInsteType.Fluct)
            aspname = "fluct";
        else if (instetype == AdInsteType.ImobileAdx)
            aspname = "imobileadx";
        return aspname;
    }

    private void GoogleAdsInit(AdInsteType instetype)
    {
        // One method serves Admob, Fluct and i-mobile ADX; each gets its own settings and its own
        // dictionary entry under its config name.
        string aspname = GetGoogleAdsAspName(instetype);
        GoogleAdsData data = null;
        if (instetype == AdInsteType.Admob)
            data = AdDataUtility.AdmobData;
        else if (instetype == AdInsteType.Fluct)
            data = AdDataUtility.FluctData;
        else if (instetype == AdInsteType.ImobileAdx)
            data = AdDataUtility.ImobileAdxData;
        //辞書にキーが無くデータがあればロード処理開始
        if (!googleinstes.ContainsKey(aspname) && data != null)
        {
            #region Addminデータが無い場合
            // Unlike nend, there is no test-mode bypass: an unavailable unit is removed from the
            // backups and init fails with the config name.
            if (!data.Inste.IsAvailability)
            {
                InitInsteDelete(aspname);
                string Adminname = PublicMethod.StringBuild(aspname.ToTitleCase(), " Inste");
                InitAvailabilityErrLog(this, Adminname);
                throw new AdInitException(aspname);
            }
            #endregion

            // Added each time a new interstitial is created, so teardown may run GoogleAdsDestroy
            // more than once; after the first run the dictionary is empty and later runs do
            // nothing.
            OnInsteDestroy += GoogleAdsDestroy;

            #region テストデバイスリスト作成
            var devicedata = AdDataUtility.GoogleDeviceData;
            #endregion

            var inste = new GoogleMobileAds.Api.InterstitialAd(data.Inste.UnitID);
            if (inste != null)
            {
                #region ロード用ハンドラー登録
                inste.OnAdLoaded += GoogleAdsHandleAdLoaded;
                inste.OnAdFailedToLoad += GoogleAdsHandleAdFailedToLoad;
                inste.OnAdOpening += GoogleAdsHandleAdOpened;
                inste.OnAdClosed += GoogleAdsHandleAdClosed;
                inste.OnAdLeavingApplication += GoogleAdsHandleAdLeftApplication;
                #endregion

                #region ロードリクエスト作成
                // Only devices whose entry has IsTestMode set are registered as test devices for
                // this request.
                var request = new GoogleMobileAds.Api.AdRequest.Builder();
                if (devicedata != null)
                {
                    for (int i = 0; i < devicedata.Count; i++)
                    {
                        //テストモード設定があるか
                        if (devicedata[i].IsTestMode)
                            request.AddTestDevice(devicedata[i].DeviceID);
                    }
                }
                #endregion

                try
                {
                    // The entry is added after LoadAd, and the load result arrives later through
                    // the handlers. A second load for a name already present is destroyed rather
                    // than replacing the first.
                    inste.LoadAd(request.Build());
                    //辞書にキーが無ければ辞書に加える
                    if (!googleinstes.ContainsKey(aspname))
                    {
                        googleinstes.Add(aspname, inste);
                    }
                    else
                    {
                        inste.Destroy();
                    }
                    Log("Init Inste " + aspname);
                }
                catch (Exception)
                {
                    InitInsteDelete(aspname);
                    throw new AdInitException(aspname);
                }
            }
        }
    }

    private void GoogleAdsLoad(AdInsteType instetype)
    {
        if (instetype == AdInsteType.Admob)
            AdmobInit();
        else if (instetype == AdInsteType.Fluct)
            FluctInit();
        else if (instetype == AdInsteType.ImobileAdx)
            ImobileAdxInit();
    }

    #region バナー・インステ用イベントハンドラ
    private void GoogleAdsHandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("GoogleAds->" + sender);
        Log("GoogleAds->インタースティシャルのロード完了");
    }
    /// <summary>
    /// インステの広告取得失敗
    /// </summary>
    private void GoogleAdsHandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Log("GoogleAds->インタースティシャルロード失敗" + args.Message);
        // One failed load destroys every Google interstitial, then re-creates whichever Google
        // types the two slots use; GoogleAdsLoad ignores other types, so a slot on another network
        // is not reloaded here.
        GoogleAdsDestroy();
        GoogleAdsLoad(InsteType);
        GoogleAdsLoad(SelectInsteType);
    }

    /// <summary>
    /// ユーザーが広告をクリックしたときにクリックイベントを受け取る
    /// </summary>
    private void GoogleAdsHandleAdOpened(object sender, EventArgs args)
    {
        Log("GoogleAds->インタースティシャルがクリックされました");
    }

    /// <summary>
    /// ユーザーが広告戻ってきたときのイベント
    /// </summary>
    private void GoogleAdsHandleAdClosed(object sender, EventArgs args)
    {
        Log("GoogleAds->アプリケーション戻ってきました");
        // googleads_show names the interstitial that was just shown; it is destroyed and removed
        // so the init call below can create a fresh one.
        if (googleinstes.ContainsKey(googleads_show))
        {
            googleinstes[googleads_show].Destroy();
            googleinstes.Remove(googleads_show);
        }
        // Re-creating through the init method starts loading the next ad for the same network
        // right away.
        if (googleads_show == "admob")
            AdmobInit();
        else if (googleads_show == "fluct")
            FluctInit();
        else if (googleads_show == "imobileadx")
            ImobileAdxInit();
        googleads_show = string.Empty;
    }

    /// <summary>
    /// 広告によってユーザーがアプリケーションを残すときに呼び出　:AndroidのみOnAdOpenedの呼び出し後
    /// </summary>
    private void GoogleAdsHandleAdLeftApplication(object sender, EventArgs args)
    {
        Log("GoogleAds->アプリケーションを中断しました");
    }
    #endregion

    /// <summary>
    /// 管理画面に登録されていないインステ広告表示
    /// </summary>
    /// <param name="aspname"></param>
    private void GoogleAdsShow(AdInsteType instetype)
    {
        // The name is recorded before the lookup, so the close handler knows which entry to
        // replace.
        googleads_show = GetGoogleAdsAspName(instetype);
        if (!googleinstes.ContainsKey(googleads_show))
        {
            string msg = string.Format("AdInste----->{0} Init Err", googleads_show);
            LogWarning(msg);
            return;
        }
        ShowException(googleads_show, googleinstes[googleads_show].Show);
    }

    /// <summary>
    /// 全てのGoogle広告Destroy
    /// </summary>
    private void GoogleAdsDestroy()
    {
        if (googleinstes.Count > 0)
        {
            // Entries are copied to a list first so the dictionary can be cleared after every ad
            // has been destroyed.
            var values = googleinstes.ToList();
            for (int i = 0; i < values.Count; i++)
            {
                values[i].Value.Destroy();
            }
            googleinstes.Clear();
        }
    }
    #endregion

    #region googleads movie
    /// <summary>
    /// Only i-mobile ADX has a Google rewarded-video mapping; other movie types return an empty
    /// name.
    /// </summary>
    private string GetGoogleAdsMovieAspName(AdMovieType movietype)
    {
        string aspname = string.Empty;
        if (movietype == AdMovieType.ImobileAdx)
            aspname = "imobileadx";
        return aspname;
    }

    /// <summary>
    /// GoogleAdsVideo初期化
    /// </summary>
    private void GoogleAdMovieInit(AdMovieType movietype)
    {
        // The flag is cleared before setup so IsMovie stays false until the load event arrives.
        is_googlemovie = false;
        #region Admobデータ取得
        movie_aspname = GetGoogleAdsMovieAspName(movietype);
        // For any type other than ImobileAdx the data field keeps its previous value, and the
        // check below runs on that.
        if (movietype == AdMovieType.ImobileAdx) google_moviedata = AdDataUtility.ImobileAdxData;
        #endregion

        #region Addminデータが無い場合
        if (google_moviedata == null || !google_moviedata.Movie.IsAvailability)
        {
            InitAvailabilityErrLog(this, movie_aspname);
            throw new AdInitException(movie_aspname);
        }
        #endregion

        #region GoogleAdsVedio初期化
        // RewardBasedVideoAd.Instance is the plugin's shared rewarded-video object, so each call
        // to this method adds another set of handlers to it.
        googlemovie = RewardBasedVideoAd.Instance;

        #region ロード用ハンドラー登録
        googlemovie.OnAdLoaded += OnRewardBasedVideoLoaded;
        googlemovie.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
        googlemovie.OnAdOpening += OnRewardBasedVideoOpened;
        googlemovie.OnAdStarted += OnRewardBasedVideoStarted;
        googlemovie.OnAdRewarded += OnRewardBasedVideoRewarded;
        googlemovie.OnAdClosed += OnRewardBasedVideoClosed;
        googlemovie.OnAdLeavingApplication += OnRewardBasedVideoLeftApplication;
        #endregion
        RequestRewardedVideo();
        #endregion
    }

    /// <summary>
    /// 動画広告立ち上げ
    /// </summary>
    private void RequestRewardedVideo()
    {
        #region ロードリクエスト作成
        // Every listed device is added as a test device, without the per-device IsTestMode check
        // used for interstitials.
        var request = new GoogleMobileAds.Api.AdRequest.Builder();
        var devicedata = AdDataUtility.GoogleDeviceData;
        if (devicedata != null)
        {
            for (int i = 0; i < devicedata.Count; i++)
            {
                request.AddTestDevice(devicedata[i].DeviceID);
            }
        }
        #endregion

        // The unit ID comes from the settings read in GoogleAdMovieInit, so that method must run
        // before any request.
        googlemovie.LoadAd(request.Build(), google_moviedata.Movie.UnitID);
    }

    #region バナー・インステ用イベントハンドラ
    /// <summary>
    /// The Google movie loaded.
    /// </summary>
    private void OnRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        // From here IsMovie reports true for ImobileAdx and GoogleAdMovieShow may play the video.
        is_googlemovie = true;
        Log("{0} Movie Init.", movie_aspname.ToTitleCase());
        if (OnMovieEvent != null)
            OnMovieEvent(movie_aspname, MovieState.LOAD_COMPLETE, null);
    }

    /// <summary>
    /// The Google movie failed to load.
    /// </summary>
    private void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        is_googlemovie = false;
        LogWarning("{0} Movie LoadFaild:{1}", movie_aspname.ToTitleCase(), args.Message);
        if (OnMovieEvent != null)
            OnMovieEvent(movie_aspname, MovieState.FAILD, null);

        try
        {
            // A failed Google load moves rewarded video to Maio; if Maio cannot initialize, Unity
            // Ads is used instead, with no later retry of the Google video.
            MovieType = AdMovieType.Maio;
            InitException("maio", MaioInit);
        }
        catch (AdInitException exception)
        {
            //アセットボンドからデータ取得できなかったASP名
            string aspname = exception.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
            LogWarning("LoadFailed ASP Name: " + aspname);
            MovieType = AdMovieType.UnityAds;
        }
    }

    /// <summary>
    /// The Google movie opened.
    /// </summary>
    private void OnRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Log("{0} Movie Open.", movie_aspname);
    }

    /// <summary>
    /// The Google movie started.
    /// </summary>
    private void OnRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Log("{0} Movie Start.", movie_aspname);
        if (OnMovieEvent != null)
            OnMovieEvent(movie_aspname, MovieState.PLAY, null);
    }

    /// <summary>
    /// The Google movie rewarded.
    /// </summary>
    private void OnRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Log("{0} Movie Finish:{1} {2}", movie_aspname, amount.ToString(), type);
        if (OnMovieEvent != null)
            OnMovieEvent(movie_aspname, MovieState.FINISH, null);
    }

    /// <summary>
    /// The Google movie closed.
    /// </summary>
    private void OnRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // The next request is started before CLOSE is raised, so a subscriber reacting to CLOSE
        // already sees a load in progress.
        Log("{0} Movie Close.", movie_aspname);
        //動画配信のリクエストを繰り返す
        RequestRewardedVideo();
        if (OnMovieEvent != null)
            OnMovieEvent(movie_aspname, MovieState.CLOSE, null);
    }

    /// <summary>
    /// The Google movie left the application.
    /// </summary>
    private void OnRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Log("{0} Movie Click.", movie_aspname);
    }
    #endregion

    /// <summary>
    /// GoogleAdsVideo表示
    /// </summary>
    public void GoogleAdMovieShow()
    {
        if (googlemovie != null)
        {
            // Nothing is shown and no warning is logged while the flag says no video is loaded.
            if (!is_googlemovie) return;
            ShowException(movie_aspname, googlemovie.Show);
            IsExclusion = true;
        }
        else
        {
            LogWarning("AdMovie----->{0} Init Err", movie_aspname);
        }
    }
    #endregion

    #region 新広告
    /// <summary>
    /// The Admob, Fluct and i-mobile ADX wrappers differ only in the type they pass to the shared
    /// Google init and show methods.
    /// </summary>
    private void AdmobInit()
    {
        GoogleAdsInit(AdExtension.AdInsteType.Admob);
    }

    private void AdmobShow()
    {
        GoogleAdsShow(AdExtension.AdInsteType.Admob);
    }

    private void FluctInit()
    {
        GoogleAdsInit(AdExtension.AdInsteType.Fluct);
    }

    private void FluctShow()
    {
        GoogleAdsShow(AdExtension.AdInsteType.Fluct);
    }

    private void ImobileAdxInit()
    {
        GoogleAdsInit(AdExtension.AdInsteType.ImobileAdx);
    }

    private void ImobileAdxShow()
    {
        GoogleAdsShow(AdExtension.AdInsteType.ImobileAdx);
    }

    private void GoodAdInit()
    {
        // GoodAd has no availability or settings check, and its init never throws here.
        if (goodad == null)
        {
            OnInsteDestroy += GoodAdDestroy;
            goodad = new GameObject("GooadAdInste").AddComponent<GoodAdPlugin>();
            goodad.transform.parent = transform;
            goodad.OnMoviePlay += PlayGoodAdMovie;
            goodad.OnMovieEnd += EndedGoodAdMovie;
            goodad.OnMovieFaild += ReturnNoAd;
            goodad.Init();
        }
    }

    private void GoodAdInsteShow()
    {
        if (goodad == null)
        {
            LogWarning("AdInste----->GoodAd Init Err");
            return;
        }
        ShowException("goodad", goodad.Show);
    }

    void PlayGoodAdMovie()
    {
        Log("GoodAd動画再生");
    }

    void EndedGoodAdMovie()
    {
        Log("GoodAd動画終了");
    }

    void ReturnNoAd()
    {
        Log("GoodAd広告の取得に失敗しました");
    }

    private void GoodAdDestroy()
    {
        if (goodad != null)
        {
            if (goodad.gameObject != null)
                Destroy(goodad.gameObject);
        }
    }

    private void FiveAdInit()
    {
    }

    public void FiveRectanShow(string adtag)
    {
        Log("AdInste----->FiveRectan Show");
    }

    public void FiveRectanHide()
    {
        Log("AdInste----->FiveRectan Hide");
    }

    private void FiveShow()
    {
    }
    #endregion

    #region zalviza inste
    private void ZalvizaInsteMovieInit()
    {
        // When no Zalviza data is loaded, the field keeps any earlier value, so only a field that
        // was never set fails.
        if (AdDataUtility.ZalvizaData != null)
            viidleinstemoviedata = AdDataUtility.ZalvizaData.InsteMovie;
        if (viidleinstemoviedata == null)
        {
            InitAvailabilityErrLog(this, "ZalvizaInsteMovie");
            throw new AdInitException("zalviza");
        }

        // Only the first successful init creates the ad; after that the method only rechecks the
        // data.
        if (viidleinstemovie == null)
        {
            if (!viidleinstemoviedata.IsAvailability)
            {
                InitAvailabilityErrLog(this, "ZalvizaInsteMovie");
                throw new AdInitException("zalviza");
            }
            string apikey = viidleinstemoviedata.UnitID;
            viidleinstemovie = ZalvizaAd.NewInstance(apikey);
            if (viidleinstemovie != null)
            {
                // Zalviza is the only network that also subscribes to pause, so playback pauses
                // and resumes with the app.
                OnInsteDestroy += OnZalvizaInsteMovieDestroy;
                OnInsteApplicationPause += OnZalvizaInsteMovieApplicationPause;
                viidleinstemovie.LoadCompleted += OnZalvizaInsteMovieLoadComplete;
                viidleinstemovie.LoadFailed += OnZalvizaInsteMovieLoadFailed;
                viidleinstemovie.ShowVideoFailed += OnZalvizaInsteMovieShowVideoFailed;
                viidleinstemovie.VideoDisplayed += OnZalvizaInsteMovieVideoDisplayed;
                viidleinstemovie.VideoClosed += OnZalvizaInsteMovieVideoClosed;
                try
                {
                    viidleinstemovie.Load();
                    AdDebug.LogFormat("Zalviza Movie: UnitID[{0}]", apikey);
                }
                catch (Exception ex)
                {
                    viidleinstemovie.Release();
                    viidleinstemovie = null;
                    LogWarning(ex);
                    InitInsteDelete("zalviza");
                    InitAvailabilityErrLog(this, "ZalvizaMovie");
                    throw new AdInitException("zalviza");
                }
            }
        }
    }

    private void ZalvizaInsteMovieShow()
    {
        if (viidleinstemovie != null)
        {
            // A not-ready ad is skipped silently without setting the exclusion flag.
            if (!viidleinstemovie.IsReady) return;
            ShowException("zalviza", viidleinstemovie.Show);
            IsExclusion = true;
        }
        else
        {
            LogWarning("AdInste----->zalvizaMovie Init Err");
        }
    }

    /// <summary>
    /// Teardown clears the field even when it was already null, so a later init could create a new
    /// ad.
    /// </summary>
    private void OnZalvizaInsteMovieDestroy()
    {
        if (viidleinstemovie != null)
            viidleinstemovie.Release();
        viidleinstemovie = null;
    }

    private void OnZalvizaInsteMovieApplicationPause(bool isPaused)
    {
        if (viidleinstemovie != null)
        {
            if (isPaused)
                viidleinstemovie.Pause();
            else
                viidleinstemovie.Resume();
        }
    }

    private void OnZalvizaInsteMovieLoadComplete(DravoLix.AD.ZalvizaAd instance)
    {
    }

    private void OnZalvizaInsteMovieLoadFailed(DravoLix.AD.ZalvizaAd instance, DravoLix.AD.ZalvizaAd.ZalvizaAdErrorType errorCode, string errorMessage)
    {
    }

    private void OnZalvizaInsteMovieShowVideoFailed(DravoLix.AD.ZalvizaAd instance)
    {
    }

    private void OnZalvizaInsteMovieVideoDisplayed(DravoLix.AD.ZalvizaAd instance)
    {
    }

    private void OnZalvizaInsteMovieVideoClosed(DravoLix.AD.ZalvizaAd instance)
    {
    }
    #endregion
    #region 動画
    /// <summary>
    /// 動画初期化
    /// </summary>
    private void MovieInit()
    {
        // Nend is the default, so an empty or unknown "moviemode" value selects nend rewarded
        // video.
        MovieType = AdMovieType.Nend;
        string moviemode = Act.ActData.GetString("moviemode");
        if (moviemode == "maio")
            MovieType = AdMovieType.Maio;
        else if (moviemode == "vungle")
            MovieType = AdMovieType.Vungle;
        else if (moviemode == "nend")
            MovieType = AdMovieType.Nend;
        else if (moviemode == "unityads")
            MovieType = AdMovieType.UnityAds;
        else if (moviemode == "imobileadx")
            MovieType = AdMovieType.ImobileAdx;
        else if (moviemode == "zalviza")
            MovieType = AdMovieType.Zalviza;
        // A stored flag of 1, written by MovieShow after a show failure, forces Unity Ads
        // regardless of the configured mode, and the flag persists in PlayerPrefs across launches.
        if (PlayerPrefs.GetInt("movie_exception") == 1)
        {
            MovieType = AdExtension.AdMovieType.UnityAds;
        }
        Log("MovieType->" + MovieType);
        try
        {
            // UnityAds has no branch here because its wiring is done unconditionally by
            // UnityAdsInit at the end.
            if (MovieType == AdMovieType.Nend)
                InitException("nend", NendMovieInit);

            else if (MovieType == AdMovieType.Maio)
                InitException("maio", MaioInit);

            else if (MovieType == AdMovieType.Vungle)
                InitException("vungle", VungleInit);

            else if (MovieType == AdMovieType.ImobileAdx)
                InitException(GetGoogleAdsMovieAspName(MovieType), () => { GoogleAdMovieInit(MovieType); });

            else if (MovieType == AdMovieType.Zalviza)
                InitException("zalviza", ZalvizaMovieInit);

        }
        catch (AdInitException exception)
        {
            //アセットボンドからデータ取得できなかったASP名
            string aspname = exception.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
            LogWarning("AdInitException ASP Name: " + aspname);

            // Fallback order: a failed nend goes to Maio and then to Unity Ads, a failed Maio goes
            // straight to Unity Ads, and any other failed network tries Maio and then Unity Ads.
            if (aspname == "nend" && MovieType == AdMovieType.Nend)
            {
                try
                {
                    MovieType = AdMovieType.Maio;
                    InitException("maio", MaioInit);
                }
                catch (AdInitException ex)
                {
                    //アセットボンドからデータ取得できなかったASP名
                    aspname = ex.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
                    LogWarning("AdInitException ASP Name: " + aspname);
                    MovieType = AdMovieType.UnityAds;
                }
            }
            else if (aspname == "maio" && MovieType == AdMovieType.Maio)
            {
                MovieType = AdMovieType.UnityAds;
            }
            else
            {
                try
                {
                    MovieType = AdMovieType.Maio;
                    InitException("maio", MaioInit);
                }
                catch (AdInitException ex)
                {
                    //アセットボンドからデータ取得できなかったASP名
                    aspname = ex.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
                    LogWarning("AdInitException ASP Name: " + aspname);
                    MovieType = AdMovieType.UnityAds;
                }
            }
            Log("New MovieType------------>" + MovieType);
        }
        // Runs after every path, so Unity Ads events are always wired as the last-resort video.
        UnityAdsInit();
    }

    /// <summary>
    /// 動画再生
    /// </summary>
    public void MovieShow()
    {
        // No video is ready: the method returns without showing and without setting the exclusion
        // flag.
        if (!IsMovie) return;
        try
        {
            if (MovieType == AdMovieType.Nend)
                NendMovieShow();
            else if (MovieType == AdMovieType.Maio)
                MaioShow();
            else if (MovieType == AdMovieType.UnityAds)
                UnityAdsShow_Rewarded();
            else if (MovieType == AdMovieType.Vungle)
                VungleMovieShow();
            else if (MovieType == AdMovieType.ImobileAdx)
                GoogleAdMovieShow();
            else if (MovieType == AdMovieType.Zalviza)
                ZalvizaMovieShow();
        }
        catch (AdShowException exception)
        {
            // A show failure sets the persistent flag that makes later MovieInit calls choose
            // Unity Ads directly.
            PlayerPrefs.SetInt("movie_exception", 1);
            //アセットボンドからデータ取得できなかったASP名
            string aspname = exception.Message.Replace("Show Exception", string.Empty).Replace(" ", string.Empty);
            LogWarning("AdShowException ASP Name: " + aspname);
            MovieType = AdMovieType.UnityAds;
            if (IsMovie)
            { UnityAdsShow_Rewarded(); }
        }
        // Set whenever IsMovie was true on entry, even if the chosen show method returned without
        // playing.
        IsExclusion = true;
    }

    /// <summary>
    /// 動画解放
    /// </summary>
    public void MovieDispose()
    {
        // Removes every subscriber, including those added by other callers, since the event is
        // static.
        OnMovieEvent = null;
    }

    /// <summary>
    /// 動画配信可能かどうか
    /// </summary>
    public static bool IsMovie
    {
        get
        {
            // Nend and Zalviza read the instance objects, so these must exist whenever that type is
            // selected.
            if (MovieType == AdMovieType.Nend)
                return Instance.nendmovie.IsLoaded();
            else if (MovieType == AdMovieType.UnityAds)
                return UnityAdsUtility.IsReady();
            else if (MovieType == AdMovieType.Maio)
                return Maio.CanShow();
            else if (MovieType == AdMovieType.Vungle)
                return ismovie;
            else if (MovieType == AdMovieType.ImobileAdx)
                return is_googlemovie;
            else if (MovieType == AdMovieType.Zalviza)
                return Instance.viidlemovie.IsReady;
            else
                return false;
        }
        // Only Vungle keeps a writable readiness flag; for any other type the assignment is
        // ignored.
        private set
        {
            if (MovieType == AdMovieType.Vungle) ismovie = value;
        }
    }

    #region Nend
    /// <summary>
    /// nend広告動画初期化
    /// </summary>
    private void NendMovieInit()
    {
        // When no nend data is loaded, the field keeps any earlier value, so a missing
        // configuration fails only if it was never set.
        if (AdDataUtility.NendData != null)
            nendmoviedata = AdDataUtility.NendData.Movie;
        if (nendmoviedata == null)
        {
            InitAvailabilityErrLog(this, "NendMovie");
            throw new AdInitException("nend");
        }

        if (nendmovie == null)
        {
            if (!nendmoviedata.IsAvailability && !nendmoviedata.IsTestMode)
            {
                InitAvailabilityErrLog(this, "NendMovie");
                throw new AdInitException("nend");
            }
            string apikey = nendmoviedata.ApiKey;
            string spotid = nendmoviedata.SpotID;
            if (nendmoviedata.IsTestMode)
            {
                apikey = "YOUR_NEND_REWARDED_VIDEO_TEST_API_KEY";
                spotid = "YOUR_NEND_REWARDED_VIDEO_TEST_SPOT_ID";
                Log("NendMove: TestMode");
            }
            nendmovie = NendAdRewardedVideo.NewVideoAd(spotid, apikey);
            if (nendmovie != null)
            {
                // Teardown and every callback are attached before Load so events from the first
                // load are not missed.
                OnInsteDestroy += nendmovie.Release;
                nendmovie.AdLoaded += NendMovieLoad;
                nendmovie.AdFailedToLoad += NendMovieFailed;
                nendmovie.AdShown += NendMovieShown;
                nendmovie.AdClicked += NendMovieClicked;
                nendmovie.AdCompleted += NendMovieCompleted;
                nendmovie.AdClosed += NendMovieClose;
                nendmovie.Rewarded += NendMovieRewarded;
                try
                {
                    nendmovie.Load();
                    AdDebug.LogFormat("Nend Movie: ApiKey[{0}] SpotID[{1}]", apikey, spotid);
                }
                catch (Exception ex)
                {
                    nendmovie.Release();
                    nendmovie = null;
                    LogWarning(ex);
                    InitInsteDelete("nend");
                    InitAvailabilityErrLog(this, "NendMovie");
                    throw new AdInitException("nend");
                }
            }
        }
    }

    /// <summary>
    /// nend広告動画表示
    /// </summary>
    public void NendMovieShow()
    {
        if (nendmovie != null)
        {
            // A video that is not loaded is skipped silently, and the exclusion flag is left
            // unchanged.
            if (!nendmovie.IsLoaded()) return;
            ShowException("nend", nendmovie.Show);
            IsExclusion = true;
        }
        else
        {
            LogWarning("AdInste----->NendMovie Init Err");
        }
    }

    /// <summary>
    /// nend広告動画 load
    /// </summary>
    private void NendMovieLoad(NendAdVideo instance)
    {
        Log("NendMovie広告のロード完了イベントを受け取りました。");
        if (OnMovieEvent != null)
            OnMovieEvent("nend", MovieState.LOAD_COMPLETE, null);
    }

    private void NendMovieFailed(NendAdVideo instance, int errorcode)
    {
        // Only codes 204, 400, 500 to 599 and 600 release the video and switch to Maio; 601, 602,
        // 603 and any other code are only logged.
        bool re_Init = false;
        string errormsg = string.Empty;
        if (errorcode == 204)
        {
            errormsg = "配信広告なし";
            re_Init = true;
        }
        else if (errorcode == 400)
        {
            errormsg = "不正なリクエスト";
            re_Init = true;
        }
        else if (errorcode >= 500 && errorcode < 600)
        {
            errormsg = "サーバーエラー";
            re_Init = true;
        }
        else if (errorcode == 600)
        {
            errormsg = "SDK内部エラー";
            re_Init = true;
        }
        else if (errorcode == 601)
        {
            errormsg = "広告ダウンロード失敗";
        }
        else if (errorcode == 602)
        {
            errormsg = "フルボード広告のフォールバック失敗";
        }
        else if (errorcode == 603)
        {
            errormsg = "ネットワークが無効";
        }
        LogWarning("NendMovie広告のロードに失敗しました。\n" + errorcode + ": " + errormsg);

        if (re_Init)
        {
            // MovieType is switched to Maio before MaioInit, so if Maio fails too, the catch sets
            // UnityAds and IsMovie never reads the released nend object.
            nendmovie.Release();

            try
            {
                MovieType = AdMovieType.Maio;
                InitException("maio", MaioInit);
            }
            catch (AdInitException exception)
            {
                //アセットボンドからデータ取得できなかったASP名
                string aspname = exception.Message.Replace("Init Exception", string.Empty).Replace(" ", string.Empty);
                LogWarning("LoadFailed ASP Name: " + aspname);
                MovieType = AdMovieType.UnityAds;
            }
        }
    }

    private void NendMovieShown(NendAdVideo instance)
    {
        if (OnMovieEvent != null)
            OnMovieEvent("nend", MovieState.PLAY, null);
    }

    private void NendMovieClicked(NendAdVideo instance)
    {
    }

    private void NendMovieCompleted(NendAdVideo instance)
    {
        if (OnMovieEvent != null)
            OnMovieEvent("nend", MovieState.FINISH, null);
    }

    private void NendMovieClose(NendAdVideo instance)
    {
        if (OnMovieEvent != null)
            OnMovieEvent("nend", MovieState.CLOSE, null);
        // After CLOSE is raised the video is released and rebuilt so the next rewarded video
        // starts loading right away.
        OnInsteDestroy -= nendmovie.Release;
        nendmovie.Release();
        nendmovie = null;
        NendMovieInit();
    }

    private void NendMovieRewarded(NendAdVideo instance, NendAdRewardedItem item)
    {
    }
    #endregion

    #region unity ads
    private void UnityAdsInit()
    {
        // A repeated Init (ads off) drops the earlier subscriptions first, so each handler runs
        // once.
        OnInsteDestroy -= UnityAdsEventRelease;
        UnityAdsEventRelease();
        OnInsteDestroy += UnityAdsEventRelease;
        UnityAdsUtility.OnFailed += UnityAdsEventFailed;
        UnityAdsUtility.OnSkipped += UnityAdsEventSkipped;
        UnityAdsUtility.OnFinished += UnityAdsEventFinished;
        // LOAD_COMPLETE is raised right after subscribing, without checking whether Unity Ads has
        // an ad ready.
        if (OnMovieEvent != null) OnMovieEvent("unityads", MovieState.LOAD_COMPLETE, null);
    }

    private void UnityAdsShow()
    {
        try
        {
            // PLAY and the exclusion flag depend on there being an OnMovieEvent subscriber as well
            // as a successful show.
            if (UnityAdsUtility.UnityAdsShow() && OnMovieEvent != null)
            {
                OnMovieEvent("unityads", MovieState.PLAY, null);
                IsExclusion = true;
            }
        }
        catch (Exception ex)
        {
            string message = string.Format("unityads Show Exception");
            // Any error is wrapped as "unityads Show Exception", which parses to the name
            // "unityads" when caught in Show or MovieShow.
            throw new AdShowException(message, ex);
        }
    }

    /// <summary>
    /// ユニティ広告動画表示
    /// </summary>
    private void UnityAdsShow_Rewarded()
    {
        try
        {
            // The rewarded show raises PLAY but leaves the exclusion flag to its caller,
            // MovieShow.
            if (UnityAdsUtility.UnityAdsShow_Rewarded())
            {
                if (OnMovieEvent != null) OnMovieEvent("unityads", MovieState.PLAY, null);
            }
        }
        catch (Exception ex)
        {
            string message = string.Format("unityads Show Exception");
            throw new AdShowException(message, ex);
        }
    }

    private void UnityAdsEventFailed()
    {
        if (OnMovieEvent != null) OnMovieEvent("unityads", MovieState.FAILD, null);
    }

    private void UnityAdsEventSkipped()
    {
        if (OnMovieEvent != null) OnMovieEvent("unityads", MovieState.SKIP, null);
    }

    private void UnityAdsEventFinished()
    {
        if (OnMovieEvent != null) OnMovieEvent("unityads", MovieState.FINISH, null);
    }

    /// <summary>
    /// Unsubscribing before Release means no Unity Ads result reaches OnMovieEvent after teardown
    /// or a repeated UnityAdsInit.
    /// </summary>
    private void UnityAdsEventRelease()
    {
        UnityAdsUtility.OnFailed -= UnityAdsEventFailed;
        UnityAdsUtility.OnSkipped -= UnityAdsEventSkipped;
        UnityAdsUtility.OnFinished -= UnityAdsEventFinished;
        UnityAdsUtility.Release();
    }
    #endregion

    #region Maio
    /// <summary>
    /// Maio初期化
    /// </summary>
    private void MaioInit()
    {
        // Repeated calls return here, so Maio's static events never get a second set of handlers.
        if (ismaioinit) return;

        maiodata = AdDataUtility.MaioData;
        if (maiodata == null)
        {
            InitAvailabilityErrLog(this, "Maio");
            throw new AdInitException("maio");
        }

        if (!maiodata.IsAvailability)
        {
            InitAvailabilityErrLog(this, "Maio");
            throw new AdInitException("maio");
        }

        // Handlers are attached before Maio.Start so the OnInitialized callback is not missed.
        Maio.OnInitialized += MaioInitialized;
        Maio.OnStartAd += MaioStartAd;
        Maio.OnFinishedAd += MaioFinishedAd;
        Maio.OnClickedAd += MaioClickedAd;
        Maio.OnClosedAd += MaioClosedAd;
        Maio.OnFailed += MaioFailed;
        Maio.Start(maiodata.MediaID);

        ismaioinit = true;
    }

    /// <summary>
    /// Maio再生
    /// </summary>
    private void MaioShow()
    {
        MaioShow(null);
    }

    /// <summary>
    /// Maio再生（SpotID指定）
    /// </summary>
    /// <param name="spottag">Spot ID.</param>
    private void MaioShow(string spottag)
    {
        if (!ismaioinit)
        {
            LogWarning("AdInste----->Maio Init Err");
            return;
        }

        Log("AdInste----->Maio Show");
        // A null or empty tag uses the default spot; either way nothing is shown and nothing is
        // logged when Maio reports it cannot show.
        if (string.IsNullOrEmpty(spottag))
        {
            if (Maio.CanShow())
                ShowException("maio", Maio.Show);
        }
        else
        {
            if (Maio.CanShow(spottag))
                ShowException("maio", () => { Maio.Show(spottag); });
        }
    }

    private void MaioInitialized()
    {
        Log("Maio.OnInitialized()");
        if (OnMovieEvent != null) OnMovieEvent("maio", MovieState.LOAD_COMPLETE, null);
    }

    private void MaioStartAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnStartAd('{0}')", zoneid);
        if (OnMovieEvent != null) OnMovieEvent("maio", MovieState.PLAY, null);
    }

    private void MaioFinishedAd(string zoneid, int playtime, bool skipped, string rewardParam)
    {
        AdDebug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneid, playtime, skipped, rewardParam);
        // A skipped Maio video raises no FINISH, so subscribers never see a completion for it.
        if (!skipped)
            if (OnMovieEvent != null) OnMovieEvent("maio", MovieState.FINISH, null);
    }

    private void MaioClickedAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnClickedAd('{0}')", zoneid);
    }

    private void MaioClosedAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnClosedAd['{0}']", zoneid);
        if (OnMovieEvent != null) OnMovieEvent("maio", MovieState.CLOSE, null);
    }

    private void MaioFailed(string zoneid, Maio.FailReason reason)
    {
        // The fail reason is passed as the third event argument, the only place in this class
        // where it is not null.
        if (OnMovieEvent != null) OnMovieEvent("maio", MovieState.FAILD, reason);
        MaioFailedType(reason);
        AdDebug.LogFormat("Maio.OnFailed({0}, {1})", (zoneid == null ? "null" : "'" + zoneid + "'"), reason);
    }

    private void MaioFailedType(Maio.FailReason reason)
    {
        // Only logs a readable description of the reason; a value not listed here is not logged.
        if (reason == Maio.FailReason.Unknown)
            LogWarning("Maio: 不明なエラー");
        else if (reason == Maio.FailReason.AdStockOut)
            LogWarning("Maio: 広告在庫切れ");
        else if (reason == Maio.FailReason.NetworkConnection)
            LogWarning("Maio: ネットワーク接続エラー");
        else if (reason == Maio.FailReason.NetworkClient)
            LogWarning("Maio: HTTP status 4xx クライアントエラー");
        else if (reason == Maio.FailReason.NetworkServer)
            LogWarning("Maio: HTTP status 5xx クライアントエラー");
        else if (reason == Maio.FailReason.Sdk)
            LogWarning("Maio: SDK エラー");
        else if (reason == Maio.FailReason.DownloadCancelled)
            LogWarning("Maio: クリエイティブダウンロードのキャンセル");
        else if (reason == Maio.FailReason.VideoPlayback)
            LogWarning("Maio: 動画再生エラー");
    }
    #endregion

    #region Vungle
    private void VungleInit()
    {
    }

    private void VungleMovieShow()
    {
    }
    //Vungle
    private void VunglePause(bool pausestatus)
    {
    }

    private void OnVungleAdPlayable(bool loaded)
    {
    }
    #endregion


    #region ビードル動画
    private void ZalvizaMovieInit()
    {
        if (AdDataUtility.ZalvizaData != null)
            viidlemoviedata = AdDataUtility.ZalvizaData.Movie;
        if (viidlemoviedata == null)
        {
            InitAvailabilityErrLog(this, "ZalvizaMovie");
            throw new AdInitException("zalviza");
        }

        if (viidlemovie == null)
        {
            if (!viidlemoviedata.IsAvailability)
            {
                InitAvailabilityErrLog(this, "ZalvizaMovie");
                throw new AdInitException("zalviza");
            }
            string apikey = viidlemoviedata.UnitID;
            // Unlike the Zalviza interstitial video, this ad reports its load, play, reward and
            // close steps through OnMovieEvent.
            viidlemovie = ZalvizaAd.NewInstance(apikey);
            if (viidlemovie != null)
            {
                // Teardown and pause hooks are added only when the SDK returns an ad, matching the
                // interstitial video path.
                OnInsteDestroy += OnZalvizaMovieDestroy;
                OnInsteApplicationPause += OnZalvizaMovieApplicationPause;
                viidlemovie.LoadCompleted += OnZalvizaMovieLoadComplete;
                viidlemovie.LoadFailed += OnZalvizaMovieLoadFailed;
                viidlemovie.ShowVideoFailed += OnZalvizaMovieShowVideoFailed;
                viidlemovie.VideoDisplayed += OnZalvizaMovieVideoDisplayed;
                viidlemovie.RewardCompleted += OnZalvizaMovieRewardCompleted;
                viidlemovie.VideoClosed += OnZalvizaMovieVideoClosed;
                try
                {
                    viidlemovie.Load();
                    AdDebug.LogFormat("Zalviza Movie: UnitID[{0}]", apikey);
                }
                catch (Exception ex)
                {
                    viidlemovie.Release();
                    viidlemovie = null;
                    LogWarning(ex);
                    InitInsteDelete("zalviza");
                    InitAvailabilityErrLog(this, "ZalvizaMovie");
                    throw new AdInitException("zalviza");
                }
            }
        }
    }

    private void ZalvizaMovieShow()
    {
        if (viidlemovie != null)
        {
            if (!viidlemovie.IsReady) return;
            ShowException("zalviza", viidlemovie.Show);
            IsExclusion = true;
        }
        else
        {
            LogWarning("AdInste----->zalvizaMovie Init Err");
        }
    }

    private void OnZalvizaMovieDestroy()
    {
        if (viidlemovie != null)
            viidlemovie.Release();
        viidlemovie = null;
    }

    private void OnZalvizaMovieApplicationPause(bool isPaused)
    {
        if (viidlemovie != null)
        {
            if (isPaused)
                viidlemovie.Pause();
            else
                viidlemovie.Resume();
        }
    }

    private void OnZalvizaMovieLoadComplete(DravoLix.AD.ZalvizaAd instance)
    {
        if (OnMovieEvent != null) OnMovieEvent("zalviza", MovieState.LOAD_COMPLETE, null);
    }

    private void OnZalvizaMovieLoadFailed(DravoLix.AD.ZalvizaAd instance, DravoLix.AD.ZalvizaAd.ZalvizaAdErrorType errorCode, string errorMessage)
    {
    }

    private void OnZalvizaMovieShowVideoFailed(DravoLix.AD.ZalvizaAd instance)
    {
    }

    private void OnZalvizaMovieVideoDisplayed(DravoLix.AD.ZalvizaAd instance)
    {
        if (OnMovieEvent != null) OnMovieEvent("zalviza", MovieState.PLAY, null);
    }

    private void OnZalvizaMovieRewardCompleted(DravoLix.AD.ZalvizaAd instance, string currencyName, int currencyAmount)
    {
        // FINISH is raised on the reward callback; the currency name and amount are not passed on
        // to subscribers.
        if (OnMovieEvent != null) OnMovieEvent("zalviza", MovieState.FINISH, null);
    }

    private void OnZalvizaMovieVideoClosed(DravoLix.AD.ZalvizaAd instance)
    {
        if (OnMovieEvent != null) OnMovieEvent("zalviza", MovieState.CLOSE, null);
    }
    #endregion
    #endregion
    #region log
    /// <summary>
    /// A call with a single string argument binds to the format overload below, since string is a
    /// closer match than object, so braces in such a message are read as format items.
    /// </summary>
    private void Log(object message)
    {
        AdDebug.Log(message);
    }

    private void LogError(object message)
    {
        AdDebug.LogError(message);
    }

    private void LogWarning(object message)
    {
        AdDebug.LogWarning(message);
    }

    /// <summary>
    /// Format overloads are used for messages with arguments, for example Log("{0} Movie Init.",
    /// name).
    /// </summary>
    private void Log(string format, params object[] args)
    {
        AdDebug.LogFormat(format, args);
    }

    private void LogError(string format, params object[] args)
    {
        AdDebug.LogErrorFormat(format, args);
    }

    private void LogWarning(string format, params object[] args)
    {
        AdDebug.LogWarningFormat(format, args);
    }

    /// <summary>
    /// Takes the instance explicitly but only logs the standard "Availability Err" warning for the
    /// given name.
    /// </summary>
    private void InitAvailabilityErrLog(AdInterstitial instance, string aspname)
    {
        instance.LogWarning("AdInste------>" + aspname + " Availability Err");
    }
    #endregion
}
