/*
 * Checks the startup rules directly on the manager singletons: the config tables, the daily
 * refresh, the player's first login and level, and the board. Each test starts from
 * RuleSetup.Fresh, where IsFirstLogin is still true. Values are planted through DataMgr.Set before
 * the method under test reads them.
 */
using System.Linq;
using Xunit;

/// <summary>What the start rests on: the tables, the daily refresh, the player and the board.</summary>
public class StartRuleTests
{
    [Fact]
    public void EveryTableLoadsWithItsKeys()
    {
        RuleSetup.Fresh();
        ConfigDataMgr c = ConfigDataMgr.Instance;
        Assert.Equal(12, c.list_unlockCell.Count);
        // Five tables must have 60 rows each, matching the defender levels 1 to 60 checked below.
        Assert.All(new[] { c.list_defender.Count, c.list_fastBuy.Count, c.list_fly.Count, c.list_lv_award.Count, c.list_store.Count }, n => Assert.Equal(60, n));
        Assert.Equal(Enumerable.Range(0, 5), c.list_task.Select(t => t.index));
        Assert.NotEmpty(c.list_hongba);
        Assert.Equal(Enumerable.Range(1, 60), c.list_defender.Select(d => d.lv));
        // Equal counts show that no two monsters share a dictionary key.
        Assert.Equal(c.list_monster.Count, c.dic_monster.Count);
        for (int lv = 1; lv <= 60; lv++)
        {
            // Waves are keyed "level/wave", and the first wave's boC gives that level's wave
            // count, so key "3/1" is followed by "3/2" and so on up to boC.
            Cfg_lv_bo first = c.dic_lv_bo[lv + "/1"];
            for (int bo = 1; bo <= first.boC; bo++)
            {
                Cfg_lv_bo wave = c.dic_lv_bo[lv + "/" + bo];
                Assert.True(c.dic_monster.ContainsKey(wave.m_1));
                // A wave's second monster is only checked when its count c_2 is nonzero.
                Assert.True(wave.c_2 == 0 || c.dic_monster.ContainsKey(wave.m_2));
            }
        }
    }

    [Fact]
    public void DailyRefreshKeepsTheDayAndResetsANewOne()
    {
        RuleSetup.Fresh();
        DataMgr.Instance.Set("timeStamp_lastLoginDay", Tool.GetCurDayTime());
        DataMgr.Instance.Set("Count_lucky", 3);
        // Saved task state maps a task index to a pair; as the asserts below read it, task 0 has
        // count 4 and claimed flag 1.
        DataMgr.Instance.Set("Dic_task_state", "{\"0\":[4,1],\"1\":[2,0]}");
        DailyMgr.Instance.DailyRefresh();
        Assert.Equal(3, DailyMgr.Instance.Count_lucky);
        Assert.Equal(4, DailyMgr.Instance.GetTaskCountByIndex(0));
        Assert.True(DailyMgr.Instance.IsTaskClaimed(0));

        // Moving the last login back a day makes the same refresh reset the spin count and claims,
        // leave task 0 at a count of 1, and store today as the login day.
        DataMgr.Instance.Set("timeStamp_lastLoginDay", Tool.GetCurDayTime() - 86400);
        DailyMgr.Instance.DailyRefresh();
        Assert.Equal(0, DailyMgr.Instance.Count_lucky);
        Assert.Equal(1, DailyMgr.Instance.GetTaskCountByIndex(0));
        Assert.False(DailyMgr.Instance.IsTaskClaimed(0));
        Assert.Equal(Tool.GetCurDayTime(), DataMgr.Instance.Get<int>("timeStamp_lastLoginDay"));
    }

    [Fact]
    public void FirstLoginEndsOnceAndThePlayerLevelStopsAtSixty()
    {
        RuleSetup.Fresh();
        Assert.True(UserMgr.Instance.IsFirstLogin);
        UserMgr.Instance.Init();
        // Init gives a first-login player 2144444444 coins and level 1.
        Assert.Equal("2144444444", GoldMgr.Instance.coin.value);
        Assert.Equal(1, UserMgr.Instance.playerLv);
        UserMgr.Instance.RefreshFirstLoginState();
        Assert.False(UserMgr.Instance.IsFirstLogin);
        // Levels above 60 are clamped, so 75 becomes 60.
        UserMgr.Instance.SetPlayerLv(75);
        Assert.Equal(60, UserMgr.Instance.playerLv);
    }

    [Fact]
    public void BoardStartsWithFiveOpenCellsOrComesBackAsSaved()
    {
        RuleSetup.Fresh();
        CellMgr.Instance.Init();
        // Lv 0 marks an open empty cell and -1 a locked one, so a new board has five open cells
        // and seven locked ones.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, -1, -1, -1, -1, -1, -1, -1 }, CellMgr.Instance.list_cell.Select(c => c.Lv));
        Assert.Equal(1, CellMgr.Instance.maxLv);

        DataMgr.Instance.Set("list_cell", GameRun.Board(4, 0, 2, 0, 0, 0));
        DataMgr.Instance.Set("maxLv", 99);
        CellMgr.Instance.Init();
        // A saved six-cell board is restored in order and the next cell stays locked. Every cell
        // keeps its index 0 to 11, and a saved maxLv of 99 is clamped to 60.
        Assert.Equal(new[] { 4, 0, 2, 0, 0, 0, -1 }, CellMgr.Instance.list_cell.Take(7).Select(c => c.Lv));
        Assert.Equal(Enumerable.Range(0, 12), CellMgr.Instance.list_cell.Select(c => c.Index));
        Assert.Equal(60, CellMgr.Instance.maxLv);
    }
}
