/*
 * Checks the main menu and the dialogs reached from it. Each test starts from the scene GameTest
 * builds in its own temporary folder with seed 1 and one frame already run. Buttons are pressed
 * through Click, which fails the test if a button is not taken, and Frames advances time. Results
 * are read from the controller's texts and objects and from the log that Console.Error was pointed
 * at. Restart rebuilds the scene in the same folder, so a save written before it is what the next
 * start reads.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsTheMenuFillsTheDrumsAndShowsTheBannerAfterOneSecond()
    {
        Assert.True(Main.MainMenu.activeSelf);
        // The sprites on each drum's children come to five distinct names.
        foreach (var drum in Main.Drums)
            Assert.Equal(5, drum.transform.Cast<Transform>().Select(s => Sprite(s.gameObject)).Distinct().Count());
        // With no save file in the fresh folder, the continue button does not take a click.
        Assert.False(Scene.Click("continue"));
        // Counted from the start, the banner is loaded but not yet shown after 11 frames, and
        // shown after 56.
        Frames(10);
        Assert.Contains("Banner ca-app-pub-0000000000000000/0000000000 loaded", Log.ToString());
        Assert.DoesNotContain("shown", Log.ToString());
        Frames(45);
        Assert.Contains("Banner ca-app-pub-0000000000000000/0000000000 shown at Top", Log.ToString());
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    [Fact]
    public void NewGameAsksFirstThenStartsWithABalanceOf100()
    {
        Click("new");
        Assert.True(Main.SureNewGame.activeSelf);
        Click("new-no");
        Assert.False(Main.SureNewGame.activeSelf);
        Assert.True(Main.MainMenu.activeSelf);
        NewGame();
        Assert.Equal("100", Main.BalanceText.text);
        Assert.False(Main.MainMenu.activeSelf);
    }

    [Fact]
    public void ContinueLoadsTheEarlierGameAndHidesTheMenu30FramesLater()
    {
        NewGame();
        // The first spin at bet 1 on 9 lines costs 9, and these rows pay nothing, so 100 - 9 = 91
        // is saved and read back by the restart as both balance and best result.
        SpinWithoutWin();
        Restart();
        Assert.Equal("91", Main.BalanceText.text);
        Assert.Equal("91", Main.BestResultText.text);
        Click("continue");
        // The menu stays up for 30 frames after continue and is hidden on the 31st.
        Frames(30);
        Assert.True(Main.MainMenu.activeSelf);
        Frames(1);
        Assert.False(Main.MainMenu.activeSelf);
    }

    [Fact]
    public void ExitAsksFirstThenQuits()
    {
        var quit = false;
        void Quit() => quit = true;
        // Quitting fires only on exit-yes; the handler is removed before the assert so it does not
        // outlive this test even when the assert fails.
        Application.quitting += Quit;
        Click("exit", "exit-no");
        Assert.False(Main.SureExit.activeSelf);
        Assert.False(quit);
        Click("exit", "exit-yes");
        Application.quitting -= Quit;
        Assert.True(quit);
    }

    [Fact]
    public void ACorruptSaveFileIsDeletedAndTheBalanceStaysAt0()
    {
        // A save whose text does not load is deleted during the restart, leaving balance 0 and
        // continue disabled.
        File.WriteAllText("SaveFile.trl", "not a save\n");
        Restart();
        Assert.False(File.Exists("SaveFile.trl"));
        Assert.Equal("0", Main.BalanceText.text);
        Assert.False(Main.ContinieBtn.interactable);
    }

    [Fact]
    public void MoreAndRateWriteTheirStoreAddressesToTheLog()
    {
        // OpenURL calls go to the log, so the two store pages are checked by log text.
        Click("more", "rate");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=example%20studio", Log.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.examplestudio.CrazyMonkey", Log.ToString());
    }

    [Fact]
    public void MenuShowsTheLoadedInterstitialAndLoadsANewOne()
    {
        // Right after a new game the interstitial is still loading, so menu keeps the same ad
        // object and does not write the not-loaded line.
        NewGame();
        var loading = Scene.Ads.mInterstitialAd;
        Click("menu");
        Assert.Same(loading, Scene.Ads.mInterstitialAd);
        Assert.DoesNotContain("Interstitial ca-app-pub-0000000000000000/1111111111 not loaded yet", Log.ToString());

        Restart();
        NewGame();
        // Sixty frames let the interstitial load; the log is cleared so the three lines compared
        // are exactly what menu writes when it shows the ad and starts loading a new one.
        Frames(60);
        var shown = Scene.Ads.mInterstitialAd;
        Log.GetStringBuilder().Clear();
        Click("menu");
        Assert.NotSame(shown, Scene.Ads.mInterstitialAd);
        Assert.Equal(new[] { "Interstitial ca-app-pub-0000000000000000/1111111111 shown", "ShowInterstitia",
            "Interstitial ca-app-pub-0000000000000000/1111111111 loading" },
            Log.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
    }
}
