/*
 * Tracks per-day counters and offline earnings, saving each one through DataMgr under a fixed
 * string key. DailyRefresh, called by Init, compares the current day stamp with the stored one. On
 * a new day it zeroes Count_lucky and Count_redAd and rebuilds the task table; on the same day it
 * reloads them. Task progress lives in a dictionary keyed by task index, whose value list holds
 * progress at slot 0 and a claimed flag at slot 1. Every change re-serializes the whole table to
 * JSON and announces it with ChangeTaskRed. GetOutlineTime turns the time since the last exit into
 * credited seconds and multiplies that by a tower-based rate.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyMgr : NormalSingleton<DailyMgr>
{
    /// <summary>
    /// Day stamp of the last login as returned by Tool.GetCurDayTime; only a strictly larger
    /// current value counts as a new day.
    /// </summary>
    private int timeStamp_lastLoginDay = 0;
    /// <summary>
    /// Time of the last exit as saved by ReSetLastExitTimeStamp; zero makes GetOutlineTime treat
    /// the absence as no time elapsed.
    /// </summary>
    private int timeStamp_lastExit = 0;

    public int Time_outline { get; private set; }
    public Num Coin_outline { get; private set; }

    public int Count_lucky { get; private set; }
    public int Count_redAd { get; private set; }
    /// <summary>
    /// Running total of watched red-packet ads; unlike Count_redAd, the daily refresh never resets
    /// it.
    /// </summary>
    public int Count_redAd_sum { get; private set; }

    /// <summary>
    /// Maps task index to [progress, claimed flag]. IsHaveCanClaimTask walks keys 0 to Count-1, so
    /// keys are expected to run contiguously from zero, as DailyRefreshTaskDic builds them.
    /// </summary>
    private Dictionary<int, List<int>> Dic_task_state=new Dictionary<int, List<int>>();
    public void Init()
    {
        DailyRefresh();
    }

    //0时到当天日常刷新
    public void DailyRefresh()
    {
        
        // Offline coins are cleared on every refresh, so a reward computed before this call is
        // dropped.
        Coin_outline = new Num(0);
        timeStamp_lastLoginDay=NormalSingleton<DataMgr>.Instance.Get<int>("timeStamp_lastLoginDay");
        timeStamp_lastExit= NormalSingleton<DataMgr>.Instance.Get<int>("timeStamp_lastExit");
        Count_redAd_sum = NormalSingleton<DataMgr>.Instance.Get<int>("Count_redAd_sum");

        // Values are written back at once, so a restart later on the same day takes the else
        // branch and restores the counts instead of zeroing them.
        if (Tool.GetCurDayTime() > timeStamp_lastLoginDay)
        {
            //刷新今天登录时间
            timeStamp_lastLoginDay = Tool.GetCurDayTime();
            NormalSingleton<DataMgr>.Instance.Set<int>("timeStamp_lastLoginDay", timeStamp_lastLoginDay);

            //幸运屋刷新次数
            Count_lucky = 0;
            NormalSingleton<DataMgr>.Instance.Set<int>("Count_lucky", Count_lucky);
            //红包刷新次数
            Count_redAd = 0;
            NormalSingleton<DataMgr>.Instance.Set<int>("Count_redAd", Count_redAd);

            //任务刷新

            DailyRefreshTaskDic();
        }
        else
        {
            // The task table is loaded before anything reads it; it falls back to a fresh table
            // when nothing is stored.
            GetDailyTaskDic();

            Count_lucky = NormalSingleton<DataMgr>.Instance.Get<int>("Count_lucky");
            //红包刷新次数
            Count_redAd = NormalSingleton<DataMgr>.Instance.Get<int>("Count_redAd");
        }
    }

    #region 红包记录
    /// <summary>
    /// 广告记录
    /// </summary>
    public void ChangeRedAdCount()
    {
        // The daily and lifetime counts advance together and are both written back at once.
        Count_redAd_sum++;
        Count_redAd++;
        NormalSingleton<DataMgr>.Instance.Set<int>("Count_redAd_sum", Count_redAd_sum);
        NormalSingleton<DataMgr>.Instance.Set<int>("Count_redAd", Count_redAd);
    }

    //引导完成后限制为10
    public void SetRedAdMax1()
    {
        // Jumping the daily count straight to the cap makes the Count_redAd checks in
        // GameMgr.ShowRedAtTran treat today's quota as used, as long as the gold condition there
        // also holds.
        Count_redAd = GameConst.MAX_REDAD_COUNT1;
        NormalSingleton<DataMgr>.Instance.Set<int>("Count_redAd", Count_redAd);
    }

    //第一次看完游戏广告之后限制为5
    public void SetRedAdMax2()
    {
        Count_redAd = GameConst.MAX_REDAD_COUNT2;
        NormalSingleton<DataMgr>.Instance.Set<int>("Count_redAd", Count_redAd);
    }
    #endregion

    #region 任务记录
    /// <summary>
    /// 改变任务完成状态，index为类型
    /// </summary>
    /// <param name="index"></param>
    public void ChangeTaskState(int index)
    {
        // An existing entry gets its claimed flag set; an unknown index is instead added with zero
        // progress and unclaimed.
        if (Dic_task_state.ContainsKey(index))
        {
            Dic_task_state[index][1] = 1;
        }
        else
        {
            Dic_task_state.Add(index, new List<int> { 0, 0 });
        }

        // Listeners registered for ChangeTaskRed must take a bool, or EventCenter throws on this
        // broadcast.
        EventCenter.Broadcast(EventType.ChangeTaskRed, IsHaveCanClaimTask());
        NormalSingleton<DataMgr>.Instance.Set<string>("Dic_task_state", JsonConvert.SerializeObject(Dic_task_state));
    }

    /// <summary>
    /// 改变任务进度
    /// </summary>
    /// <param name="index"></param>
    public void ChangeTaskCount(int index)
    {
        if (Dic_task_state.ContainsKey(index))
        {
            Dic_task_state[index][0] = Dic_task_state[index][0] + 1;
        }
        else
        {
            // A missing index starts at progress 1, since this call is itself the first step.
            Dic_task_state.Add(index, new List<int> { 1, 0 });
        }

        EventCenter.Broadcast(EventType.ChangeTaskRed, IsHaveCanClaimTask());
        NormalSingleton<DataMgr>.Instance.Set<string>("Dic_task_state", JsonConvert.SerializeObject(Dic_task_state));
    }

    //根据类型获取任务完成进度
    public int GetTaskCountByIndex(int index)
    {
        if (Dic_task_state.ContainsKey(index))
        {
            return Dic_task_state[index][0];
        }
        else
        {
            return 0;
        }
    }

    //该任务是否已经完成
    public bool IsTaskClaimed(int index)
    {
        if (Dic_task_state.ContainsKey(index))
        {
            if (Dic_task_state[index][1] == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public bool IsTaskCanClaim(int index)
    {
        if (Dic_task_state.ContainsKey(index))
        {
            // Progress is compared with the configured target for the same index and the claimed
            // flag is ignored; the index must be valid in list_task.
            if (Dic_task_state[index][0] >= NormalSingleton<ConfigDataMgr>.Instance.list_task[index].count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns true when any task up to the dictionary's count has reached its target and is not
    /// yet claimed. For example, with targets 3 and 2, entries {0:[3,1], 1:[2,0]} give true through
    /// task 1, while task 0 is skipped as claimed.
    /// </summary>
    public bool IsHaveCanClaimTask()
    {
        bool isHave = false;
        for (int i = 0; i < NormalSingleton<DailyMgr>.Instance.Dic_task_state.Count; i++)
        {
            if (!IsTaskClaimed(i))
            {
                if (GetTaskCountByIndex(i) >= NormalSingleton<ConfigDataMgr>.Instance.list_task[i].count)
                {
                    isHave = true;
                }
            }
        }

        return isHave;
    }

    /// <summary>
    /// Builds one entry per configured task, with task 0 at progress 1 and every other task at 0,
    /// then saves the table immediately.
    /// </summary>
    private void DailyRefreshTaskDic()
    {
        Dic_task_state = new Dictionary<int, List<int>>();
        for (int i = 0; i < NormalSingleton<ConfigDataMgr>.Instance.list_task.Count; i++)
        {
            if (i == 0)
            {
                Dic_task_state.Add(i, new List<int> { 1, 0 });
            }
            else
            {
                Dic_task_state.Add(i, new List<int> { 0, 0 });
            }
        }
        
        NormalSingleton<DataMgr>.Instance.Set<string>("Dic_task_state", JsonConvert.SerializeObject(Dic_task_state));
    }

    private void GetDailyTaskDic()
    {
        string str = NormalSingleton<DataMgr>.Instance.Get<string>("Dic_task_state");
        if (string.IsNullOrEmpty(str))
        {
            DailyRefreshTaskDic();
        }
        else
        {
            // Json.NET turns the stored string keys back into int keys.
            Dic_task_state = JsonConvert.DeserializeObject<Dictionary<int, List<int>>>(str);
        }
    }
    #endregion

    #region 幸运转盘记录

    //转盘记录
    public void ChangeLuckyCount()
    {
        // The count stops at MAX_LUCKYCOUNT; an extra call only logs a warning, but ChangeLuckyRed
        // is still broadcast.
        if (Count_lucky < GameConst.MAX_LUCKYCOUNT)
        {
            Count_lucky++;
            NormalSingleton<DataMgr>.Instance.Set<int>("Count_lucky", Count_lucky);
        }
        else
        {
            Debug.LogWarning("抽奖次数越界");
        }

        EventCenter.Broadcast(EventType.ChangeLuckyRed);
    }

    #endregion

    #region 离线奖励
    public void GetOutlineTime()
    {
        int extraTime = 0;
        // With no recorded exit, the start time is now, which gives zero elapsed seconds and no
        // reward.
        timeStamp_lastExit = timeStamp_lastExit == 0 ? Tool.GetCurTime() : timeStamp_lastExit;
        extraTime = Tool.GetCurTime() - timeStamp_lastExit;
        Time_outline = GetOutlineRewardTime(extraTime);

        // Coin_outline is the per-second rate times the credited seconds times the cell ratio,
        // computed with Num operators.
        Coin_outline = GetOutlineRewardBySecond()* Time_outline* GetOutLineRewardRatio();
    }

    public void ResetOutlineTimeAndCoin()
    {
        Time_outline = 0;
        Coin_outline = new Num();
        EventCenter.Broadcast(EventType.ChangeOutlineState);
    }

    private int[] array_outline_rewardtime= { 50, 30, 20, 15, 10, 5,3,2 };
    /// <summary>
    /// Credits offline time with falling returns. Each full hour i earns
    /// array_outline_rewardtime[i] × 60 seconds, hours past the eighth earn 60 seconds each, and
    /// the leftover part of an hour earns at the next hour's rate × seconds / 60. Example: 5400
    /// seconds is one full hour (50 × 60 = 3000) plus 1800 seconds at 30/60 (900), so 3900 seconds
    /// are credited.
    /// </summary>
    private int GetOutlineRewardTime(int timer)
    {
        int min_extraTime = timer / 3600;
        int sec_extraTime = timer % 3600;

        int extr_Time_perHour = 0;

        for (int i = 0; i < min_extraTime; i++)
        {
            if (i < array_outline_rewardtime.Length)
            {
                extr_Time_perHour += array_outline_rewardtime[i] * 60;
            }
            else
            {
                extr_Time_perHour += 1 * 60;
            }
        }

        int extr_Time_curHour = 0;
        if (min_extraTime < array_outline_rewardtime.Length)
        {
            extr_Time_curHour = (int)(array_outline_rewardtime[min_extraTime] / 60f * sec_extraTime);
        }
        else
        {
            extr_Time_curHour = (int)(1f / 60 * sec_extraTime);
        }
        return extr_Time_perHour + extr_Time_curHour;
    }
    public void ReSetLastExitTimeStamp()
    {
        // The exit time is saved only while GameMgr.IsCheckedOutline is true, and
        // OnApplicationPause clears it when the app goes to the background.
        if (MonoSingleton<GameMgr>.Instance.IsCheckedOutline)
        {
            timeStamp_lastExit = Tool.GetCurTime();

            NormalSingleton<DataMgr>.Instance.Set<int>("timeStamp_lastExit", timeStamp_lastExit);
        }
    }

    //离线秒收益基础
    private Num GetOutlineRewardBySecond()
    {
        // The base rate is the value from CellMgr.GetMaxCostTower divided by 1000 and scaled by
        // 0.33.
        return NormalSingleton<CellMgr>.Instance.GetMaxCostTower() / 1000 * 0.33f;
    }
    //离线收益系数
    private float GetOutLineRewardRatio()
    {
        // Sums one weight per occupied cell: 1 / 2.1^(maxLv − Lv), rounded to two decimals, with
        // levels at or above maxLv weighing 1. Example with maxLv 5 and cells at levels 5, 4 and
        // 3: 1 + 0.48 + 0.23 = 1.71.
        float index = 0;
        for (int i = 0; i < NormalSingleton<CellMgr>.Instance.list_cell.Length; i++)
        {
            // Cells at level 0 add nothing.
            if (NormalSingleton<CellMgr>.Instance.list_cell[i].Lv > 0)
            {
                index += (float)System.Math.Round(1d / System.Math.Pow(2.1f, System.Math.Max(0, (NormalSingleton<CellMgr>.Instance.maxLv - NormalSingleton<CellMgr>.Instance.list_cell[i].Lv))), 2);
            }
        }
        return index;
    }
    #endregion

}
