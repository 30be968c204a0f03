/*
 * Shows one daily task row. InitData first resolves the row's state (in progress, claimable or
 * claimed) from DailyMgr, then computes the reward and draws the row. Claiming is only possible in
 * the claimable state. It opens a confirm view, and the view's callback marks the task claimed in
 * DailyMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskCell : PoolBase
{
    public Text text_desc;
    public Text text_bar;
    public Text text_awrad;
    public Text text_btn;
    public Text text_btn1;
    public Image img_icon;
    public Image img_btn;
    public Image img_coin;
    public Image img_gem;
    public Image img_bar;
    public Sprite[] array_sp_task; //0 0-游戏时长（分钟）1 1-合成（次）2 2-召唤（次） 3 3-看广告（次）4 4-无尽重启（次）
    public Sprite[] array_sp_btn; //0 dating 1 ok 2 success
    /// <summary>
    /// RefreshState must run before RefreshBtn, which indexes array_sp_btn with this value.
    /// </summary>
    private int state; // 0 ind 1 can 2 finish
    private Cfg_task data;
    private Num award_coin;
    private int award_gem;
    public void InitData(Cfg_task data)
    {
        this.data = data;

        RefreshState();
        InitReward();
        InitUI();
        RefreshBtn();
    }

    //0 0-游戏时长（分钟）1 1-合成（次）2 2-召唤（次） 3 3-看广告（次）4 4-无尽重启（次）
    private void InitUI()
    {
        // The task's target count is formatted into its description text.
        text_desc.text = string.Format(data.desc, data.count);
        // Type 0 tasks reward coins and show the coin icon; any other type shows the gem icon when
        // it is 1.
        img_coin.gameObject.SetActive(data.type==0?true:false);
        img_gem.gameObject.SetActive(data.type==1?true:false);

        img_icon.overrideSprite = array_sp_task[data.index];
        img_icon.SetNativeSize();
    }

    public void ClickBtn()
    {
        // Only state 1, claimable, reacts to the click.
        if (state!=0&&state!=2)
        {
            ViewConfirmAward view_Confirm = NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewConfirmAward") as ViewConfirmAward;

            if (data.type==0)
            {
                view_Confirm.Init(award_coin, () =>
                {
                    NormalSingleton<DailyMgr>.Instance.ChangeTaskState(data.index);
                });
            }
            else
            {
                view_Confirm.Init(award_gem, () =>
                {
                    NormalSingleton<DailyMgr>.Instance.ChangeTaskState(data.index);
                });

            }


            
        }
    }

    private void InitReward()
    {
        if (this.data.type == 0)
        {
            // Coin rewards depend on progress: the unit config at index maxLv - 4, clamped to 0,
            // is priced, and the cost is multiplied by 5 and divided by 10; for example, maxLv 10
            // uses entry 6.
            Cfg_defender defender = NormalSingleton<ConfigDataMgr>.Instance.list_defender[Mathf.Max(0,NormalSingleton<CellMgr>.Instance.maxLv-1 -3)];
            award_coin = NormalSingleton<CellMgr>.Instance.GetDefenderCost(defender) *5/10;
        }
        else
        {
            // Gem rewards come from the config string, which must parse as an integer.
            award_gem = int.Parse(this.data.reward);
        }
    }
    private void RefreshBtn()
    {
        img_btn.gameObject.SetActive(state == 0||state==1);
        img_btn.overrideSprite = array_sp_btn[state];
        text_btn.text = state == 0 ? "进行中" : "领取";
        text_btn.gameObject.SetActive(state!=2);
        text_btn1.gameObject.SetActive(state == 2);
        text_awrad.text = data.type == 0 ? award_coin.ToString() : award_gem.ToString();
        int count = NormalSingleton<DailyMgr>.Instance.GetTaskCountByIndex(data.index);
        // The label caps the shown count at the target, e.g. 7 done of 5 shows "5/5".
        text_bar.text = string.Format("{0}/{1}", (count > data.count ? data.count : count), data.count);
        // The fill uses the uncapped count; Unity clamps fillAmount to the 0 to 1 range.
        img_bar.fillAmount =(float) NormalSingleton<DailyMgr>.Instance.GetTaskCountByIndex(data.index) / data.count;
    }

    private void RefreshState()
    {
        if (NormalSingleton<DailyMgr>.Instance.IsTaskClaimed(data.index))
        {
            state = 2;
        }
        else if (NormalSingleton<DailyMgr>.Instance.IsTaskCanClaim(data.index))
        {
            state = 1;
        }
        else 
        {
            state = 0;
        }
    }
}
