/*
 * Checks the buff timer and the plane drop queue directly on GameMgr, FlyMgr and CellMgr. Cells
 * are freed or filled with ChangeCell, and CheckQueue_fly delivers anything waiting.
 */
using System.Linq;
using Xunit;

/// <summary>What supply drops and the buff rest on.</summary>
public class SupplyRuleTests
{
    [Fact]
    public void BuffAddsThirtySecondsToARunningOneOrStartsAnew()
    {
        GameMgr game = GameMgr.Instance;
        game.timeStamp_buff = 0;
        game.ChangeBuffTime();
        // With no running buff, the end stamp becomes now plus 30; with 12 seconds left, it
        // becomes now plus 42. The ranges allow for one clock tick.
        Assert.InRange(game.timeStamp_buff - Tool.GetCurTime(), 29, 30);
        game.timeStamp_buff = Tool.GetCurTime() + 12;
        game.ChangeBuffTime();
        Assert.InRange(game.timeStamp_buff - Tool.GetCurTime(), 41, 42);
    }

    [Fact]
    public void FullBoardQueuesAdDropsOnlyAndAFreedCellTakesThem()
    {
        RuleSetup.Start(5, 1, 1, 1, 1, 5);
        Cfg_fly fly = ConfigDataMgr.Instance.list_fly[4];
        // With the five open cells full, a normal drop is not kept: freeing cell 0 and checking
        // the queue leaves it empty.
        FlyMgr.Instance.Cyclical_flyDrop_normal();
        CellMgr.Instance.ChangeCell(new DataCell(0, 0));
        FlyMgr.Instance.CheckQueue_fly();
        Assert.Equal(0, CellMgr.Instance.list_cell[0].Lv);

        CellMgr.Instance.ChangeCell(new DataCell(0, 1));
        // On a full board an ad drop waits, and the first freed cell receives one of the row's two
        // levels. A second freed cell gets nothing, so only one drop was queued.
        FlyMgr.Instance.Cyclical_flyDrop_ad();
        Assert.Equal(1, CellMgr.Instance.list_cell[0].Lv);
        CellMgr.Instance.ChangeCell(new DataCell(2, 0));
        FlyMgr.Instance.CheckQueue_fly();
        Assert.Contains(CellMgr.Instance.list_cell[2].Lv, new[] { fly.d_1, fly.d_2 });
        CellMgr.Instance.ChangeCell(new DataCell(3, 0));
        FlyMgr.Instance.CheckQueue_fly();
        Assert.Equal(0, CellMgr.Instance.list_cell[3].Lv);
    }
}
