/*
 * Holds the coin, gem and gold balances, which Init loads from DataMgr and must load before any
 * change. Every change writes the new value back to DataMgr and broadcasts the matching event. The
 * int and string overloads wrap values in Num and pass them to the Num versions. The red-ad reward
 * comes from a config table indexed by the daily count, unless customRed overrides it.
 */
using UnityEngine;

public class GoldMgr : NormalSingleton<GoldMgr>
{
    public Num coin { get; private set; }
    public Num gem { get; private set; }
    public int gold { get; private set; }
    public int customRed = 0;

    public void Init()
    {
        this.coin = DataMgr.Instance.Get<Num>("coin");
        this.gem = DataMgr.Instance.Get<Num>("gem");
        this.gold = DataMgr.Instance.Get<int>("gold");
        if (UserMgr.Instance.IsFirstLogin)
        {
            // The first-login grant goes through ChangeCoin, so it is saved and broadcast like any
            // other change.
            this.ChangeCoin(2144444444);
        }

        // With customRed at 0, GetRewardByRedadCount falls back to the table.
        customRed = 0;
    }

    /// <summary>
    /// 修改玩家金币数量
    /// </summary>
    /// <param name="num"></param>
    public void ChangeCoin(int num)
    {
        ChangeCoin(new Num(num));
    }

    public void ChangeGem(int num)
    {
        ChangeGem(new Num(num));
    }

    public void ChangeCoin(string num)
    {
        ChangeCoin(new Num(num, true));
    }

    public void ChangeGem(string num)
    {
        ChangeGem(new Num(num, true));
    }
    public void ChangeCoin(Num num)
    {
        // A positive amount is always added. Any other amount is added only if coin compares >=
        // num.value; otherwise a warning is logged and coin stays as it was.
        if (num > 0)
        {
            this.coin += num;
        }
        else if (this.coin >= num.value)
        {
            this.coin += num;
        }
        else
        {
            Debug.LogWarning("金币不足");
        }

        // The value is saved and the event broadcast even when the change was refused.
        NormalSingleton<DataMgr>.Instance.Set("coin", this.coin);
        EventCenter.Broadcast(EventType.ChangeCoin);
    }

    public void ChangeGem(Num num)
    {
        if (num > 0)
        {
            this.gem += num;
        }
        else if (this.gem >= num.value)
        {
            this.gem += num;
        }
        else
        {
            Debug.LogWarning("钻石不足");
        }

        NormalSingleton<DataMgr>.Instance.Set("gem", this.gem);
        EventCenter.Broadcast(EventType.ChangeGem);
    }

    public void ChangeGold(int num)
    {
        // Fires only when gold crosses 2800 upward. For example, gold 2700 with num 150 reaches
        // 2850, which triggers it.
        if (this.gold < 2800 && this.gold + num >= 2800)
        {
            DailyMgr.Instance.SetRedAdMax1();
        }

        if (num > 0)
        {
            this.gold += num;
        }
        else if (this.gold + num >= 0)
        {
            this.gold += num;
        }
        else
        {
            Debug.LogWarning("gold不足");
        }

        NormalSingleton<DataMgr>.Instance.Set("gold", this.gold);
        EventCenter.Broadcast(EventType.ChangeGold);
    }

    /// <summary>
    /// 获取看红包视频广告返回奖励数值
    /// </summary>
    /// <returns></returns>
    public int GetRewardByRedadCount()
    {
        int reward = 0;
        // Any nonzero customRed replaces the table-based reward.
        if(customRed != 0)
        {
            reward = customRed;
        }
        // Without a custom value, once the red-ad count reaches the table length the reward is fixed
        // at 1. Below that, the count picks the table row.
        else if (DailyMgr.Instance.Count_redAd_sum >= ConfigDataMgr.Instance.list_hongba.Count)
        {
            reward = 1;
        }
        else
        {
            var cfg = ConfigDataMgr.Instance.list_hongba[DailyMgr.Instance.Count_redAd_sum];
            // Random.Range with ints excludes the maximum, so high+1 makes high reachable. Low 5
            // and high 10 give 5 to 10.
            reward = UnityEngine.Random.Range(cfg.low, cfg.high + 1);
        }

        return reward;
    }
}
