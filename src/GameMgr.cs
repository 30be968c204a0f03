/*
 * Holds shared game state, such as the buff expiry, the last result window type and sprites used
 * by the UI, and decides whether the ad reward view may open. When the app goes to the background
 * it clears IsCheckedOutline and saves the time. On return it asks DailyMgr to compute offline
 * earnings and broadcasts ChangeOutlineState.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GameMgr : MonoSingleton<GameMgr>
{
    /// <summary>
    /// Absolute expiry time of the buff in Tool.GetCurTime units; a value at or below the current
    /// time means no buff is active.
    /// </summary>
    [HideInInspector]
    public int timeStamp_buff = 0;
    [HideInInspector]
    public int Ad_DefenderLv = 0;
    [HideInInspector]
    public int SPD_Buff = 1;

    /// <summary>
    /// Gates DailyMgr.ReSetLastExitTimeStamp, which writes the exit time only while this is true.
    /// </summary>
    [HideInInspector]
    public bool IsCheckedOutline = false;
    //0暂停窗口，1失败窗口，2成功窗口
    [HideInInspector]
    public int ResultType { get; private set; }

    public int AwardViewType = 0;

    public Transform root_zidan;
    /// <summary>
    /// 子弹样貌索引
    /// </summary>
    public Sprite[] Array_sp_zidan;

    public Sprite sp_btn_gray;
    public Sprite sp_btn_yellow;
    public Sprite sp_btn_orange;
    public Transform img_coin;
    public Transform img_gem;

    private void Awake()
    {

    }

    /// <summary>
    /// 传递挑战成功或失败
    /// </summary>
    public void SetResultType(int type)
    {
        ResultType = type;
    }

    #region buff计时
    public void ChangeBuffTime()
    {
        Debug.Log("变更buff时间");
        // An active buff is extended from its current expiry, so its remaining time is kept; an
        // expired one restarts at now plus TIME_BUFF.
        if (timeStamp_buff > Tool.GetCurTime())
        {
            timeStamp_buff += GameConst.TIME_BUFF;
        }
        else
        {
            timeStamp_buff = Tool.GetCurTime() + GameConst.TIME_BUFF;
        }
    }
    #endregion

    private IEnumerator SendRequest_time()
    {
        string id = SystemInfo.deviceUniqueIdentifier;
        int os = 0;

        string version = "1.0.0";
        string stamp=Tool.GetCurTime().ToString();
        Uri args = new Uri("https://config.example/app/cfg.php?device=" + id + "&os=" + os + "&version=" + version + "&cts=" + stamp);
        UnityWebRequest webRequest = UnityWebRequest.Get(args);
        Debug.Log(args);
        // The request gives up after 5 seconds and then takes the error branch.
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            //异常情况
            Debug.LogError(webRequest.error);
        }
        else
        {
            //请求成功之后
            Debug.Log("请求成功--time");
            Debug.Log(webRequest.downloadHandler.text);
            var res = JsonConvert.DeserializeObject<WebRes>(webRequest.downloadHandler.text);
        }
    }

    public void ShowRedAtTran(Transform trans)
    {
        if (NormalSingleton<UserMgr>.Instance.IsFirstLogin)
        {
            return;
        }

        if (!AdMgr.RewardAdIsReady())
        {
            return;
        }

        if (NormalSingleton<UserMgr>.Instance.IsVisitor)
        {
            return;
        }

        // Each cap applies only when both the gold threshold and the daily red-packet count are
        // reached. With 2850 gold, only this first check can block.
        if (NormalSingleton<GoldMgr>.Instance.gold >= 2800 && NormalSingleton<DailyMgr>.Instance.Count_redAd >= GameConst.MAX_REDAD_COUNT1)
        {
            return;
        }

        if (NormalSingleton<GoldMgr>.Instance.gold >= 2900 && NormalSingleton<DailyMgr>.Instance.Count_redAd >= GameConst.MAX_REDAD_COUNT2)
        {
            return;
        }

        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewAward", false);
    }

    private void OnApplicationPause(bool focus)
    {
        // Unity passes true when the app is paused, so this branch handles going to the
        // background.
        if (focus)
        {
            MonoSingleton<GameMgr>.Instance.IsCheckedOutline = false;
            NormalSingleton<DataMgr>.Instance.Set<int>("time_background", Tool.GetCurTime());
            Debug.Log("进入后台");
        }
        else
        {
            // Offline time is measured from DailyMgr's in-memory timeStamp_lastExit, not from the
            // time_background value written above.
            NormalSingleton<DailyMgr>.Instance.GetOutlineTime();
            EventCenter.Broadcast(EventType.ChangeOutlineState);
            Debug.Log("进入前台");
        }
    }
}
/// <summary>
/// Shape of the JSON response that SendRequest_time parses.
/// </summary>
public class WebRes
{
    public int errno { get; set; }

    public string errmsg { get; set; }

    public WebData data { get; set; }
}
