/*
 * Runs the built game as a separate process through GameRun, feeding it waits, clicks and screen
 * dumps, then checks the printed screens and the saved prefs. A board of level-2 dragons wins
 * waves 1/3 to 3/3: the boss warning comes after the second counter, the level text reaches 2
 * after the third, and the coins grow by the shown award. With no dragons, the first wave's
 * monsters reach the end and the wave is lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The battle: waves, results, the boss and the level-up, and a lost wave.</summary>
public class BattleJobTests
{
    /// <summary>
    /// Searches from `from` and fails the test when the text is missing, so nesting At calls
    /// asserts order: each search starts at the previous match.
    /// </summary>
    static int At(string output, string text, int from = 0)
    {
        int i = output.IndexOf(text, from, StringComparison.Ordinal);
        Assert.True(i >= 0, "never shown: " + text);
        return i;
    }

    [Fact]
    public void WavesAreWonTheBossFallsAndTheLevelRises()
    {
        GameRun run = GameRun.Returning(new { list_cell = GameRun.Board(2, 2, 1), maxLv = 2 });
        List<string> commands = new List<string> { "wait 0.5" };
        // Sixty one-second waits, each followed by a screen dump, give the battle about a minute
        // and leave one screen per second for the Shown lookups below.
        for (int i = 0; i < 60; i++) commands.AddRange(new[] { "wait 1", "screen" });
        commands.AddRange(new[] { "click node_Boss/btn_continue", "screen" });
        string output = run.Play(commands.ToArray());

        int won = At(output, "img_NS/text: 挑战成功", At(output, "text_xiaobo: 1/3"));
        int boss = At(output, "text_warn: BOSS来袭", At(output, "text_xiaobo: 2/3", won));
        int up = At(output, "img_BS/text: 击败BOSS", At(output, "text_xiaobo: 3/3", boss));
        Assert.Contains("text_cur: 2", output.Substring(up));
        Assert.Contains("血量", output);
        Assert.DoesNotContain("挑战失败", output);
        Assert.DoesNotContain("Exception", output);

        // Index -2 is the screen before the continue click, so its coins plus its award must equal
        // the coins on the last screen.
        int award = int.Parse(run.Shown("text_award", -2));
        int before = int.Parse(run.Shown("text_coin", -2));
        Assert.Equal(before + award, int.Parse(run.Shown("text_coin")));
        Assert.Equal(2, (int)run.Prefs["playerLv"]);
    }

    [Fact]
    public void MonstersReachingTheEndLoseTheWave()
    {
        RuleSetup.Fresh();
        // The first monster's hp is read in process from the same tables, so the hp text is
        // checked without writing the number into the test.
        string hp = ConfigDataMgr.Instance.dic_monster[ConfigDataMgr.Instance.dic_lv_bo["1/1"].m_1].hp;
        GameRun run = GameRun.Returning();
        // The first screen, at 22 seconds, shows the loss text; five seconds later it is gone, the
        // counter is still 1/3 and a monster shows its configured hp.
        run.Play("wait 22", "screen", "wait 5", "screen");
        Assert.Equal("挑战失败", run.Shown("img_NF/text", 0));
        Assert.False(run.Shows("img_NF/text"));
        Assert.Equal("1/3", run.Shown("text_xiaobo"));
        Assert.Equal("血量" + hp, run.Shown("Monster(Clone)/node/text_hp"));
    }
}
