/*
 * Checks the first scene, ServerCheck, with a local server and with none. Online, it must store an
 * identifier under クッキー, mark the first launch and send that identifier to installcheck.php and
 * appli_log.php. It must also read the served settings into Act.ActData and download the ad data
 * into the cache folder. Offline, it must show its popup and store neither the identifier nor the
 * ad data version.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstSceneRegistersLogsAndDownloadsSettingsAndAdData()
    {
        StartServer();
        Load("ServerCheck", 3f);

        // Read back from PlayerPrefs; the same value must appear in both server requests below.
        var cookie = PlayerPrefs.GetString("クッキー");
        Assert.NotEmpty(cookie);
        Assert.Equal("最初", PlayerPrefs.GetString("最初の起動"));
        var install = server.Requests.Single(r => r.Name == "installcheck.php");
        Assert.Equal(cookie, install.Fields["unique_id"]);
        var log = server.Requests.Single(r => r.Name == "appli_log.php");
        Assert.Equal(cookie, log.Fields["hash"]);
        Assert.Equal("YOUR_APP_ID", log.Fields["aid"]);

        Assert.Equal("admob", Act.ActData.GetString("interstitialmode"));
        Assert.Equal(30, Act.ActData.GetInt("actadrate"));

        Assert.True(AdDataUtility.IsDone);
        Assert.False(JsonCheck.IsError);
        // The stored ad data version comes from the served data and is only written when the
        // download succeeds, as the offline test shows.
        Assert.Equal(2, PlayerPrefs.GetInt("adcode_version"));
        Assert.Contains(server.Requests, r => r.Name == "admob.json");
        Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "nend.json")));
        Assert.Equal("3172", AdDataUtility.NendData.Inste.SpotID);
        Assert.True(AdDataUtility.AdmobData.Inste.IsAvailability);
        // Loading the scene a second time in the same run must not print Unity's warning about a
        // coroutine that could not start.
        Run("load ServerCheck", "wait 3");
        Assert.DoesNotContain(Printed, l => l.Contains("Coroutine couldn't be started"));
    }

    [Fact]
    public void OfflineStartShowsThePopupAndSendsNothing()
    {
        // No StartServer here, so every request of the boot fails.
        Load("ServerCheck");

        Assert.True(GameObject.Find("ServerCheck").transform.Find("popup").gameObject.activeSelf);
        Assert.Equal("最初", PlayerPrefs.GetString("最初の起動"));
        Assert.False(PlayerPrefs.HasKey("クッキー"));
        Assert.False(PlayerPrefs.HasKey("adcode_version"));
    }
}
