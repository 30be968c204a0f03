/*
 * Plays the built game through GameRun from a first login or a saved board. It checks the printed
 * screens and the saved prefs for the guide, one-tap buying, unlocking a cell, dragging dragons
 * between cells and onto img_delete, and the reward for a new best level. Cell, Dragon and Lv
 * build the printed paths of cell i, its dragon and its level text. A screen is picked by its
 * order among the "screen" commands.
 */
using System.Linq;
using Xunit;

/// <summary>Playing the board: the guide, one-tap buying, unlocking, dragging and the new-best reward.</summary>
public class BoardJobTests
{
    /// <summary>
    /// Nested paths: cel_i/DefenderCell(Clone), then /Defender(Clone), then /node/img_lv/text_lv.
    /// </summary>
    static string Cell(int i) => "cel_" + i + "/DefenderCell(Clone)";
    static string Dragon(int i) => Cell(i) + "/Defender(Clone)";
    static string Lv(int i) => Dragon(i) + "/node/img_lv/text_lv";

    [Fact]
    public void GuideLeadsThroughBuyMergeMoveAndEndsTheFirstLogin()
    {
        // With no saved prefs this is a first login: the agree button comes first, then the guide.
        GameRun run = new GameRun();
        run.Play("wait 0.2", "click btn_agree", "wait 1", "screen",
            "click btn_fastBuy", "screen", "click btn_fastBuy", "screen",
            "drag " + Dragon(0) + " " + Dragon(1), "screen",
            "drag " + Dragon(1) + " " + Dragon(0), "screen",
            "drag " + Dragon(0) + " " + Cell(3) + "/triggerCell", "screen",
            "click btn_fastBuy", "click btn_fastBuy", "wait 1", "screen");
        // Screens 0 to 5 hold the guide steps. After dragging cell 0 onto cell 1, screen 3 still
        // shows the merge hint and a Lv.1 dragon in cell 0. The reverse drag moves the guide on,
        // and the merged Lv.2 dragon is then moved to cell 3.
        string[] texts = Enumerable.Range(0, 6).Select(n => run.Shown("Guide/text_guide", n)).ToArray();
        Assert.Equal(new[] { "点击这里招募一条萌龙", "再点一次", "拖动到这里合成一条新萌龙", "拖动到这里合成一条新萌龙", "移动萌龙来抵御怪物", "招募更多萌龙并抵御怪物来袭" }, texts);
        Assert.Equal("Lv.1", run.Shown(Lv(0), 3));
        Assert.Equal("Lv.2", run.Shown(Lv(3), 5));
        // The seventh screen, after two more buys and a wait, shows no guide text but shows a
        // monster, and isF is saved as 1.
        Assert.False(run.Shows("Guide/text_guide"));
        Assert.True(run.Shows("Monster(Clone)/node/text_hp"));
        Assert.Equal(1, (int)run.Prefs["isF"]);
    }

    [Fact]
    public void FastBuyPlacesALevelOneDragonAndRaisesThePrice()
    {
        RuleSetup.Fresh();
        // The tables are loaded in process by RuleSetup.Fresh, so the level-1 price matches what
        // the game reads.
        int cost = int.Parse(ConfigDataMgr.Instance.list_defender[0].cost);
        GameRun run = GameRun.Returning(new { coin = GameRun.Saved(cost * 2) });
        // With twice the price, the first buy leaves exactly one price. The second fails because
        // the price rose to cost × 1.07, so cell 1 stays empty and the coin tip appears.
        run.Play("wait 1.5", "click btn_fastBuy", "screen", "click btn_fastBuy", "screen");
        Assert.Equal("Lv." + ConfigDataMgr.Instance.list_fastBuy[0].lv, run.Shown(Lv(0), 0));
        Assert.Equal(cost.ToString(), run.Shown("text_coin", 0));
        Assert.Null(run.Shown(Lv(1)));
        Assert.Equal((new Num(cost) * 1.07f).ToString(), run.Shown("text_fastbuy_cost", 0));
        Assert.Equal("金币不足", run.Shown("tip/text_tip"));

        // Five level-1 dragons fill cells 0 to 4, and cells 5 to 11 are locked. The buy is refused
        // with the full-board tip, and the untouched 100000 coins show as "100K".
        GameRun full = GameRun.Returning(new { coin = GameRun.Saved(100000), list_cell = GameRun.Board(1, 1, 1, 1, 1) });
        full.Play("wait 1.5", "click btn_fastBuy", "screen");
        Assert.Equal("位置已满，请合成或回收萌龙", full.Shown("tip/text_tip"));
        Assert.Equal("100K", full.Shown("text_coin"));
    }

