/*
 * Plays the built game through GameRun to check the home view's screens. It covers the store rows
 * against list_store and list_defender, a task claimed once through the reward view, the lucky
 * wheel's daily limit while a battle runs, offline earnings and their ad doubling, the sound
 * switches kept across runs, the developer tools, and offline earnings after pause and resume.
 * List rows are addressed as Content/index. Some expected values are read in process from the
 * tables loaded by RuleSetup.Fresh.
 */
using System.Linq;
using Xunit;

/// <summary>The home view's screens: the store, tasks, the lucky wheel, offline earnings and settings.</summary>
public class ScreenJobTests
{
    /// <summary>
    /// Prefix for a row of a scrolling list, followed by the row index.
    /// </summary>
    const string ROW = "Content/";

    [Fact]
    public void StoreRowsFollowTheTableAndBuyingPlacesTheDragon()
    {
        RuleSetup.Fresh();
        // With best level 7 the store uses list_store[6]. H_2, H_1 and H are the states of rows 4,
        // 5 and 6, the levels 5 to 7. State 1 shows the locked text, 2 the level-5 coin price, 4
        // the free text, and 0 or 3 that row's dia price.
        Cfg_store state = ConfigDataMgr.Instance.list_store[6];
        Cfg_defender lv5 = ConfigDataMgr.Instance.list_defender[4];
        GameRun run = GameRun.Returning(new { coin = GameRun.Saved(100000000), gem = GameRun.Saved(500), maxLv = 7 });
        run.Play("wait 1.5", "click btn_store", "screen", "click " + ROW + "4/img_btn", "screen");
        // The store lists 60 rows. Row 7, level 8, is above the best of 7, so it is locked and
        // hides its attack.
        Assert.Equal(60, run.Lines(0).Count(l => l.Contains("/text_index: ")));
        Assert.Equal("未解锁", run.Shown(ROW + "7/img_btn/text_btn", 0));
        Assert.Equal("攻击力：？？？", run.Shown(ROW + "7/text_atk", 0));
        string[] shown = { null, "未解锁", new Num(lv5.cost, true).ToString(), null, "免费" };
        Assert.Equal(shown[state.H_1] ?? ConfigDataMgr.Instance.list_defender[5].dia.ToString(), run.Shown(ROW + "5/img_btn/text_btn", 0));
        Assert.Equal(shown[state.H] ?? ConfigDataMgr.Instance.list_defender[6].dia.ToString(), run.Shown(ROW + "6/img_btn/text_btn", 0));
        Assert.Equal(shown[state.H_2], run.Shown(ROW + "4/img_btn/text_btn", 0));
        // Buying from row 4 puts a Lv.5 dragon in cell 0, and the button's price becomes the
        // level-5 price × 1.175.
        Assert.Equal("Lv.5", run.Shown("cel_0/DefenderCell(Clone)/Defender(Clone)/node/img_lv/text_lv"));
        Assert.Equal((new Num(lv5.cost, true) * 1.175f).ToString(), run.Shown(ROW + "4/img_btn/text_btn"));

        // A store purchase on a full board gets the same full-board tip as one-tap buying.
        GameRun full = GameRun.Returning(new { coin = GameRun.Saved(1000), list_cell = GameRun.Board(1, 1, 1, 1, 1) });
        full.Play("wait 1.5", "click btn_store", "click " + ROW + "0/img_btn", "screen");
        Assert.Equal("位置已满，请合成或回收萌龙", full.Shown("tip/text_tip"));
    }

