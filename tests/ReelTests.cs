/*
 * Drives the slot reels after the constructor has started a new game with balance 100, bet 1 and 9
 * lines. Spin sets the visible symbols by hand, so each test fixes which lines pay, then frames
 * are run until the win shows or is paid. Expected balances follow from 100 minus each total bet
 * plus collected wins.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ReelTests : GameTest
{
    public ReelTests() => NewGame();

    /// <summary>
    /// A line counts as active when its third child is shown.
    /// </summary>
    private int ActiveLines() =>
        GameObject.Find("Lines").transform.Cast<Transform>().Count(l => l.GetChild(2).gameObject.activeSelf);

    [Fact]
    public void LinesCycleThroughOneToNineWithTheTotalBetAndTheLineImages()
    {
        // Lines start at 9, so the first click wraps to 1 and later clicks step by 2; the total
        // bet equals the lines because the bet is 1.
        foreach (var lines in new[] { 1, 3, 5, 7, 9, 1 })
        {
            Click("lines");
            Assert.Equal(lines.ToString(), Main.LineTxt.text);
            Assert.Equal(lines.ToString(), Main.TotalBetTxt.text);
            Assert.Equal(lines, ActiveLines());
        }
    }

    [Fact]
    public void BetStepsThroughTheBetListAndAHighTotalBetPutsTheHelmetOn()
    {
        // Four clicks raise the bet from 1 to 5, a total of 5 × 9 = 45, and seven frames later the
        // monkey wears the helmet.
        foreach (var bet in new[] { 2, 3, 4, 5 })
            Click("bet");
        Assert.Equal("45", Main.TotalBetTxt.text);
        Frames(7);
        Assert.Equal("MainMonkeySpritesHelm[0]", Sprite(Main.MainMonkey));
        // The bet list runs on to 200 and wraps to 1; back at a total of 9, the helmet comes off.
        foreach (var bet in new[] { 6, 7, 8, 9, 10, 15, 20, 25, 50, 100, 200, 1 })
        {
            Click("bet");
            Assert.Equal(bet.ToString(), Main.BetTxt[0].text);
            Assert.Equal(bet.ToString(), Main.BetTxt[1].text);
        }

        Assert.Equal("9", Main.TotalBetTxt.text);
        Frames(7);
        Assert.Equal("MainMonkeySpritesNoHelm[0]", Sprite(Main.MainMonkey));
    }

    [Fact]
    public void SpinTakesTheTotalBetAndStopsTheReelsOneByOneOrAtOnce()
    {
        // A drum is counted once its local y leaves 0; at most one drum joins per frame, and they
        // join in order 0 to 4.
        Click("spin");
        Assert.Equal("91", Main.BalanceText.text);
        var stopped = new List<int>();
        for (var frame = 0; frame < 200 && stopped.Count < 5; frame++)
        {
            Frames(1);
            var newly = Enumerable.Range(0, 5)
                .Where(d => !stopped.Contains(d) && Main.Drums[d].transform.localPosition.y != 0).ToList();
            Assert.True(newly.Count <= 1);
            stopped.AddRange(newly);
        }

        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, stopped);
        Restart();
        NewGame();
        // A second spin click during the spin stops all drums at once, so after one frame none is
        // at y = 0.
        Click("spin", "spin");
        Frames(1);
        Assert.All(Main.Drums, d => Assert.NotEqual(0f, d.transform.localPosition.y));
    }

    [Fact]
    public void LinesOfThreeFourAndFiveAlikePayThePayTableTimesTheBet()
    {
        // At bet 2 the rows hold four 1s, five 0s and three 3s, and the paying lines add up to 50.
        Click("bet");
        Spin("11110", "00000", "33345");
        Frames(100);
        Assert.Equal("50", Main.WinTxt.text);
    }

    [Fact]
    public void SixStandsForAnySymbolAndThreeEightsPayNoLineButStartTheBonusAfterTheWins()
    {
        // The 6 in the middle row counts as a 0, so the middle line pays 10; the three 8s pay
        // nothing but open the bonus once the win display has run, which takes more than 100
        // frames.
        Spin("88812", "06000", "34512");
        Frames(100);
        Assert.Equal("10", Main.WinTxt.text);
        Assert.False(Scene.Bonus.BonusGO.activeSelf);
        Frames(300);
        Assert.True(Scene.Bonus.BonusGO.activeSelf);
    }

    [Fact]
    public void SpinAfterAWinCountsItIntoTheBalanceKeepsTheBestResultAndSaves()
    {
        // A win of 10 is shown but neither added nor saved; the next spin click moves it into the
        // balance, 91 + 10 = 101, raises the best result and writes the save.
        Spin("03030", "00000", "25252");
        Frames(100);
        Assert.Equal("10", Main.WinTxt.text);
        Assert.False(File.Exists("SaveFile.trl"));
        Click("spin");
        Frames(20);
        Assert.Equal("101", Main.BalanceText.text);
        Assert.Equal("101", Main.BestResultText.text);
        Assert.True(File.Exists("SaveFile.trl"));
    }

    [Fact]
    public void AutoPlaySpinsByItselfUntilToggledOff()
    {
        // Auto swaps the button sprite and spins within two frames, 100 - 9 = 91; after it is
        // toggled off and the running spin ends, the balance stays the same over 400 frames.
        Click("auto");
        Assert.Equal("AutoBtnSprites[1]", Sprite(Main.AutoButton.gameObject));
        Frames(2);
        Assert.Equal("91", Main.BalanceText.text);
        Click("auto");
        Frames(200);
        var balance = Main.BalanceText.text;
        Frames(400);
        Assert.Equal(balance, Main.BalanceText.text);
    }

    [Fact]
    public void InfoScreenSlidesInPagesWithLinesAndBetAndSpinHidesIt()
    {
        // Help disables spin and slides the info screen to y ≤ 20 within 40 frames; lines and bet
        // turn its pages, and spin closes it to Screen.height without spinning, so the balance
        // stays 100.
        Click("help");
        Assert.False(Main.SpinBtn.interactable);
        Frames(40);
        Assert.True(Main.InfoScreenGO.transform.localPosition.y <= 20);
        Click("lines");
        Assert.Equal("InfoSprites[2]", Sprite(Main.InfoScreenGO));
        Click("bet", "bet");
        Assert.Equal("InfoSprites[1]", Sprite(Main.InfoScreenGO));
        Click("spin");
        Assert.Equal(Screen.height, Main.InfoScreenGO.transform.localPosition.y);
        Assert.Equal("100", Main.BalanceText.text);
    }

    [Fact]
    public void F1EndsASpin()
    {
        Click("spin");
        Assert.False(Main.LineBtn.interactable);
        // Releasing F1 ends the running spin within one frame, enabling the buttons again and
        // saving; the next spin takes 9 more, 91 - 9 = 82.
        Input.ReleaseKey(KeyCode.F1);
        Frames(1);
        Assert.True(Main.LineBtn.interactable);
        Assert.True(File.Exists("SaveFile.trl"));
        Click("spin");
        Assert.Equal("82", Main.BalanceText.text);
    }

    [Fact]
    public void TooLittleBalanceLowersTheBetThenTheLinesInsteadOfSpinning()
    {
        // Thirteen clicks set the bet to 50, a total of 450. Spin then lowers the bet to 10 (total
        // 90) without spinning; after 100 - 90 = 10, the bet drops to 1; after 10 - 9 = 1, the
        // lines drop to 1 while the balance stays 1.
        for (var i = 0; i < 13; i++)
            Click("bet");
        Click("spin");
        Assert.Equal("10", Main.BetTxt[0].text);
        Assert.Equal("100", Main.BalanceText.text);
        SpinWithoutWin();
        Click("spin");
        Assert.Equal("1", Main.BetTxt[0].text);
        SpinWithoutWin();
        Assert.Equal("1", Main.BalanceText.text);
        Click("spin");
        Assert.Equal("1", Main.LineTxt.text);
        Assert.Equal("1", Main.BalanceText.text);
    }
}