    [Fact]
    public void UnlockingACellPaysItsPriceAndOpensIt()
    {
        RuleSetup.Fresh();
        // With the cell-5 price plus 7, unlocking cell 5 leaves 7 coins. Unlocking cell 6 then
        // fails with the coin tip and its button stays. The saved board no longer holds cell 5 at
        // -1.
        int price = ConfigDataMgr.Instance.list_unlockCell[5].cost;
        GameRun run = GameRun.Returning(new { coin = GameRun.Saved(price + 7), list_cell = GameRun.Board(1, 1, 1, 1, 1) });
        run.Play("wait 1.5", "click " + Cell(5) + "/btn_unlock", "click " + Cell(6) + "/btn_unlock", "screen", "click btn_fastBuy", "wait 30.5", "screen");
        Assert.Equal("7", run.Shown("text_coin", 0));
        Assert.False(run.Shows(Cell(5) + "/btn_unlock", 0));
        Assert.True(run.Shows(Cell(6) + "/btn_unlock", 0));
        Assert.Equal("金币不足", run.Shown("tip/text_tip", 0));
        Assert.DoesNotContain("{\"Index\":5,\"Lv\":-1}", run.Prefs["list_cell"].ToString());
        // The supply egg falls on the opened cell, the only empty one, once.
        Assert.Single(run.Lines(1), l => l.EndsWith(Cell(5) + "/DefenderEgg(Clone) [button]"));
    }

    [Fact]
    public void DragMovesMergesSwapsAndSells()
    {
        // Board 1,1,2,3. Screen 0: cell 0 moves to empty cell 4. Screen 1: cell 4 merges onto cell
        // 1, making Lv.2. Screen 2: Lv.2 onto Lv.3 swaps them. Screen 3: cell 1 is sold. Screen 4:
        // the Lv.3, the best level, is refused with a tip and stays.
        GameRun run = GameRun.Returning(new { list_cell = GameRun.Board(1, 1, 2, 3), maxLv = 3 });
        run.Play("wait 1.5",
            "drag " + Dragon(0) + " " + Cell(4) + "/triggerCell", "screen",
            "drag " + Dragon(4) + " " + Dragon(1), "screen",
            "drag " + Dragon(2) + " " + Dragon(3), "screen",
            "drag " + Dragon(1) + " img_delete", "screen",
            "drag " + Dragon(2) + " img_delete", "screen");
        Assert.Null(run.Shown(Lv(0), 0));
        Assert.Equal("Lv.1", run.Shown(Lv(4), 0));
        Assert.Null(run.Shown(Lv(4), 1));
        Assert.Equal("Lv.2", run.Shown(Lv(1), 1));
        Assert.Equal(new[] { "Lv.3", "Lv.2" }, new[] { run.Shown(Lv(2), 2), run.Shown(Lv(3), 2) });
        Assert.Null(run.Shown(Lv(1), 3));
        Assert.Equal("Lv.3", run.Shown(Lv(2), 4));
        Assert.Equal("最高等级的萌龙可不想被卖掉", run.Shown("tip/text_tip"));
        // After these drags, task 1's saved state begins with 1.
        Assert.Contains("\"1\":[1,", run.Prefs["Dic_task_state"].ToString());
    }

    [Fact]
    public void NewBestDragonOpensItsRewardAndClaimingPaysBoth()
    {
        RuleSetup.Fresh();
        // Merging two Lv.2 dragons makes a new best, Lv.3, whose panel offers 140 coins and
        // list_lv_award[2]'s gems. Claiming turns 10 coins into 150, pays the gems and closes the
        // panel.
        int gems = ConfigDataMgr.Instance.list_lv_award[2].award;
        GameRun run = GameRun.Returning(new { list_cell = GameRun.Board(2, 2), maxLv = 2, coin = GameRun.Saved(10) });
        run.Play("wait 1.5", "drag " + Dragon(0) + " " + Dragon(1), "screen", "click node/btn_claim", "screen");
        Assert.Equal("等级3奖励", run.Shown("node_award2/text_lv", 0));
        Assert.Equal("x140", run.Shown("node_award2/text_coin", 0));
        Assert.Equal("x" + gems, run.Shown("node_award2/text_gem", 0));
        Assert.Equal("150", run.Shown("text_coin"));
        Assert.Equal(gems.ToString(), run.Shown("text_gem"));
        Assert.False(run.Shows("node_award2/text_lv"));
    }
}
