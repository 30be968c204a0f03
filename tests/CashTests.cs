/*
 * Opens the cash and red-packet views in process through UIMgr and presses buttons by invoking the
 * onClick of nodes that UIUtil finds by path. Each step checks which nodes are active and what
 * they show. The second test checks that DailyMgr saves its running red-packet count and that
 * GoldMgr picks the reward range from the list_hongba row for that count.
 */
using UnityEngine;
using Xunit;

/// <summary>Cashing out and the red packet: the cash screens open and close when shown; the running total is kept.</summary>
public class CashTests
{
    static UINode Node(ViewBase view, string path) => view.GetComponent<UIUtil>().Get(path);

    [Fact]
    public void CashScreensOpenShowTheirTextsAndClose()
    {
        RuleSetup.Start();
        // 150 gold is shown as "1.5". The first toggle is on, shows 0.3, and tog_5 is hidden.
        GoldMgr.Instance.ChangeGold(150);
        ViewBase gold = UIMgr.Instance.Show(Paths.VIEW_GOLD, true);
        Assert.True(gold.gameObject.activeSelf);
        Assert.Equal("1.5", Node(gold, "node_top1/text_gold").Text.text);
        Assert.Equal("0.3", Node(gold, "node_top4/Group/tog_0/text_awrad").Text.text);
        Assert.True(Node(gold, "node_top4/Group/tog_0").Tog.isOn);
        Assert.False(Node(gold, "node_top4/Group/tog_5").Go.activeSelf);

        // The withdraw button makes ViewTXJL the current view, and its close button hides it.
        Node(gold, "node_top1/btn_tixian").Btn.onClick.Invoke();
        ViewBase records = UIMgr.Instance.CurView;
        Assert.IsType<ViewTXJL>(records);
        Node(records, "btn_close").Btn.onClick.Invoke();
        Assert.False(records.gameObject.activeSelf);

        // The face-to-face image opens ViewCode. Closing it and pressing back on the gold view
        // hide both.
        Node(gold, "node_top3/img_f2f").Btn.onClick.Invoke();
        ViewBase code = UIMgr.Instance.CurView;
        Assert.IsType<ViewCode>(code);
        Node(code, "btn_close").Btn.onClick.Invoke();
        Node(gold, "node_top1/btn_back").Btn.onClick.Invoke();
        Assert.False(code.gameObject.activeSelf);
        Assert.False(gold.gameObject.activeSelf);

        // With AwardViewType 1, the first Show hides text_yuan. After closing, a second Show
        // starts at node_1. Opening reveals node_2 with the amount, counts one red-packet ad and
        // adds gold.
        MonoSingleton<GameMgr>.Instance.AwardViewType = 1;
        ViewBase award = UIMgr.Instance.Show(Paths.VIEW_AWARD);
        Assert.False(Node(award, "node_2/text_yuan").Go.activeSelf);
        Node(award, "node_2/btn_close").Btn.onClick.Invoke();
        UIMgr.Instance.Show(Paths.VIEW_AWARD);
        Assert.True(Node(award, "node_1").Go.activeSelf);
        Assert.False(Node(award, "node_2").Go.activeSelf);
        Node(award, "node_1/btn_open").Btn.onClick.Invoke();
        Assert.True(Node(award, "node_2").Go.activeSelf);
        Assert.True(Node(award, "node_2/text_yuan").Go.activeSelf);
        Assert.Equal(1, DailyMgr.Instance.Count_redAd_sum);
        Assert.True(GoldMgr.Instance.gold > 150);
        Node(award, "node_2/btn_close").Btn.onClick.Invoke();
        Assert.False(award.gameObject.activeSelf);
    }

    [Fact]
    public void RedPacketRowFollowsTheRunningTotalWhichSurvivesARestart()
    {
        RuleSetup.Start();
        Cfg_hongba first = ConfigDataMgr.Instance.list_hongba[0], second = ConfigDataMgr.Instance.list_hongba[1];
        // With count 0 the reward falls in row 0's low to high range.
        Assert.InRange(GoldMgr.Instance.GetRewardByRedadCount(), first.low, first.high);
        DailyMgr.Instance.ChangeRedAdCount();

        // A new DailyMgr reads the count back as 1 on Init, and the reward moves to row 1's range.
        DailyMgr restarted = new DailyMgr();
        restarted.Init();
        Assert.Equal(1, restarted.Count_redAd_sum);
        Assert.InRange(GoldMgr.Instance.GetRewardByRedadCount(), second.low, second.high);

        // Once the count reaches the table's row count the reward is 1, and a set customRed of 30
        // overrides it.
        for (int i = 1; i < ConfigDataMgr.Instance.list_hongba.Count; i++) DailyMgr.Instance.ChangeRedAdCount();
        Assert.Equal(1, GoldMgr.Instance.GetRewardByRedadCount());
        GoldMgr.Instance.customRed = 30;
        Assert.Equal(30, GoldMgr.Instance.GetRewardByRedadCount());
    }
}
