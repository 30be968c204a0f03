/*
 * Lucky-wheel view: on each enable it works out a coin reward from the player's level, fills the
 * six wheel cells and shows the remaining daily spins. A play click, guarded by isRunning and
 * count, shows a rewarded ad. The Ad_Lucky event then picks a weighted index, spins node_table to
 * that slot and, on completion, grants the cell's reward and records the spin through DailyMgr.
 * Even indices are coin or red rewards depending on IsVisitor and odd indices are gems, so
 * InitCell, GetIndex and the completion handler must all agree on this layout.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[BindPrefab("Prefab/View/Normal/ViewLucky")]
public class ViewLucky : ViewBase
{
    Text text_count;

    Transform node_table;

    int count;

    LuckyCell[] array_cell;

    //金币
    int[] array_weight = new int[] { 0, 10, 5, 10, 5, 10 };
    //红包
    int[] array_weight1 = new int[] { 10, 10, 10, 10, 10, 10 };

    /// <summary>
    /// Both arrays are indexed by cell/2: odd cells 1, 3 and 5 get 3, 5 and 10 gems, and even cells
    /// 0, 2 and 4 get red amounts of 500, 50 and 2000.
    /// </summary>
    int[] array_reward_gem = new int[] { 3, 5, 10 };
    int[] array_reward_red = new int[] { 500, 50, 2000 };

    Num award;

    int curIndex;

    bool isRunning;

    public override void Enable()
    {
        InitReward();
        InitCell();
        RefreshShow();
    }

    void InitReward()
    {
        // Uses the defender config four levels below maxLv, clamped to index 0, so maxLv 10 gives
        // index 6. award is half that defender's cost (×5/10).
        Cfg_defender mCfg = NormalSingleton<ConfigDataMgr>.Instance.list_defender[Mathf.Max(0, NormalSingleton<CellMgr>.Instance.maxLv - 1 - 3)];
        award = NormalSingleton<CellMgr>.Instance.GetDefenderCost(mCfg) * 5 / 10;
    }

    void InitCell()
    {
        array_cell = Util.Get("img_wheel").Trans.GetComponentsInChildren<LuckyCell>();
        // The cells are named "img_wheel/0" to "img_wheel/5", and i/2 maps each pair to tier 0 to
        // 2. Visitor coin cells 0, 2 and 4 therefore get award ×1, ×2 and ×3.
        for (int i = 0; i < 6; i++)
        {
            if (i % 2 == 0)
            {
                if (NormalSingleton<UserMgr>.Instance.IsVisitor)
                {
                    Util.Get("img_wheel/" + i).Trans.GetComponent<LuckyCell>().InitCoin(award * ((i / 2) + 1), (1 + i / 2));
                }
                else
                {
                    Util.Get("img_wheel/" + i).Trans.GetComponent<LuckyCell>().InitRed(array_reward_red[i/2], 0);
                }
            }
            else
            {
                Util.Get("img_wheel/" + i).Trans.GetComponent<LuckyCell>().InitGem(array_reward_gem[i/2], 4 + i / 2);
            }

        }
    }

    public override void InitUI()
    {
        text_count = Util.Get("text_count").Text;
        node_table = Util.Get("img_wheel").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
        Util.Get("btn_play").AddListener(ClickPlay);
    }

    void RefreshShow()
    {
        count = GameConst.MAX_LUCKYCOUNT - NormalSingleton<DailyMgr>.Instance.Count_lucky;
        if (count > 0)
        {
            text_count.text = string.Format("剩余次数{0}/{1}", count, GameConst.MAX_LUCKYCOUNT);
        }
        else
        {
            text_count.text = "今日次数已用尽";
        }
    }

    public void ClickPlay()
    {
        // Ignores clicks while the wheel is spinning, so a second ad cannot start mid-spin.
        if (isRunning) return;
        if (count > 0)
        {
            AdMgr.ShowRewardAd("lucky");
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("今日次数已用尽");
        }
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_Lucky, AdCallback);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Lucky, AdCallback);
    }

    void AdCallback()
    {
        curIndex = GetIndex();
        int angle = GetAngle(curIndex);
        // Resets the rotation and kills any running tween first, so the GetAngle offset is added
        // from zero.
        node_table.transform.localRotation = Quaternion.Euler(0, 0, 0);
        node_table.DOKill();
        Debug.Log("奖励编号" + curIndex + "/角度:" + angle);
        isRunning = true;
        // SetUpdate(true) makes the tween run on unscaled time, so the spin still plays when
        // timeScale is zero.
        node_table.DOLocalRotate(new Vector3(0, 0, angle), 3, RotateMode.WorldAxisAdd).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            isRunning = false;
            RefreshShow();
            node_table.transform.localRotation = Quaternion.Euler(0, 0, 0);
            // Mirrors InitCell. An even index gives coins to visitors via ViewConfirmAward, or a
            // red amount to others via GoldMgr.customRed and ViewAngry; an odd index gives gems.
            // For the confirm dialogs, OnRewardCallBack is handed over as their callback instead
            // of being called here.
            if (curIndex % 2 == 0)
            {
                if (NormalSingleton<UserMgr>.Instance.IsVisitor)
                {
                    ViewConfirmAward viewConfirmAward = NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewConfirmAward", true) as ViewConfirmAward;
                    viewConfirmAward.Init(award * (1 + curIndex / 2), () => { OnRewardCallBack(); });
                }
                else
                {
                    NormalSingleton<GoldMgr>.Instance.customRed = array_reward_red[curIndex / 2];
                    NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewAngry");
                    OnRewardCallBack();
                }
                
            }
            else
            {
                ViewConfirmAward viewConfirmAward = NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewConfirmAward", true) as ViewConfirmAward;
                viewConfirmAward.Init(array_reward_gem[curIndex / 2], () => { OnRewardCallBack(); });
            }
        }).SetUpdate(true);
    }

    void OnRewardCallBack()
    {
        NormalSingleton<DailyMgr>.Instance.ChangeLuckyCount();
    }

    int GetIndex()
    {
        int[] array_weight_temp = NormalSingleton<UserMgr>.Instance.IsVisitor ? array_weight : array_weight1;
        //获取中奖索引
        int index = 0;
        //遍历概率权重值
        int sum = 0;
        for (int i = 0; i < array_weight_temp.Length; i++)
        {
            sum = sum + array_weight_temp[i];
        }

        // Integer Range excludes sum, so rand lands in 0..sum-1 and the loop stops at the first
        // running total above it. With visitor weights, rand 12 passes totals 0 and 10 and stops
        // at 15, giving index 2.
        int rand = UnityEngine.Random.Range(0, sum);
        int getRandSum = 0;
        for (int i = 0; i < array_weight_temp.Length; i++)
        {
            getRandSum = getRandSum + array_weight_temp[i];
            if (rand < getRandSum)
                break;
            index++;
        }
        return index;
    }

    int GetAngle(int id)
    {
        // Slot id covers -30+60·id to +30 degrees; the 5..54 offset stops inside it, away from its
        // edges, after 6 to 9 extra full turns. For id 2 this gives 95..144 plus 2160..3240.
        return -30 + id * 60 + UnityEngine.Random.Range(5, 55) + 360 * UnityEngine.Random.Range(6, 10);
    }
}
