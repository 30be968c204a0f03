/*
 * Singleton holding the twelve-slot dragon board, the purchase count per level and the highest
 * level reached, each saved through DataMgr. A slot's Lv is 0 when empty and -1 when locked. Init
 * needs ConfigDataMgr already loaded, and InitFastBuyData must follow InitMaxLv because it reads
 * maxLv. ChangeCell saves the board, broadcasts ChangeCell and may raise maxLv; raising it
 * recomputes the fast-buy dragon, saves and broadcasts ChangeMaxLv. A dragon's price grows
 * geometrically with the number already bought at its level.
 */
using System.Collections.Generic;
using UnityEngine;

public class CellMgr : NormalSingleton<CellMgr>
{
    /// <summary>
    /// 格子信息
    /// </summary>
    public DataCell[] list_cell = new DataCell[12];
    /// <summary>
    /// 萌龙记录
    /// </summary>
    public Dictionary<int, int> dic_defender_record = new Dictionary<int, int>();

    /// <summary>
    /// 已解锁的最高的萌龙
    /// </summary>
    public int maxLv = 1;

    /// <summary>
    /// 一键购买要买的萌龙
    /// </summary>
    public Cfg_defender data_fastBuyDefender;

    public void Init()
    {
        InitCell();
        InitDic();
        InitMaxLv();
        InitFastBuyData();
    }

    /// <summary>
    /// 解锁格子
    /// </summary>
    public void BuyCell()
    {
        
    }

    /// <summary>
    /// 变更格子信息
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="isbox"></param>
    public void ChangeCell(DataCell cell, bool isbox = false) 
    {
        // The slot is chosen by cell.Index, which must be 0 to 11; any previous occupant is
        // replaced.
        list_cell[cell.Index] = cell;
        SaveCellList();
        EventCenter.Broadcast<DataCell, bool>(EventType.ChangeCell, list_cell[cell.Index], isbox);

        // Runs after the broadcast, so ChangeCell listeners still see the old maxLv.
        RefreshMaxLv(cell);
    }

    /// <summary>
    /// 刷新最大生产龙
    /// </summary>
    /// <param name="lv"></param>
    public void RefreshMaxLv(DataCell cell)
    {
        // 最大生产更新
        if (cell.Lv > maxLv) 
        {
            maxLv = cell.Lv;

            // From level 3 upward, each new maximum opens the confirm view with a null argument.
            if (maxLv >= 3) 
            {
                UIMgr.Instance.ShowConfirm(null);
            }

            // Recomputed before saving and broadcasting, so ChangeMaxLv listeners read the new
            // fast-buy dragon.
            InitFastBuyData();
            SaveMaxLv();

            EventCenter.Broadcast(EventType.ChangeMaxLv);
        }
    }

