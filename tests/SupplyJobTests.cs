/*
 * Plays scripted sessions to check supply on screen: the egg that falls on a timer, the plane
 * bought with gems or an ad, and the speed buff bought with gems. Eggs counts clickable egg lines
 * in one captured snapshot, so each assertion compares snapshots taken at chosen points in the
 * script.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Supply: eggs, the plane and the speed buff.</summary>
public class SupplyJobTests
{
    static int Eggs(GameRun run, int screen) => run.Lines(screen).Count(l => l.EndsWith("DefenderEgg(Clone) [button]"));

    [Fact]
    public void EggsFallEveryThirtySecondsAndThePlaneSellsFourMore()
    {
        RuleSetup.Fresh();
        // With maxLv 5, drops come from list_fly row 4, whose d_1 and d_2 are the levels an egg
        // may hatch into.
        Cfg_fly fly = ConfigDataMgr.Instance.list_fly[4];
        GameRun run = GameRun.Returning(new { gem = GameRun.Saved(5), list_cell = GameRun.Board(5), maxLv = 5 });
        run.Play("wait 29.5", "screen", "wait 2.5", "screen", "click DefenderEgg(Clone)", "wait 1", "screen",
            "wait 29", "screen", "click Fly(Clone)", "click btn_gem", "wait 0.5", "screen");
        // No egg at 29.5 seconds, one by 32, and none once it has been clicked and hatched.
        Assert.Equal(0, Eggs(run, 0));
        Assert.Equal(1, Eggs(run, 1));
        Assert.Equal(0, Eggs(run, 2));
        // The hatched defender is the one level label outside cell 0, and the text after its last
        // dot is the level, so "Lv.3" gives "3".
        string hatched = run.Lines(2).Single(l => l.Contains("text_lv") && !l.Contains("cel_0/"));
        Assert.Contains(hatched.Substring(hatched.LastIndexOf('.') + 1), new[] { fly.d_1.ToString(), fly.d_2.ToString() });
        Assert.True(run.Shows("FlyMgr/Fly(Clone)", 3));
        // Buying the plane takes 3 of the 5 saved gems.
        Assert.Equal("2", run.Shown("text_gem"));
        Assert.Equal(3, Eggs(run, 4));
    }

    [Fact]
    public void PlaneWithoutGemsTipsAndAdDropsWaitForAFreeCell()
    {
        GameRun run = GameRun.Returning(new { list_cell = GameRun.Board(1, 1, 1, 1, 5), maxLv = 5 });
        run.Play("wait 62", "click Fly(Clone)", "click btn_gem", "screen", "click btn_ad", "wait 0.5", "screen",
            "drag cel_0/DefenderCell(Clone)/Defender(Clone) img_delete", "wait 0.1", "screen");
        // With no gems the purchase only shows a tip. The ad drop shows no egg while all five open
        // cells are full; dragging cell 0's defender to delete frees that cell, and the egg lands
        // there.
        Assert.Equal("钻石不足", run.Shown("tip/text_tip", 0));
        Assert.Equal(0, Eggs(run, 1));
        Assert.True(run.Shows("cel_0/DefenderCell(Clone)/DefenderEgg(Clone)", 2));
    }

    [Fact]
    public void SpeedBuffCostsThreeGemsAndCountsDown()
    {
        GameRun run = GameRun.Returning(new { gem = GameRun.Saved(4) });
        run.Play("wait 1.5", "click btn_angry", "click btn_gem", "wait 0.6", "screen",
            "click btn_angry", "click btn_gem", "screen", "click btn_ad", "wait 0.6", "screen");
        // Each timer check accepts two values so that a tick still passes. The 4 gems pay for one
        // 3-gem buff, the second purchase shows the tip, and the ad adds 30 seconds to the running
        // 30.
        Assert.Matches(new Regex("^00:(30|29)$"), run.Shown("text_buffTime", 0));
        Assert.Equal("1", run.Shown("text_gem", 0));
        Assert.Equal("钻石不足", run.Shown("tip/text_tip", 1));
        Assert.Matches(new Regex("^(01:00|00:59)$"), run.Shown("text_buffTime"));
    }
}
