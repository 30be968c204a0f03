using UnityEngine;

/// <summary>
/// 格子信息
/// </summary>
public class DataCell
{
    /// <summary>
    /// 格子的下标
    /// </summary>
    public int Index { get; private set; }

    /// <summary>
    /// 产品对应的等级
    /// </summary>
    public int Lv { get; private set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public DataCell(int index = 0, int lv = -1)
    {
        // A lv of -1 is the default, and Lv 0 marks an empty cell.
        Index = index;
        Lv = lv;
    }

    /// <summary>
    /// 变更等级
    /// </summary>
    public DataCell GetNewLvData(int lv) 
    {
        // Returns a new cell at the same index, so the instance stored in list_cell is never
        // changed.
        return new DataCell(Index, lv);
    }
}
