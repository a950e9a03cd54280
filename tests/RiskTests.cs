/*
 * Plays the card risk round on a win of 10, which the constructor reaches by a winning spin, the
 * x2 button and 40 frames. Each pick seeds Random so the card turned up is fixed, then runs 170
 * frames for the round to resolve.
 */
using UnityEngine;
using Xunit;

public class RiskTests : GameTest
{
    public RiskTests()
    {
        NewGame();
        Spin("03030", "00000", "25252");
        Frames(100);
        Click("x2");
        Frames(40);
    }

    /// <summary> Picks card 1 from a seed that fixes which card it turns up, and plays the round out. </summary>
    private void Pick(int seed)
    {
        Random.InitState(seed);
        Click("card1");
        Frames(170);
    }

    [Fact]
    public void AHigherCardDoublesTheWinAndSpinTakesIt()
    {
        // The win doubles to 20 and the round counter goes to 2; spin collects it, 91 + 20 = 111.
        Pick(4);
        Assert.Equal("20", Main.WinTxt.text);
        Assert.Equal("2", Main.RiskRoundTxt.text);
        Click("spin");
        Frames(30);
        Assert.False(Main.RiskRoundGO.activeSelf);
        Assert.Equal("111", Main.BalanceText.text);
    }

    [Fact]
    public void ALowerCardLosesTheWinAndEndsTheRound()
    {
        // The win drops to 0, and the balance keeps the 91 left after the spin's bet.
        Pick(1);
        Assert.Equal("0", Main.WinTxt.text);
        Assert.False(Main.RiskRoundGO.activeSelf);
        Assert.Equal("91", Main.BalanceText.text);
    }

    [Fact]
    public void AnEqualCardNeitherDoublesNorLoses()
    {
        Pick(0);
        Assert.Equal("10", Main.WinTxt.text);
        Assert.Equal("2", Main.RiskRoundTxt.text);
        Assert.True(Main.RiskRoundGO.activeSelf);
    }

    [Fact]
    public void FiveWonRoundsEndTheRiskRoundAndPayTheWin()
    {
        // Under these seeds each of the five picks wins: 10 doubled five times is 320, and 91 +
        // 320 = 411.
        foreach (var seed in new[] { 4, 0, 0, 0, 0 })
            Pick(seed);
        Assert.False(Main.RiskRoundGO.activeSelf);
        Frames(300);
        Assert.Equal("411", Main.BalanceText.text);
    }
}
