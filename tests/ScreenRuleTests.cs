/*
 * Checks the rules the home view's secondary screens depend on by calling the singleton managers
 * directly, with no scripted play. Each test first calls RuleSetup.Start to reset state, then
 * calls manager methods and reads their public fields or saved values. The offline tests share
 * OfflineSeconds, which backdates the last-exit stamp, runs the daily refresh and then the offline
 * calculation, and returns the offline seconds that were computed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the home view's other screens rest on: offline earnings, tasks, spins, balances, store rows.</summary>
public class ScreenRuleTests
{
    /// <summary>
    /// Returns the offline seconds DailyMgr credits to a player who left the given number of
    /// seconds ago.
    /// </summary>
    static int OfflineSeconds(int away)
    {
        DataMgr.Instance.Set("timeStamp_lastExit", Tool.GetCurTime() - away);
        DailyMgr.Instance.DailyRefresh();
        DailyMgr.Instance.GetOutlineTime();
        return DailyMgr.Instance.Time_outline;
    }

    [Fact]
    public void OfflineTimeFollowsTheHourTableThenOneMinuteAnHour()
    {
        RuleSetup.Start(10, 10, 9);
        // Each range is one second wide, so a clock tick between backdating the stamp and
        // computing the result still passes. For example, 30 minutes away credits 1500 seconds.
        Assert.InRange(OfflineSeconds(1800), 1500, 1501);
        Assert.InRange(OfflineSeconds(9000), 5400, 5401);
        Assert.InRange(OfflineSeconds(10 * 3600 + 1800), 8250, 8251);
        Assert.Equal(0, OfflineSeconds(0));
    }

    [Fact]
    public void OfflineCoinsScaleWithTheBoard()
    {
        RuleSetup.Start(10, 10, 9);
        OfflineSeconds(3600);
        Num two = DailyMgr.Instance.Coin_outline;
        RuleSetup.Start(10, 10);
        OfflineSeconds(3600);
        Num one = DailyMgr.Instance.Coin_outline;
        RuleSetup.Start(10);
        OfflineSeconds(3600);
        // The three setups differ only in the arguments passed to RuleSetup.Start. The
        // three-argument setup must earn 1.48 times the two-argument one, to two decimals, and the
        // one-argument setup must earn nothing.
        Assert.Equal(1.48f, two / one, 2);
        Assert.True(DailyMgr.Instance.Coin_outline == 0);
    }

    [Fact]
    public void TasksBecomeClaimableThenClaimed()
    {
        RuleSetup.Start();
        int count = ConfigDataMgr.Instance.list_task[1].count;
        // Brings task 1 to one short of its configured count, so the next increment is the one
        // that must make it claimable.
        for (int i = 1; i < count; i++) DailyMgr.Instance.ChangeTaskCount(1);
        Assert.False(DailyMgr.Instance.IsTaskCanClaim(1));
        DailyMgr.Instance.ChangeTaskCount(1);
        Assert.True(DailyMgr.Instance.IsTaskCanClaim(1));
        // Changing task 0's state leaves task 1 still claimable; only claiming task 1 clears
        // IsHaveCanClaimTask.
        DailyMgr.Instance.ChangeTaskState(0);
        Assert.True(DailyMgr.Instance.IsHaveCanClaimTask());
        DailyMgr.Instance.ChangeTaskState(1);
        Assert.True(DailyMgr.Instance.IsTaskClaimed(1));
        Assert.False(DailyMgr.Instance.IsHaveCanClaimTask());
    }

    [Fact]
    public void FiveSpinsADay()
    {
        RuleSetup.Start();
        // Seven calls run against a limit of five, so the count and its saved copy must both stop
        // at 5.
        for (int i = 0; i < 7; i++) DailyMgr.Instance.ChangeLuckyCount();
        Assert.Equal(5, DailyMgr.Instance.Count_lucky);
        Assert.Equal(5, DataMgr.Instance.Get<int>("Count_lucky"));
    }

    [Fact]
    public void BalancesNeverGoBelowZeroAndGoldPastTwoEightHundredCapsRedPackets()
    {
        RuleSetup.Start();
        GoldMgr.Instance.ChangeCoin(100);
        // A spend larger than the balance is refused outright rather than clamped: 100 minus 150
        // leaves 100, while 100 minus 100 reaches 0.
        GoldMgr.Instance.ChangeCoin(-150);
        Assert.Equal("100", GoldMgr.Instance.coin.value);
        GoldMgr.Instance.ChangeCoin(-100);
        Assert.True(GoldMgr.Instance.coin == 0);
        GoldMgr.Instance.ChangeGem(-1);
        Assert.True(GoldMgr.Instance.gem == 0);

        // Gold of 2750 is just under 2800, so the red-packet ad count is still 0. The -3000 spend
        // is refused, and the next 50 reaches 2800 and sets the count to 10.
        GoldMgr.Instance.ChangeGold(2750);
        Assert.Equal(0, DailyMgr.Instance.Count_redAd);
        GoldMgr.Instance.ChangeGold(-3000);
        Assert.Equal(2750, GoldMgr.Instance.gold);
        GoldMgr.Instance.ChangeGold(50);
        Assert.Equal(10, DailyMgr.Instance.Count_redAd);
        GoldMgr.Instance.ChangeGold(-2800);
        Assert.Equal(0, GoldMgr.Instance.gold);
    }

    [Fact]
    public void StoreRowStateFollowsTheDistanceFromTheBest()
    {
        RuleSetup.Start(12);
        Cfg_store row = ConfigDataMgr.Instance.list_store[11];
        // Row 11 matches the 12 passed to RuleSetup.Start, and H to H_8 give the state for
        // defenders 0 to 8 levels below it.
        int[] states = { row.H, row.H_1, row.H_2, row.H_3, row.H_4, row.H_5, row.H_6, row.H_7, row.H_8 };
        StoreCell cell = PoolMgr.Instance.OutPool("StoreCell", null).GetComponent<StoreCell>();
        foreach (int lv in new[] { 13, 12, 11, 10, 4, 3 })
        {
            Cfg_defender data = ConfigDataMgr.Instance.list_defender[lv - 1];
            cell.InitData(data);
            // Levels above 12 get state 1 and levels below 4 get state 2. Otherwise the distance
            // from 12 picks the field, so level 10 reads H_2.
            int state = lv > 12 ? 1 : lv < 4 ? 2 : states[12 - lv];
            // Indexed by state: 1 is the locked text, 2 the coin cost from CellMgr, 3 the gem
            // price and 4 the free text. Index 0 is unused.
            string[] shown = { null, "未解锁", CellMgr.Instance.GetDefenderCost(data).ToString(), data.dia.ToString(), "免费" };
            Assert.Equal(shown[state], cell.text_btn.text);
            // Only the locked state blacks out the icon.
            Assert.Equal(state == 1 ? new Color(0, 0, 0) : new Color(1, 1, 1), cell.img_icon.color);
        }
    }
}
