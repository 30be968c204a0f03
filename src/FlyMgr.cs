/*
 * Drops new defenders onto random empty cells of CellMgr and runs a plane that crosses the screen
 * and can be clicked. The defender to drop next is kept in data_flyDefender. It is picked from the
 * fly config for the current max level and re-rolled after each drop and whenever ChangeMaxLv
 * fires. A normal drop runs every 30 seconds and is skipped when the board is full. Ad-granted
 * drops that find no room go into Queue_flyWait, and CheckQueue_fly places them later. Update
 * counts down airCdTime to launch the plane along the path points set in the inspector.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlyMgr : MonoSingleton<FlyMgr>
{
    /// <summary>
    /// Path waypoints set in the inspector; their local positions are cached once in Awake.
    /// </summary>
    public Transform[] array_fly_point;
    private Vector3[] array_fly_pos;

    private Cfg_defender data_flyDefender;

    private bool isFlying;
    private GameObject fly;

    private void Awake()
    {
        RegisterEvent();
        RefreshDataFly();
        InitFlyPosList();
        Queue_flyWait = new Queue<Cfg_defender>();
    }
    private void Start()
    {
        // First normal drop comes 30 seconds after Start, then one every 30 seconds; the string
        // must match the method name.
        InvokeRepeating("Cyclical_flyDrop_normal", 30, 30);
    }

    private void OnDestroy()
    {
        RemoveEvent();
    }

    #region 事件
    private void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeMaxLv, RefreshDataFly);
    }
    private void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeMaxLv, RefreshDataFly);
    }

    #endregion

    #region 投掷新防御塔
    public void Cyclical_flyDrop_ad()
    {
        if (NormalSingleton<UserMgr>.Instance.IsFirstLogin)
        {
            return;
        }

        int[] arr_empty = NormalSingleton<CellMgr>.Instance.GetEmptyCellList();
        if (arr_empty != null)
        {
            if (arr_empty.Length > 0)
            {
                //获取随机下标
                int o = arr_empty.OrderBy(t => Guid.NewGuid()).Take(1).ToArray()[0];

                NormalSingleton<CellMgr>.Instance.ChangeCell(new DataCell(o, data_flyDefender.lv),true);
            }
            else
            {
                // With the board full, the defender is kept for CheckQueue_fly instead of being
                // lost.
                Queue_flyWait.Enqueue(data_flyDefender);
            }
        }
        else
        {
            Queue_flyWait.Enqueue(data_flyDefender);
        }


        RefreshDataFly();
    }
    public void Cyclical_flyDrop_normal()
    {
        int[] arr_empty = NormalSingleton<CellMgr>.Instance.GetEmptyCellList();
        if (arr_empty != null && arr_empty.Length > 0)
        {
            //获取随机下标
            int o = arr_empty.OrderBy(t => Guid.NewGuid()).Take(1).ToArray()[0];

            NormalSingleton<CellMgr>.Instance.ChangeCell(new DataCell(o, data_flyDefender.lv), true);
        }


        RefreshDataFly();
    }

    public void CheckQueue_fly()
    {
        if (Queue_flyWait.Count > 0)
        {
            int[] arr_empty = NormalSingleton<CellMgr>.Instance.GetEmptyCellList();
            if (arr_empty != null && arr_empty.Length > 0)
            {
                //获取随机下标
                int o = arr_empty.OrderBy(t => Guid.NewGuid()).Take(1).ToArray()[0];

                // This local shadows the field, so the queued defender is placed while the pending
                // next one stays as rolled.
                Cfg_defender data_flyDefender = Queue_flyWait.Dequeue();

                NormalSingleton<CellMgr>.Instance.ChangeCell(new DataCell(o, data_flyDefender.lv),true);
            }

            // The next defender is re-rolled even when no cell was free and nothing was dequeued.
            RefreshDataFly();
        }
    }

    private void RefreshDataFly()
    {
        //根据最大等级获取防御塔
        Cfg_fly item = NormalSingleton<ConfigDataMgr>.Instance.list_fly[(NormalSingleton<CellMgr>.Instance.maxLv - 1)];
        // Random.Range with int bounds returns 0 to 99, so each option has a 50% chance, and a
        // zero d_2 falls back to d_1. Defender ids are 1-based, hence flyId − 1.
        int flyId = UnityEngine.Random.Range(0, 100) >= 50 ? item.d_1 : (item.d_2 == 0 ? item.d_1 : item.d_2);
        data_flyDefender = NormalSingleton<ConfigDataMgr>.Instance.list_defender[flyId - 1];
    }
    #endregion

    #region 洗牌
    //广告看完后，继续掉4个块
    public void AdSupply()
    {
        // Stopping first means a new ad restarts the sequence instead of running two sequences at
        // once.
        StopCoroutine("getSupply");
        StartCoroutine("getSupply");
    }
    //广告看完后，继续掉4个块
    IEnumerator getSupply()
    {
        for (int i = 0; i < GameConst.COUNT_EGG_FLY_AD; i++)
        {
            Cyclical_flyDrop_ad();
            yield return new WaitForSeconds(0.1f);
        }
    }
    #endregion

    #region 飞行动画
    public float airCdTime=85;
    private void Update()
    {
        if (NormalSingleton<UserMgr>.Instance.IsFirstLogin)
        {
            return;
        }

        airCdTime -= Time.deltaTime;
        // Starting at 85, the plane first launches once the timer falls to 25, about 60 seconds
        // in. During the flight the timer is set to 100, and OnComplete resets it to 100 again, so
        // the next launch comes about 75 seconds after the flight ends.
        if (airCdTime > 25)
        {
            return;
        }
        else if (airCdTime > 0 && airCdTime <= 25)
        {
            if (!isFlying)
            {
                isFlying = true;
                ShowFly();
                airCdTime = 100;
            }
        }
        else
        {
            // Reaching zero or below without a launch just restarts the countdown at 100.
            airCdTime = 100;
        }
    }
    public void ShowFly()
    {
        Invoke("PlayFlyAudio", 3);
        fly = NormalSingleton<PoolMgr>.Instance.OutPool("Fly", this.transform);
        fly.transform.localPosition = array_fly_pos[0];
        fly.transform.localRotation = Quaternion.Euler(0,0,0);
        fly.transform.localScale = Vector3.one;
        // The pooled plane follows a Catmull-Rom curve through all cached points in 25 seconds at
        // constant speed.
        fly.transform.DOLocalPath(array_fly_pos, 25, PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnWaypointChange(OnWayPointChangeCallBack).OnComplete(() =>
        {
            isFlying = false;
            StopFlyAudio();
            airCdTime = 100;
            NormalSingleton<PoolMgr>.Instance.JoinPool(fly, this.transform);
        });
    }

    private void PlayFlyAudio()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("fly", 0,false);
    }

    public void StopFlyAudio()
    {
        MonoSingleton<AudioMgr>.Instance.DeleteAudio("fly");
    }
    private void OnWayPointChangeCallBack(int point)
    {
    }
    private void InitFlyPosList()
    {
        // Runs only once, and array_fly_point must be assigned before Awake.
        if (array_fly_pos == null)
        {
            array_fly_pos = new Vector3[array_fly_point.Length];
            for (int i = 0; i < array_fly_point.Length; i++)
            {
                array_fly_pos[i] = array_fly_point[i].localPosition;
            }
        }

    }
    public void ClickFly()
    {
        isFlying = false;
        if (fly != null)
        {
            NormalSingleton<PoolMgr>.Instance.JoinPool(fly, this.transform);
        }
        // The plane's sound stops with it, and a sound still waiting to start is dropped.
        CancelInvoke("PlayFlyAudio");
        StopFlyAudio();

        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewFly", false);
    }
    #endregion

    /// <summary>
    /// 没有空格子时，待投掷的防御塔排队等待
    /// </summary>
    private Queue<Cfg_defender> Queue_flyWait = new Queue<Cfg_defender>();
}
