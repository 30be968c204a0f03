/*
 * Runs the game as a scripted session through GameRun and checks what the captured screens show
 * during startup. A script is a list of steps such as waits, clicks, drags and "screen", which
 * records a snapshot. Shown and Shows read a path's text or presence from a snapshot chosen by its
 * index in capture order. Fresh starts with no save, Returning starts from a saved game built from
 * an anonymous object, and one GameRun can be played again after a quit so that it reloads its
 * save.
 */
using Xunit;

/// <summary>Starting up: loading, the agreement, and the saved game.</summary>
public class StartJobTests
{
    const string CELL = "cellRoot/cel_";

    [Fact]
    public void LoadingFillsThenHomeShowsTheFirstLoginBoard()
    {
        RuleSetup.Fresh();
        GameRun run = new GameRun();
        run.Play("wait 0.5", "screen", "click btn_agree", "wait 1", "screen");
        // Snapshot 0 is taken half a second in, while the loading bar is half full. Snapshot 1
        // comes after agreeing and one more second.
        Assert.Equal("载入中50%", run.Shown("bar/text_bar", 0));
        // Home shows the first-login balance of 2144444444 in short form, 2.14B.
        Assert.Equal("2.14B", run.Shown("text_coin"));
        Assert.Equal("0", run.Shown("text_gem"));
        Assert.Equal(new[] { "0", "1", "2" }, new[] { run.Shown("text_last"), run.Shown("text_cur"), run.Shown("text_next") });
        Assert.Equal(ConfigDataMgr.Instance.list_defender[0].cost, run.Shown("text_fastbuy_cost"));
        for (int i = 0; i < 12; i++)
        {
            // The first five cells are open, so they show no unlock price. Cells 5 to 11 show
            // their list_unlockCell cost formatted through Num.
            string price = i < 5 ? null : new Num(ConfigDataMgr.Instance.list_unlockCell[i].cost).ToString();
            Assert.Equal(price, run.Shown(CELL + i + "/DefenderCell(Clone)/btn_unlock/text_cost"));
        }
        Assert.False(run.Shows("ViewLoading(Clone)/bar/text_bar"));
    }

    [Fact]
    public void AgreementShowsOnFirstLoginOnlyAgreeClosesCancelQuits()
    {
        GameRun agree = new GameRun();
        // Snapshots at 0.05 and 0.15 seconds bracket the moment the agreement appears, and the
        // third, taken after agreeing, must no longer show it.
        agree.Play("wait 0.05", "screen", "wait 0.1", "screen", "click btn_agree", "screen");
        Assert.False(agree.Shows("btn_agree", 0));
        Assert.True(agree.Shows("btn_agree", 1));
        Assert.False(agree.Shows("btn_agree", 2));

        GameRun cancel = new GameRun();
        cancel.Play("wait 0.2", "click btn_cancel", "screen");
        // Cancelling ends the session, so the later screen step never runs and Output must hold no
        // "> screen" line.
        Assert.DoesNotContain("> screen", cancel.Output);

        // A returning player must not see the agreement.
        GameRun returning = GameRun.Returning();
        returning.Play("wait 0.5", "screen");
        Assert.False(returning.Shows("btn_agree"));
    }

    [Fact]
    public void SavedGameComesBackAndANewDayResetsTheDailyCounts()
    {
        GameRun run = GameRun.Returning(new { coin = GameRun.Saved(5000), gem = GameRun.Saved(7), playerLv = 3, list_cell = GameRun.Board(2, 1), maxLv = 2 });
        // The first session only turns music off and quits. The second reloads the same save and
        // must show the saved values and the changed music setting.
        run.Play("wait 1.5", "click btn_setting", "click text_music/img_music", "quit");
        run.Play("wait 1.5", "screen", "click btn_setting", "screen");
        Assert.Equal("5K", run.Shown("text_coin", 0));
        Assert.Equal("7", run.Shown("text_gem", 0));
        Assert.Equal("3", run.Shown("text_cur", 0));
        Assert.Equal("Lv.2", run.Shown(CELL + "0/DefenderCell(Clone)/Defender(Clone)/node/img_lv/text_lv", 0));
        Assert.Equal("Lv.1", run.Shown(CELL + "1/DefenderCell(Clone)/Defender(Clone)/node/img_lv/text_lv", 0));
        Assert.True(run.Shows("img_music_off/text", 1));

        // The save is edited between sessions to record 3 spins used. With today's login day, 2 of
        // 5 remain; with yesterday's, the daily refresh restores all 5.
        var prefs = run.Prefs;
        prefs["Count_lucky"] = 3;
        prefs["timeStamp_lastLoginDay"] = Tool.GetCurDayTime();
        System.IO.File.WriteAllText(System.IO.Path.Combine(run.Dir, "PlayerPrefs.json"), prefs.ToString());
        run.Play("wait 1.5", "click btn_lucky", "screen");
        Assert.Equal("剩余次数2/5", run.Shown("text_count"));
        prefs["timeStamp_lastLoginDay"] = Tool.GetCurDayTime() - 86400;
        System.IO.File.WriteAllText(System.IO.Path.Combine(run.Dir, "PlayerPrefs.json"), prefs.ToString());
        run.Play("wait 1.5", "click btn_lucky", "screen");
        Assert.Equal("剩余次数5/5", run.Shown("text_count"));
    }
}
