/*
 * Static entry point for reward, banner and interstitial ads. ShowRewardAd stores the requested
 * name in adName and, because RewardAdIsReady returns true, calls RewardAdCallBack straight away.
 * The callback advances daily task 4. It then uses adName to choose the reward: a manager call, a
 * dragon placed on the board, an event broadcast, or the doubled offline-income confirm view.
 */
using UnityEngine;

public class AdMgr
{
    /// <summary>
    /// 当前播放的广告名称
    /// </summary>
    public static string adName = "";

    /// <summary>
    /// 播放奖励视频
    /// </summary>
    public static void ShowRewardAd(string name)
    {
        Debug.Log("播放广告"+name);
        if (RewardAdIsReady()) 
        {
            // adName must be set before the callback, because the switch there reads it and not a
            // parameter.
            adName = name;
            RewardAdCallBack();
        }
    }

    public static void LoadRewardAd()
    {

    }

    public static bool RewardAdIsReady()
    {
        return true;
      
    }

    /// <summary>
    /// 显示横幅
    /// </summary>
    public static void ShowBannerAd()
    {
        
    }

    public static void LoadBannerAd()
    {
        
    }

    public static void ReshowBannerAd()
    {
        
    }


    public static void HideBannerAd()
    {
        
    }
    public static void RemoveBannerAd()
    {
       
    }

    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public static void LoadInterAd()
    {
     
    }

    /// <summary>
    /// 显示插屏
    /// </summary>
    public static void ShowInterAd()
    {
        
    }

    /// <summary>
    /// 隐藏插屏
    /// </summary>
    public static void HideInterAd()
    {
        
    }

    public static void RewardAdCallBack()
    {
        // 变更任务进度
        DailyMgr.Instance.ChangeTaskCount(4);

        // A name with no matching case grants nothing, but task 4 has already been advanced.
        switch (adName)
        {
            // 狂躁时间处理
            case "angry":
                MonoSingleton<GameMgr>.Instance.ChangeBuffTime();
                break;
            // 飞机处理
            case "fly":
                MonoSingleton<FlyMgr>.Instance.AdSupply();
                break;
            // 商店萌龙
            case "store":
                // GetEnptyCellIndex returns -1 when no slot has Lv 0, and in that case no dragon
                // is placed.
                int index = CellMgr.Instance.GetEnptyCellIndex();
                if (index >= 0) 
                {    
                    DataCell newCell = new DataCell(index, MonoSingleton<GameMgr>.Instance.Ad_DefenderLv);
                    CellMgr.Instance.ChangeCell(newCell);
                }
                break;
            // 结算奖励
            case "result":
                EventCenter.Broadcast(EventType.Ad_Result);
                break;
            // 幸运红包
            case "lucky":
                EventCenter.Broadcast(EventType.Ad_Lucky);
                break;
            // 金币
            case "gold":
                EventCenter.Broadcast(EventType.Ad_Gold);
                break;
            // 二次确认
            case "confirmAward":
                EventCenter.Broadcast(EventType.Ad_confirmAward);
                break;
            // 离线收益二倍
            case "outline":
                (UIMgr.Instance.Show(Paths.VIEW_CONFIRM_AWARD, false) as ViewConfirmAward).Init(DailyMgr.Instance.Coin_outline * 2, () =>
                {
                    // The offline time and coin are reset only when the confirm view invokes this
                    // callback, not when the view opens.
                    DailyMgr.Instance.ResetOutlineTimeAndCoin();
                });
                break;
        }
    }
}