    [Fact]
    public void TasksShowProgressAndClaimingPaysOnceThroughTheRewardView()
    {
        // Screens in order: the list, where row 0 can be claimed, row 1 stands at 0/10 and the
        // task badge shows. Next, the reward view for row 0's award. Then, after claiming, coins
        // equal the award, the row reads claimed and the badge is gone. Finally, another tap opens
        // no claim button and leaves the coins unchanged.
        GameRun run = GameRun.Returning();
        run.Play("wait 1.5", "click btn_task", "screen", "click " + ROW + "0/img_btn", "screen", "click node/btn_claim", "screen", "click " + ROW + "0/img_btn", "screen");
        Assert.Equal("领取", run.Shown(ROW + "0/img_btn/text_btn", 0));
        Assert.Equal("0/10", run.Shown(ROW + "1/text_bar", 0));
        Assert.Equal("进行中", run.Shown(ROW + "1/img_btn/text_btn", 0));
        Assert.True(run.Shows("btn_task/img_red/text", 0));
        string award = run.Shown(ROW + "0/text_awrad", 0);
        Assert.Equal("金币X" + award, run.Shown("node/text_award", 1));
        Assert.Equal(award, run.Shown("text_coin", 2));
        Assert.Equal("已领取", run.Shown(ROW + "0/text_btn1", 2));
        Assert.False(run.Shows("btn_task/img_red/text", 2));
        Assert.False(run.Shows("node/btn_claim", 3));
        Assert.Equal(award, run.Shown("text_coin", 3));
    }

    [Fact]
    public void LuckyWheelSpinsPaysAndStopsAfterFiveADayWhileTheBattleGoesOn()
    {
        // Count_lucky 4 with today's day stamp leaves one spin of five. No claim button shows
        // during the spin, and the prize appears after 2.5 seconds.
        GameRun run = GameRun.Returning(new { Count_lucky = 4, timeStamp_lastLoginDay = Tool.GetCurDayTime() });
        run.Play("wait 1.5", "click btn_lucky", "screen", "click btn_play", "wait 1", "click btn_play", "screen", "wait 2.5", "screen", "click node/btn_claim", "screen", "click btn_play", "click btn_close", "screen");
        Assert.Equal("剩余次数1/5", run.Shown("text_count", 0));
        Assert.False(run.Shows("node/btn_claim", 1));
        string prize = run.Shown("node/text_award", 2);
        Assert.Matches("^(金币|钻石)X", prize);
        // Substring(3) drops the two-character prize name and its X, leaving the amount that must
        // now show in coins or gems.
        Assert.Equal(prize.Substring(3), run.Shown(prize.StartsWith("金币") ? "text_coin" : "text_gem"));
        // The spent count shows in text_count, and a further tap shows it as a tip.
        Assert.Equal("今日次数已用尽", run.Shown("text_count", 3));
        Assert.Equal("今日次数已用尽", run.Shown("tip/text_tip"));
        // The tap while the wheel turns plays no second ad.
        Assert.Contains("\"4\":[1,", run.Prefs["Dic_task_state"].ToString());

        // Three Lv.10 dragons keep fighting while the wheel is open, so thirty seconds later the
        // wave counter reads 3/3.
        GameRun battle = GameRun.Returning(new { list_cell = GameRun.Board(10, 10, 10), maxLv = 10 });
        battle.Play("wait 1.5", "click btn_lucky", "click btn_play", "wait 3.5", "click node/btn_claim", "click btn_close", "wait 30", "screen");
        Assert.Equal("3/3", battle.Shown("text_xiaobo"));
    }

    [Fact]
    public void OfflineEarningsAreOfferedAndTheAdDoublesThem()
    {
        // The last exit was two hours ago and dragons 10 and 9 are on the board, so the offline
        // button shows. The ad-doubled award is about twice the offered one, once K and M are
        // turned to thousands, and claiming it sets the coins and hides the button.
        object prefs = new { timeStamp_lastExit = Tool.GetCurTime() - 7200, list_cell = GameRun.Board(10, 9), maxLv = 10 };
        GameRun run = GameRun.Returning(prefs);
        run.Play("wait 2.5", "screen", "click btn_outline", "screen", "click btn_ad", "screen", "click node/btn_claim", "screen");
        Assert.True(run.Shows("btn_outline", 0));
        string doubled = run.Shown("node/text_award", 2).Substring(3);
        Assert.InRange(Value(doubled) / Value(run.Shown("text_award", 1)), 1.99, 2.01);
        Assert.Equal(doubled, run.Shown("text_coin"));
        Assert.False(run.Shows("btn_outline"));

        // Closing the offer instead of claiming it leaves the coins at "0".
        GameRun closed = GameRun.Returning(prefs);
        closed.Play("wait 1.3", "click btn_outline", "click btn_close", "screen");
        Assert.Equal("0", closed.Shown("text_coin"));
    }

