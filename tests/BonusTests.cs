/*
 * Tests the bonus round through button commands and stepped frames from GameTest. StartBonus
 * reaches the round, and Pick reseeds Random before each rope tap so that the prize is fixed, then
 * watches the panel's shown numbers. The checks cover won and lost picks, the helmet, the payment
 * of five picks and of the super bonus into the win text, and a tap made while a pick still plays.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusTests : GameTest
{
    private Bonus Bonus => Scene.Bonus;

    /// <summary>
    /// Only active Text children directly under the bonus panel count, so the inactive
    /// WinNumsPrefab is left out and the count rises only when a new number shows.
    /// </summary>
    private IEnumerable<Text> Numbers => Bonus.BonusGO.transform.Cast<Transform>()
        .Select(t => t.GetComponent<Text>()).Where(t => t != null && t.gameObject.activeSelf);

    /// <summary> Three 8s on the reels, after a new game with the bet raised the given times. </summary>
    private void StartBonus(int betClicks)
    {
        NewGame();
        for (var i = 0; i < betClicks; i++)
            Click("bet");
        Spin("88803", "14141", "25252");
        Frames(400);
        Assert.True(Bonus.BonusGO.activeSelf);
    }

    /// <summary>
    /// Picks a rope from a seed that fixes the prize (1 wins, 0 loses), checks that the monkey went
    /// under it, plays the pick out and returns the number it won, or 0.
    /// </summary>
    private int Pick(int rope, bool win)
    {
        Random.InitState(win ? 1 : 0);
        Click("rope" + rope);
        // The monkey stands 36 to the left of the chosen rope: rope 1 at x -300 puts it at -336.
        Assert.Equal(Bonus.RopeList[rope - 1].transform.localPosition.x - 36, Bonus.BonusMOnkey.transform.localPosition.x);
        var count = Numbers.Count();
        var won = 0;
        for (var i = 0; i < 150; i++)
        {
            Frames(1);
            if (won == 0 && Numbers.Count() > count)
                won = int.Parse(Numbers.Last().text);
        }

        return won;
    }

    [Fact]
    public void AWonPickLeavesARisingNumberAndALostPickWithoutTheHelmetEndsTheRoundAndPaysIt()
    {
        StartBonus(0);
        var won = Pick(1, true);
        Assert.InRange(won, 9, 89);
        // Screen.height / 1.5 is 480 here, so the won number must have risen above that.
        Assert.True(Numbers.Single().transform.position.y > Screen.height / 1.5f);
        Assert.Equal(0, Pick(2, false));
        Frames(150);
        Assert.Equal(won.ToString(), Main.WinTxt.text);
        Assert.False(Bonus.BonusGO.activeSelf);
    }

    [Fact]
    public void ALostPickWithTheHelmetOnlyTakesTheHelmet()
    {
        StartBonus(4);
        Pick(1, false);
        Assert.True(Bonus.BonusGO.activeSelf);
        Assert.StartsWith("MonkeyAfkNoHelm", Sprite(Bonus.BonusMOnkey));
        Pick(2, false);
        Frames(150);
        Assert.False(Bonus.BonusGO.activeSelf);
    }

    [Fact]
    public void FivePicksArePaidIntoTheWinAndTheSuperBonusPaysItsMultiplierTimesTheTotalBet()
    {
        StartBonus(0);
        var won = Enumerable.Range(1, 5).Sum(rope => Pick(rope, true));
        Frames(150);
        Assert.Equal(won.ToString(), Main.WinTxt.text);
        Assert.True(Bonus.SuperBonusGO.activeSelf);
        Random.InitState(0);
        Click("super1");
        Frames(37);
        var multiplier = int.Parse(Bonus.SuperText.text);
        Frames(200);
        // 9 is the total bet after StartBonus(0), so picks summing to 200 with a multiplier of 3
        // would show 227.
        Assert.Equal((won + multiplier * 9).ToString(), Main.WinTxt.text);
        Assert.False(Bonus.SuperBonusGO.activeSelf);
    }

    [Fact]
    public void APickIsNotTakenWhileTheLastOneIsStillPlaying()
    {
        StartBonus(0);
        // Both taps land before any frame runs, and the checks expect the monkey still under rope
        // 1 and rope 2 still active.
        Click("rope1", "rope2");
        Assert.Equal(Bonus.RopeList[0].transform.localPosition.x - 36, Bonus.BonusMOnkey.transform.localPosition.x);
        Frames(150);
        Assert.True(Bonus.RopeList[1].activeSelf);
    }
}