    /// <summary>
    /// 获取所有空的格子
    /// </summary>
    /// <returns></returns>
    public int[] GetEmptyCellList()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < list_cell.Length; i++)
        {
            // Only Lv 0 counts as empty; locked slots at -1 are excluded.
            if (list_cell[i].Lv == 0) 
            {
                list.Add(list_cell[i].Index);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// 获取任意一个格子下标
    /// </summary>
    /// <returns></returns>
    public int GetEnptyCellIndex() 
    {
        int result = -1;
        for (int i = 0; i < list_cell.Length; i++)
        {
            if (list_cell[i].Lv == 0) 
            {
                // The loop keeps overwriting, so the highest-index empty slot wins; for example,
                // empties at 1 and 4 give 4, and none gives -1.
                result = list_cell[i].Index;
            }
        }
        return result;
    }

    /// <summary>
    /// 萌龙记录
    /// </summary>
    /// <param name="lv"></param>
    public void ChangeDefenderRecord(int lv) 
    {
        int result = 0;
        // An unseen level starts from 0, so its first purchase stores 1.
        if (dic_defender_record.TryGetValue(lv, out result))
        {
            dic_defender_record[lv] = result + 1;
        }
        else 
        {
            dic_defender_record.Add(lv, result + 1);
        }

        SaveDicDefenderRecord();
        EventCenter.Broadcast<int>(EventType.ChangeBuyCount, lv);
    }

    public int GetDefenderCount(int id) 
    {
        int result = 0;
        dic_defender_record.TryGetValue(id, out result);
        return result;
    }

    /// <summary>
    /// 获取防御塔的价格
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public Num GetDefenderCost(Cfg_defender data)
    {
        int count = 0;
        count = GetDefenderCount(data.lv);
        // The count is capped at 96. Level 1 with 10 purchases costs base × round(1.07^10, 2) =
        // base × 1.97; other levels cost base × round(1.175^10, 2) = base × 5.02.
        count = count > 96 ? 96 : count;
        if (data.lv == 1)
        {
            return data.cost.ToNum() * (float)System.Math.Round(System.Math.Pow(1.07f, count), 2);
        }
        else
        {
            return data.cost.ToNum() * (float)System.Math.Round(System.Math.Pow(1.175f, count), 2);
        }
    }

    /// <summary>
    /// 获取一键买入的价格
    /// </summary>
    /// <returns></returns>
    public Num GetFastBuyPrice() 
    {
        return GetDefenderCost(data_fastBuyDefender);
    }

    // 获取已经拥有的价格最高的产品
    public Num GetMaxCostTower() 
    {
        // Compares the current prices of levels 1 to maxLv, so the result is the highest price,
        // which depends on purchase counts, not just on level.
        Num result = GetDefenderCost(ConfigDataMgr.Instance.list_defender[0]);
        Num temp = new Num();
        Cfg_store b = ConfigDataMgr.Instance.list_store[maxLv - 1];
        for (int i = 1; i <= maxLv; i++)
        {
            temp = GetDefenderCost(ConfigDataMgr.Instance.list_defender[i - 1]);
            result = result > temp ? result : temp;
        }

        return result;
    }

    /// <summary>
    /// 一键购买
    /// </summary>
    public void FasBuy()
    {
        // Coin is checked before any slot is searched, so a full board with enough coin shows the
        // full-board tip.
        if (GoldMgr.Instance.coin >= GetFastBuyPrice())
        {
            for (int i = 0; i < list_cell.Length; i++)
            {
                if (list_cell[i].Lv == 0)
                {
                    // Fills the lowest-index empty slot, whereas GetEnptyCellIndex picks the
                    // highest.
                    list_cell[i] = new DataCell(i, data_fastBuyDefender.lv);
                    ChangeCell(list_cell[i]);
                    // The purchase is recorded only after charging, so this buy uses the old count
                    // and the next price rises.
                    GoldMgr.Instance.ChangeCoin(GetFastBuyPrice().GetOpposite());
                    ChangeDefenderRecord(data_fastBuyDefender.lv);

                    return;
                }
            }
            UIMgr.Instance.ShowTip("位置已满，请合成或回收萌龙",40);
        }
        else
        {
            UIMgr.Instance.ShowTip("金币不足", 40);
        }
    }


    #region 数据


    /// <summary>
    /// 解析格子数据
    /// </summary>
    private void InitCell()
    {
        string str = NormalSingleton<DataMgr>.Instance.Get<string>("list_cell");
        if (string.IsNullOrEmpty(str))
        {
            list_cell = new DataCell[12];
            for (int i = 0; i < 12; i++)
            {
                // First run: slots 0 to 4 start empty (Lv 0) and slots 5 to 11 start locked (Lv
                // -1).
                if (i < 5)
                {
                    list_cell[i] = new DataCell(i, 0);
                }
                else
                {
                    list_cell[i] = new DataCell(i, -1);
                }
            }

            SaveCellList();
        }
        else 
        {
            // The saved array replaces the board whole, so its length comes from the stored JSON.
            list_cell = Newtonsoft.Json.JsonConvert.DeserializeObject<DataCell[]>(str);
        }
    }

    /// <summary>
    /// 解析萌龙记录
    /// </summary>
    private void InitDic()
    {
        string str = NormalSingleton<DataMgr>.Instance.Get<string>("dic_defender_record");
        if (string.IsNullOrEmpty(str))
        {
            dic_defender_record = new Dictionary<int, int>();
            SaveDicDefenderRecord();
        }
        else 
        {
            dic_defender_record = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, int>>(str);
        }
    }

    /// <summary>
    /// 解析最大生产线
    /// </summary>
    private void InitMaxLv()
    {
        maxLv = NormalSingleton<DataMgr>.Instance.Get<int>("maxLv");
        // Clamped to the range 1 to MAX_DEFENDER (60); a stored 0 becomes 1 and a stored 75
        // becomes 60.
        maxLv = maxLv < 1 ? 1 : maxLv;
        maxLv = maxLv > GameConst.MAX_DEFENDER ? GameConst.MAX_DEFENDER : maxLv;
    }

    /// <summary>
    /// 初始化一键购买的数据
    /// </summary>
    private void InitFastBuyData()
    {
        Cfg_fastBuy data;
        if (maxLv >= 1) 
        {
            // The fastBuy row at maxLv-1 names a dragon level, and that level minus 1 indexes
            // list_defender; for example, maxLv 5 reads fastBuy[4], and if its lv is 3 the dragon
            // is list_defender[2].
            data = ConfigDataMgr.Instance.list_fastBuy[maxLv - 1];
        }
        else
        {
            data = ConfigDataMgr.Instance.list_fastBuy[0];
        }
        data_fastBuyDefender = ConfigDataMgr.Instance.list_defender[data.lv - 1];
    }

    /// <summary>
    /// 保存格子数据
    /// </summary>
    private void SaveCellList()
    {
        NormalSingleton<DataMgr>.Instance.Set<DataCell[]>("list_cell", list_cell);
    }

    private void SaveMaxLv()
    {
        NormalSingleton<DataMgr>.Instance.Set<int>("maxLv", maxLv);
    }

    /// <summary>
    /// 保存萌龙记录
    /// </summary>
    private void SaveDicDefenderRecord()
    {
        NormalSingleton<DataMgr>.Instance.Set<Dictionary<int, int>>("dic_defender_record", dic_defender_record);
    }
    public void SetMaxCellLv(int lv)
    {
        // Only the upper bound is clamped, and unlike RefreshMaxLv this neither recomputes fast
        // buy nor broadcasts.
        lv = lv > GameConst.MAX_DEFENDER ? GameConst.MAX_DEFENDER : lv;

        maxLv = lv; 
        NormalSingleton<DataMgr>.Instance.Set<int>("maxLv", lv);
    }

    #endregion


}