    /// <summary>A shown amount such as "959.04K" in thousands.</summary>
    static double Value(string shown) => double.Parse(shown.TrimEnd('K', 'M')) * (shown.EndsWith("M") ? 1000 : 1);

    [Fact]
    public void SoundSwitchesAreKeptAndMuteEffects()
    {
        // Turning off audio and shock shows their off images while music stays on. The merge
        // afterwards prints its sound line followed by the not-played line.
        GameRun run = GameRun.Returning(new { list_cell = GameRun.Board(1, 1), maxLv = 2 });
        run.Play("wait 1.5", "click btn_setting", "click text_audio/img_audio", "click text_shock/img_shock", "screen", "click btn_close",
            "drag cel_0/DefenderCell(Clone)/Defender(Clone) cel_1/DefenderCell(Clone)/Defender(Clone)");
        Assert.True(run.Shows("img_audio_off/text"));
        Assert.True(run.Shows("img_shock_off/text"));
        Assert.False(run.Shows("img_music_off/text"));
        Assert.Contains("合成\n不播放", run.Output);
        // A second Play in the same folder replaces Output and loads the saved audio value of 1,
        // so the off image shows again.
        run.Play("wait 1.5", "click btn_setting", "screen");
        Assert.True(run.Shows("img_audio_off/text"));
        Assert.Equal(1, (int)run.Prefs["audio"]);
    }

    [Fact]
    public void DeveloperToolsSetCoinsGemsAndLevels()
    {
        // With the first dropdown entry, btn_01 sets coins to 1zz and btn_02 sets them to 0. Entry
        // 1 sets gems to 1zz. Entry 2 rejects "x5" with the 1 to 60 tip, then 5 sets playerLv.
        // Entry 3 with 7 sets maxLv.
        GameRun run = GameRun.Returning();
        run.Play("wait 1.5", "click btn_setting", "click develop/btn_01", "screen", "click develop/btn_02", "screen",
            "select develop/Dropdown 1", "click develop/btn_01", "screen",
            "select develop/Dropdown 2", "type develop/Input1 x5", "click develop/btn_01", "screen", "type develop/Input1 5", "click develop/btn_01",
            "select develop/Dropdown 3", "type develop/Input1 7", "click develop/btn_01");
        Assert.Equal("1zz", run.Shown("text_coin", 0));
        Assert.Equal("0", run.Shown("text_coin", 1));
        Assert.Equal("1zz", run.Shown("text_gem", 2));
        Assert.Equal("请输入1-60正整数", run.Shown("tip/text_tip", 3));
        Assert.Equal(5, (int)run.Prefs["playerLv"]);
        Assert.Equal(7, (int)run.Prefs["maxLv"]);
    }

    [Fact]
    public void ResumeWorksTheOfflineEarningsOutAgain()
    {
        // The offline button shown on the first screen is gone after pause and resume. After the
        // resume echo the output shows the foreground line and an offline time of 0.
        GameRun run = GameRun.Returning(new { timeStamp_lastExit = Tool.GetCurTime() - 7200, list_cell = GameRun.Board(10), maxLv = 10 });
        run.Play("wait 2.5", "screen", "pause", "resume", "screen");
        Assert.True(run.Shows("btn_outline", 0));
        Assert.False(run.Shows("btn_outline"));
        Assert.Contains("进入前台\n", run.Output.Substring(run.Output.IndexOf("> resume")));
        Assert.Contains("离线时间：0/", run.Output.Substring(run.Output.IndexOf("> resume")));
    }
}
