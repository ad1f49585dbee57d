/*
 * Checks how the game's boot assigns an ad network to each ad slot and how it falls back, against
 * a local settings server. Each test serves key=value settings, loads ServerCheck, and may change
 * the downloaded ad data or set environment variables first. It then reads the static results on
 * AdInterstitial, such as InsteType, SelectInsteType and MovieType. It also checks the "[ad]"
 * lines the game prints, often after console commands given through Run that load scenes and call
 * show methods.
 */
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
        // The tests assert right after this returns, so the load must take the boot far enough
        // that the ad managers have already read the served settings.
        Load("ServerCheck", 3f);
    }

    [Fact]
    public void InitPicksEachSlotsNetworkFromTheServedSettings()
    {
        // Each slot has its own key, so one network per slot is served and each assertion below
        // checks one mapping.
        Boot("interstitialmode=admob", "stageselectfullmode=nendfull", "moviemode=nend");

        Assert.Equal(AdInsteType.Admob, AdInterstitial.InsteType);
        Assert.Equal(AdInsteType.NendFull, AdInterstitial.SelectInsteType);
        Assert.Equal(AdMovieType.Nend, AdInterstitial.MovieType);
        // The printed load line shows the Google interstitial was loaded with the unit from the
        // downloaded ad data, not just chosen.
        Assert.Contains("[ad] google load interstitial ca-app-pub-1000000000000001/1000000002", Printed);
        Assert.Contains(Printed, l => l.StartsWith("Nend Movie: ApiKey["));
    }

    [Fact]
    public void ANetworkThatFailsToStartGivesItsSlotToTheFirstWorkingBackup()
    {
        // The backup list starts with zucks itself, so a correct fallback has to skip the network
        // that failed and land on imobile.
        var data = StartServer("interstitialmode=zucks", "sub_inste=zucks, imobile, admob");
        // Writing the file after StartServer returns its data folder and before the scene loads
        // means the boot downloads this broken frame id.
        File.WriteAllText(Path.Combine(data, "json", "zucks.json"), "{ \"inste\": { \"frameid\": \"not-a-frame\" } }");
        Load("ServerCheck", 3f);

        Assert.Equal(AdInsteType.Imobile, AdInterstitial.InsteType);
    }

    [Fact]
    public void AdsOffTakesTheRegionalInterstitialWhateverTheSettingsSay()
    {
        // The served adoff wins over interstitialmode=admob.
        Boot("adenable=adoff", "interstitialmode=admob");

        Assert.Equal(AdInsteType.Nend, AdInterstitial.InsteType);
    }

    [Fact]
    public void TheFullBoardShowsOnEachSelectVisitAndTheNextInterstitialSkipsOnce()
    {
        Boot("interstitialmode=admob", "stageselectfullmode=nendfull");
        // A bare number given to an array field sizes it, as the indexed sets in ComponentTests
        // show, so the stage select gets 16 entries in each of these arrays.
        Run("set SelectManager.clears 16", "set SelectManager.gray 16", "set SelectManager.stagecols 16");
        for (int visit = 0; visit < 2; visit++)
        {
            // Printed only grows, so counting it first lets Skip(before) see this visit's lines
            // alone.
            var before = Printed.Count();
            // On the stage select the first show must go to the full board, and no Google
            // interstitial may appear with it.
            Run("load Select", "wait 1", "call AdInterstitial.InterstitialShow");
            Assert.Contains("[ad] nend show fullboard 485504", Printed.Skip(before));
            Assert.DoesNotContain(Printed.Skip(before), l => l.StartsWith("[ad] google show interstitial"));
            // The show right after the full board is the one skipped, yet a Google interstitial
            // must appear by the end of the visit; the second pass proves the full board returns
            // on each visit.
            Run("call AdInterstitial.InterstitialShow", "load Title", "wait 1");
            Assert.Contains("[ad] google show interstitial ca-app-pub-1000000000000001/1000000002", Printed.Skip(before));
        }
        Run("call AdInterstitial.MoreAppShow");
        Assert.True(AdInterstitial.IsExclusion);
    }

    [Fact]
    public void AFailedShowGivesEachSlotOfThatNetworkToTheNextBackup()
    {
        Boot("interstitialmode=admob", "stageselectfullmode=admob", "sub_inste=imobile, admob");
        // Set after Boot, so loading succeeds and only shows fail; both slots that used admob must
        // move to imobile, the first backup in sub_inste.
        Environment.SetEnvironmentVariable("GAME_AD_FAIL", "google");

        Run("call AdInterstitial.InterstitialShow");
        Assert.Contains("[ad] google show interstitial failed ca-app-pub-1000000000000001/1000000002", Printed);
        Assert.Equal(AdInsteType.Imobile, AdInterstitial.InsteType);
        Assert.Equal(AdInsteType.Imobile, AdInterstitial.SelectInsteType);
        // The next show already goes through imobile, so its line is the last one printed.
        Run("call AdInterstitial.InterstitialShow");
        Assert.Equal("[ad] imobile show 342414", Printed.Last());
    }

    [Fact]
    public void AGoodAdSlotShowsAndItsMovieEventsArrive()
    {
        Boot("interstitialmode=goodad");
        var events = new System.Collections.Generic.List<string>();
        // Handlers are added after Boot, so only the events of the show below are recorded, in
        // order.
        var goodad = Find<GoodAdPlugin>();
        goodad.OnMoviePlay += () => events.Add("play");
        goodad.OnMovieEnd += () => events.Add("end");

        Run("call AdInterstitial.InterstitialShow", "wait 0.1");
        Assert.Equal(new[] { "play", "end" }, events);
    }

    [Fact]
    public void UnreadableBannerDataLeavesTitleStartingWithoutBanners()
    {
        // No settings are served here, so only the Admob data differs from a normal boot;
        // CreateDirectory does nothing if the json folder exists.
        var data = StartServer();
        Directory.CreateDirectory(Path.Combine(data, "json"));
        File.WriteAllText(Path.Combine(data, "json", "admob.json"), "{ broken");
        // The boot runs through the console, with a longer wait than Boot's, so that Title has
        // started before the checks.
        Run("set TitleManager.oparts 2", "load ServerCheck", "wait 6");

        // An active opbtn means Title finished starting even though the Admob data could not be
        // read.
        Assert.True(Find<TitleManager>().opbtn.activeSelf);
        Assert.Contains(Printed, l => l.StartsWith("Warning: AdManager----->Admob Data"));
        // With no readable Admob data, asking for a banner prints no Google banner line.
        Run("call AdManager.BannerShow 上段バナー");
        Assert.DoesNotContain(Printed, l => l.StartsWith("[ad] google show banner"));
    }

    [Fact]
    public void OutsideJapanTheWorldSlotsAreUsed()
    {
        // Set before Boot so that the language is already in place when the slots are chosen.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "English");
        Boot("interstitialmode=admob", "world_interstitialmode=imobile");

        Assert.Equal(AdInsteType.Imobile, AdInterstitial.InsteType);
        // Fluct fills the stage-select slot although no world setting was served for it.
        Assert.Equal(AdInsteType.Fluct, AdInterstitial.SelectInsteType);
    }

    [Fact]
    public void TheRewardedMovieFinishesAndClosesThroughItsEvent()
    {
        Boot("moviemode=nend");
        var states = new System.Collections.Generic.List<MovieState>();
        // Subscribed after Boot, so only the states of the show below are recorded.
        AdInterstitial.OnMovieEvent += (type, state, log) => states.Add(state);

        Assert.True(AdInterstitial.IsMovie);
        AdInterstitial.Instance.MovieShow();
        Engine.Run(0.2f);

        // The last state shows that a load completes after the close.
        Assert.Equal(new[] { MovieState.PLAY, MovieState.FINISH, MovieState.CLOSE, MovieState.LOAD_COMPLETE }, states.ToArray());
        // After MovieDispose a show raises no events, so the count stays at the four from the
        // first show.
        AdInterstitial.Instance.MovieDispose();
        AdInterstitial.Instance.MovieShow();
        Engine.Run(0.2f);
        Assert.Equal(4, states.Count);
    }

    [Fact]
    public void TheAdTestSceneLoadsSettingsAndDataThenStartsBothManagers()
    {
        StartServer("interstitialmode=fluct");
        // AdTest is loaded directly without ServerCheck, so it must request adcheck.php and the ad
        // data itself.
        Load("AdTest", 3f);

        Assert.Equal("Completed!", GameObject.Find("AdTest/rate").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains(server.Requests, r => r.Name == "adcheck.php");
        // The interstitial follows the served setting, and the banner is loaded from the
        // downloaded Admob data.
        Assert.Equal(AdInsteType.Fluct, AdInterstitial.InsteType);
        Assert.Contains("[ad] google load banner ca-app-pub-1000000000000001/1000000011", Printed);
    }
}
