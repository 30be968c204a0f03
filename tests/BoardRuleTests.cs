/*
 * Runs CellMgr in process on boards set up by RuleSetup.Start. The tests check that purchase
 * counts drive each dragon's price, that one-tap buying needs a free cell and the coins, that the
 * best level moves only upward and picks the fast-buy row, and how the empty-cell queries read the
 * saved board. It also maps dragon levels to images through LoadMgr.
 */
using System.Linq;
using Xunit;

/// <summary>What the board rests on: prices, one-tap buying, the best level and the empty cells.</summary>
public class BoardRuleTests
{
    /// <summary>
    /// Level lv is table row lv - 1.
    /// </summary>
    static Cfg_defender Def(int lv) => ConfigDataMgr.Instance.list_defender[lv - 1];

    [Fact]
    public void PriceRisesPerPurchaseUpToNinetySix()
    {
        RuleSetup.Start();
        Num one = new Num(Def(1).cost, true), two = new Num(Def(2).cost, true);
        // Ten purchases raise the level-1 price by 1.97 times and the level-2 price by 5.02 times,
        // so the growth rate differs per level.
        for (int i = 0; i < 10; i++)
        {
            CellMgr.Instance.ChangeDefenderRecord(1);
            CellMgr.Instance.ChangeDefenderRecord(2);
        }
        Assert.Equal(10, CellMgr.Instance.GetDefenderCount(1));
        Assert.Equal((one * 1.97f).value, CellMgr.Instance.GetDefenderCost(Def(1)).value);
        Assert.Equal((two * 5.02f).value, CellMgr.Instance.GetDefenderCost(Def(2)).value);
        // 86 more bring level 2 to 96 purchases. A 97th leaves the price unchanged, and the capped
        // price is more than 1000 times the base.
        for (int i = 0; i < 86; i++) CellMgr.Instance.ChangeDefenderRecord(2);
        Num capped = CellMgr.Instance.GetDefenderCost(Def(2));
        CellMgr.Instance.ChangeDefenderRecord(2);
        Assert.Equal(capped.value, CellMgr.Instance.GetDefenderCost(Def(2)).value);
        Assert.True(capped > two * 1000);
    }

    [Fact]
    public void FastBuyNeedsAnEmptyCellAndTheCoins()
    {
        // Best level 1 with level-1 dragons in cells 0 to 4 fills every open cell, so the buy
        // keeps all 1000 coins and records no purchase.
        RuleSetup.Start(1, 1, 1, 1, 1, 1);
        GoldMgr.Instance.ChangeCoin(1000);
        CellMgr.Instance.FasBuy();
        Assert.Equal("1000", GoldMgr.Instance.coin.value);
        Assert.Equal(0, CellMgr.Instance.GetDefenderCount(1));

        RuleSetup.Start();
        // One coin short buys nothing. Exactly the price buys, leaving "0" and placing fast-buy
        // row 0's level in cell 0.
        GoldMgr.Instance.ChangeCoin(int.Parse(Def(1).cost) - 1);
        CellMgr.Instance.FasBuy();
        Assert.DoesNotContain(CellMgr.Instance.list_cell, c => c.Lv > 0);
        GoldMgr.Instance.ChangeCoin(1);
        CellMgr.Instance.FasBuy();
        Assert.Equal("0", GoldMgr.Instance.coin.value);
        Assert.Equal(ConfigDataMgr.Instance.list_fastBuy[0].lv, CellMgr.Instance.list_cell[0].Lv);
    }

    [Fact]
    public void OnlyAHigherLevelRaisesTheBest()
    {
        RuleSetup.Start(2);
        // Level 1 is below the best of 2 and changes nothing. Level 5 raises the best, saves it,
        // and selects list_fastBuy[4] as the fast-buy row.
        CellMgr.Instance.RefreshMaxLv(new DataCell(0, 1));
        Assert.Equal(2, CellMgr.Instance.maxLv);
        CellMgr.Instance.RefreshMaxLv(new DataCell(0, 5));
        Assert.Equal(5, CellMgr.Instance.maxLv);
        Assert.Equal(5, DataMgr.Instance.Get<int>("maxLv"));
        Assert.Equal(ConfigDataMgr.Instance.list_fastBuy[4].lv, CellMgr.Instance.data_fastBuyDefender.lv);
    }

    [Fact]
    public void EmptyCellsAreTheOpenOnesWithoutADragon()
    {
        // Cells 1, 3 and 5 are open with level 0, and cells 7 to 11 are locked at -1 and left out.
        // GetEnptyCellIndex gives 5 here, and -1 when no cell is free.
        RuleSetup.Start(1, 1, 0, 2, 0, 3, 0);
        Assert.Equal(new[] { 1, 3, 5 }, CellMgr.Instance.GetEmptyCellList());
        Assert.Equal(5, CellMgr.Instance.GetEnptyCellIndex());
        RuleSetup.Start(1, 1, 1, 1, 1, 1);
        Assert.Empty(CellMgr.Instance.GetEmptyCellList());
        Assert.Equal(-1, CellMgr.Instance.GetEnptyCellIndex());
    }

    [Fact]
    public void DragonImagesWrapAboveLevelTen()
    {
        // Levels map to images in a cycle of ten: 7 → 7, 10 → 10, 11 → 1, 20 → 10, 25 → 5.
        Assert.Equal(new[] { "7", "10", "1", "10", "5" }, new[] { 7, 10, 11, 20, 25 }.Select(lv => LoadMgr.Instance.LoadDragonImg(lv).name));
    }
}
