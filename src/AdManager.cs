/*
 * Keeps Google Mobile Ads banner and rectangle views keyed by call tag and shows or hides them on
 * request. Init reads the Admob settings once and builds one hidden, loading view per usable
 * entry. Before a successful Init, the show and hide calls find no views and do nothing. The
 * manager survives scene loads, and its views are destroyed along with it.
 */
using System;
using System.Collections.Generic;
using AdData;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// バナー・レクタングル広告の管理
/// 広告データ(GoogleAdsData)の呼び出しタグ(上段バナー、下段バナー、下段バナーUP、レクタングル、上段レクタングル)で表示を切り替える
/// </summary>
public class AdManager : Singleton<AdManager>
{
    /// <summary>
    /// The top, bottom and up-bottom lists all share this map, so a tag already taken by an earlier
    /// list is skipped.
    /// </summary>
    private Dictionary<string, BannerView> banners = new Dictionary<string, BannerView>();
    private Dictionary<string, BannerView> rectangles = new Dictionary<string, BannerView>();
    /// <summary>
    /// Set only after the views are built, so a failed read lets a later Init call try again.
    /// </summary>
    private bool isinit;

    void Awake()
    {
        if (!CheckInstance())
            return;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        foreach (var view in banners.Values) view.Destroy();
        foreach (var view in rectangles.Values) view.Destroy();
    }

    /// <summary>
    /// 広告データからバナーとレクタングルを作成する(一度のみ)
    /// </summary>
    public void Init()
    {
        if (isinit) return;
        // The served data may not parse: then no banners, as AdInterstitial goes on without a network it cannot read
        GoogleAdsData data = null;
        try { data = AdDataUtility.AdmobData; }
        catch (Exception e) { Debug.LogWarning("AdManager----->Admob Data " + e.Message); }
        // A thrown read and a null result both end here, without setting isinit.
        if (data == null)
        {
            Debug.LogWarning("AdManager----->Admob Data None");
            return;
        }
        Create(banners, data.TopBanners);
        Create(banners, data.BottomBanners);
        Create(banners, data.UpBottomBanners);
        Create(rectangles, data.Rectangles);
        isinit = true;
    }

    private void Create(Dictionary<string, BannerView> views, FluctTestData.BannerList list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var banner = list[i];
            // Unusable entries are skipped, and with duplicate tags the first entry wins.
            if (!banner.IsAvailability || views.ContainsKey(banner.CallTag)) continue;
            var view = new BannerView(banner.UnitID, banner.Size, banner.Point);
            view.LoadAd(new AdRequest.Builder().Build());
            // Views start hidden, so nothing appears until a show call names their tag.
            view.Hide();
            views.Add(banner.CallTag, view);
        }
    }

    /// <summary>
    /// タグ指定なしは全て
    /// </summary>
    public void BannerShow(params string[] tags)
    {
        Switch(banners, tags, true);
    }

    public void BannerHide(params string[] tags)
    {
        Switch(banners, tags, false);
    }

    public void RectangleShow(params string[] tags)
    {
        Switch(rectangles, tags, true);
    }

    public void RectangleHide(params string[] tags)
    {
        Switch(rectangles, tags, false);
    }

    private void Switch(Dictionary<string, BannerView> views, string[] tags, bool isshow)
    {
        foreach (var pair in views)
        {
            // With no tags, every view in the map is switched. Otherwise only keys listed in tags
            // are switched, and listed tags with no view are ignored. For example,
            // BannerShow("上段バナー") shows that one banner and leaves the others as they are.
            if (tags.Length > 0 && Array.IndexOf(tags, pair.Key) < 0) continue;
            if (isshow) pair.Value.Show();
            else pair.Value.Hide();
        }
    }
}
