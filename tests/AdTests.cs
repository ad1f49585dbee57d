using System;
using System.Collections;
using System.IO;
using System.Linq;
using AdExtension;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>The first scene with the server's settings; Title, loaded after it, starts the ads.</summary>
    void Boot(params string[] settings)
    {
        StartServer(settings);
        Load("ServerCheck", 3f);
    }

    [Fact]
    public void InitPicksEachSlotsNetworkFromTheServedSettings()
    {
        Boot("interstitialmode=admob", "stageselectfullmode=nendfull", "moviemode=nend");

        Assert.Equal(AdInsteType.Admob, AdInterstitial.InsteType);
        Assert.Equal(AdInsteType.NendFull, AdInterstitial.SelectInsteType);
        Assert.Equal(AdMovieType.Nend, AdInterstitial.MovieType);
        Assert.Contains("[ad] google load interstitial ca-app-pub-1000000000000001/1000000002", Printed);
    }

    [Fact]
    public void ANetworkThatFailsToStartGivesItsSlotToTheFirstWorkingBackup()
    {
        var data = StartServer("interstitialmode=zucks", "sub_inste=zucks, imobile, admob");
        File.WriteAllText(Path.Combine(data, "json", "zucks.json"), "{ \"inste\": { \"frameid\": \"not-a-frame\" } }");
        Load("ServerCheck", 3f);

        Assert.Equal(AdInsteType.Imobile, AdInterstitial.InsteType);
    }

    [Fact]
    public void AdsOffTakesTheRegionalInterstitialWhateverTheSettingsSay()
    {
        Boot("adenable=adoff", "interstitialmode=admob");

        Assert.Equal(AdInsteType.Nend, AdInterstitial.InsteType);
    }

    [Fact]
    public void ShowsSkipOnceAfterAFullScreenAdAndAFailedShowMovesTheSlot()
    {
        Boot("interstitialmode=admob", "stageselectfullmode=nendfull", "sub_inste=imobile, admob");

        AdInterstitial.Instance.StageSelectAdShow();
        Assert.Contains("[ad] nend show fullboard 485504", Printed);
        AdInterstitial.Instance.InterstitialShow();
        Assert.DoesNotContain(Printed, l => l.StartsWith("[ad] google show"));
        AdInterstitial.Instance.InterstitialShow();
        Assert.Contains("[ad] google show interstitial ca-app-pub-1000000000000001/1000000002", Printed);

        Engine.Run(0.5f);
        var googleinstes = (IDictionary)typeof(AdInterstitial).GetField("googleinstes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AdInterstitial.Instance);
        foreach (GoogleMobileAds.Api.InterstitialAd ad in googleinstes.Values) ad.Destroy();
        AdInterstitial.Instance.InterstitialShow();
        Assert.Equal(AdInsteType.Imobile, AdInterstitial.InsteType);

        AdInterstitial.Instance.MoreAppShow();
        Assert.True(AdInterstitial.IsExclusion);
    }

    [Fact]
    public void TheRewardedMovieFinishesAndClosesThroughItsEvent()
    {
        Boot("moviemode=nend");
        var states = new System.Collections.Generic.List<MovieState>();
        AdInterstitial.OnMovieEvent += (type, state, log) => states.Add(state);

        Assert.True(AdInterstitial.IsMovie);
        AdInterstitial.Instance.MovieShow();
        Engine.Run(0.2f);

        Assert.Equal(new[] { MovieState.PLAY, MovieState.FINISH, MovieState.CLOSE, MovieState.LOAD_COMPLETE }, states.ToArray());
        AdInterstitial.Instance.MovieDispose();
        AdInterstitial.Instance.MovieShow();
        Engine.Run(0.2f);
        Assert.Equal(4, states.Count);
    }

    [Fact]
    public void BannersAndRectanglesShowAndHideByTag()
    {
        Boot();
        var before = Printed.Count();

        AdManager.Instance.BannerShow("上段バナー");
        AdManager.Instance.RectangleShow("レクタングル");
        AdManager.Instance.BannerHide();
        AdManager.Instance.RectangleHide();

        Assert.Equal(new[]
        {
            "[ad] google show banner ca-app-pub-1000000000000001/1000000011",
            "[ad] google show banner ca-app-pub-1000000000000001/1000000014",
            "[ad] google hide banner ca-app-pub-1000000000000001/1000000011",
            "[ad] google hide banner ca-app-pub-1000000000000001/1000000014",
        }, Printed.Skip(before).Where(l => l.StartsWith("[ad]")));
    }

    [Fact]
    public void TheAdTestSceneLoadsSettingsAndDataThenStartsBothManagers()
    {
        StartServer("interstitialmode=fluct");
        Load("AdTest", 3f);

        Assert.Equal("Completed!", GameObject.Find("AdTest/rate").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains(server.Requests, r => r.Name == "adcheck.php");
        Assert.Equal(AdInsteType.Fluct, AdInterstitial.InsteType);
        Assert.Contains("[ad] google load banner ca-app-pub-1000000000000001/1000000011", Printed);
    }
}
