/*
 * Runs one row of the unit shop. InitData works out the row's button state from the store config
 * and the current maximum unit level. It also looks up the coin price, then draws the button and
 * unit info. The state decides the click outcome: nothing, a locked tip, a coin purchase, a gem
 * purchase or a rewarded ad. Each purchase places the unit in the first empty cell. The row
 * listens for coin and gem changes from Awake until OnDestroy, and redraws only when its price
 * uses the changed currency.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefab("StoreCell")]
public class StoreCell : PoolBase
{
    public Sprite[] array_sp_btn;//0 ok 1 need coin 
    public Sprite[] array_sp_btn_icon;//0 coin 1 dia 2 ad 3
    public Text text_index;
    public Text text_skill_desc;
    public Text text_atk;
    public Text text_aspd;
    public Text text_btn;
    public Image img_btn;
    public Image img_btn_icon;
    public Image img_icon;
    private Cfg_defender data;
    private Num cost;
    /// <summary>
    /// Raw state from GetBtnState: 1 locked, 2 coin, 3 gem, 4 ad; other values come straight from
    /// the store config.
    /// </summary>
    private int btnState;
    /// <summary>
    /// The state actually used for clicks and drawing; it equals btnState except that an ad state
    /// falls back to coin when no rewarded ad is ready.
    /// </summary>
    private int relState;
    private void Awake()
    {
        RegisterEvent();
    }
    public void InitData(Cfg_defender data)
    {
        this.data = data;
        btnState = GetBtnState();
        cost = NormalSingleton<CellMgr>.Instance.GetDefenderCost(data);
        // An ad row with no ad ready becomes a coin row, so the player can still buy it.
        if (btnState==4&&AdMgr.RewardAdIsReady()==false)
        {
            relState = 2;//等于2
        }
        else
        {
            relState = btnState;
        }
        RefreshShow();

    }

    private void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeCoin, ChangeCoin);
        EventCenter.AddListener(EventType.ChangeGem, ChangeGem);
    }
    private void RemoveEvent() 
    {
        EventCenter.RemoveListener(EventType.ChangeCoin, ChangeCoin);
        EventCenter.RemoveListener(EventType.ChangeGem, ChangeGem);
    }

    void ChangeCoin()
    {
        if (relState==2)
        {
            RefreshShow();
        }
    }

    void ChangeGem()
    {
        if (relState==3)
        {
            RefreshShow();
        }
    }
    public void OnBtnClick()
    {
        // A purchase needs a free cell; index[0], the first entry of the empty-cell list, receives
        // the new unit.
        int[] index = NormalSingleton<CellMgr>.Instance.GetEmptyCellList();

        if (index.Length==0)
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("位置已满，请合成或回收萌龙");
            return;
        }
        switch (relState)
        {
            case 0:
                break;
            case 1:
                NormalSingleton<UIMgr>.Instance.ShowTip("未解锁");
                break;
            // The coin price is paid, the unit placed and its purchase recorded. The price is then
            // fetched again, because GetDefenderCost can depend on that record.
            case 2:
                if (NormalSingleton<GoldMgr>.Instance.coin >= cost)
                {
                    NormalSingleton<GoldMgr>.Instance.ChangeCoin(cost.GetOpposite());
                    NormalSingleton<CellMgr>.Instance.ChangeCell(new DataCell(index[0],data.lv));
                    NormalSingleton<CellMgr>.Instance.ChangeDefenderRecord(data.lv);
                    //更新cost
                    cost = NormalSingleton<CellMgr>.Instance.GetDefenderCost(data);
                    RefreshShow();
                }
                break;
            case 3:
                // Gem purchases use the fixed dia value from the unit config, so no price refresh
                // is needed.
                if (NormalSingleton<GoldMgr>.Instance.gem >= this.data.dia)
                {
                    NormalSingleton<GoldMgr>.Instance.ChangeGem(-this.data.dia);
                    NormalSingleton<CellMgr>.Instance.ChangeCell(new DataCell(index[0],data.lv));


                    RefreshShow();

                }
                break;
            case 4:
                // The level is stored on GameMgr before the ad is shown, for use when the ad
                // reward is granted.
                MonoSingleton<GameMgr>.Instance.Ad_DefenderLv = data.lv;
                AdMgr.ShowRewardAd("store");
                break;
        }
    }



    private void RefreshShow()
    {
        // State 0 leaves the button sprite and text as they were, though the icon is still
        // resized.
        switch (relState)
        {
            case 1:
                img_btn.overrideSprite = array_sp_btn[2];
                text_btn.text = "未解锁";
                img_btn_icon.overrideSprite = array_sp_btn_icon[3];
                ShowInfo(false);
                break;
            case 2:
                // Sprite 0 is shown when the player can afford the price, sprite 2 when not; state
                // 1 also uses sprite 2.
                img_btn.overrideSprite = array_sp_btn[NormalSingleton<GoldMgr>.Instance.coin >= cost? 0:2];
                text_btn.text = cost.ToString();
                img_btn_icon.overrideSprite = array_sp_btn_icon[0];
                ShowInfo(true);
                break;
            case 3:
                img_btn.overrideSprite = array_sp_btn[NormalSingleton<GoldMgr>.Instance.gem >= data.dia ? 0 : 2];
                text_btn.text = data.dia.ToString();
                img_btn_icon.overrideSprite = array_sp_btn_icon[1];
                ShowInfo(true);
                break;
            case 4:
                img_btn.overrideSprite = array_sp_btn[1];
                text_btn.text = "免费";
                img_btn_icon.overrideSprite = array_sp_btn_icon[2];
                ShowInfo(true);
                break;
        }
        img_btn_icon.SetNativeSize();
    }

    private void ShowInfo(bool isUnlock)
    {
        text_index.text = data.lv.ToString();
        text_skill_desc.text = isUnlock?SkillDesc():"解锁后可见";
        text_atk.text = isUnlock ? string.Format("攻击力：" + NumExpand.ToNum(data.atk).ToString()) : string.Format("攻击力：？？？");
        // Displayed attack speed is 100 divided by aspd, rounded; for example, an aspd of 0.5
        // shows 200.
        text_aspd.text = isUnlock? string.Format("攻速：" + (Mathf.Round(100.0f / data.aspd)).ToString()) :  string.Format("攻速：？？？");
        img_icon.overrideSprite = NormalSingleton<LoadMgr>.Instance.LoadDragonImg(this.data.lv);

        // Locked units are drawn as black silhouettes with their stats hidden.
        img_icon.color = isUnlock ? new Color(1, 1, 1) : new Color(0, 0, 0);
        img_icon.SetNativeSize();
        img_icon.transform.localScale = new Vector3(0.8f, 0.8f);

    }
    /// <summary>
    /// 技能描述
    /// </summary>
    /// <returns></returns>
    private string SkillDesc()
    {
        string str = "";
        // The skill kind selects the sentence and ratio fills the percentage; any other value
        // gives an empty description.
        switch (data.j)
        {
            case 1:
                str = string.Format("{0}%的几率减速目标1秒", data.ratio);
                break;
            case 2:
                str = string.Format("{0}%的几率对目标造成双倍伤害", data.ratio);
                break;
            case 3:
                str = string.Format("{0}%的几率眩晕目标1秒", data.ratio);
                break;
            default:
                str = "";
                break;
        }
        return str;
    }
    private int GetBtnState()
    {
        int state=0;
        // The store row is chosen by maxLv - 1, so it needs maxLv of at least 1 and a store list
        // at least that long.
        Cfg_store currentStore = NormalSingleton<ConfigDataMgr>.Instance.list_store[NormalSingleton<CellMgr>.Instance.maxLv - 1];
        // Levels above maxLv are locked; levels more than 8 below it are always coin purchases.
        if (data.lv>NormalSingleton<CellMgr>.Instance.maxLv)
        {
            state = 1;
        }
        else if (data.lv< NormalSingleton<CellMgr>.Instance.maxLv-8)
        {
            state = 2;
        }
        else
        {
            // Otherwise the gap to maxLv, 0 to 8, picks a config column; for example, maxLv 10 and
            // level 4 give a gap of 6 and use H_6.
            switch (NormalSingleton<CellMgr>.Instance.maxLv - data.lv )
            {
                case 0:
                    state =  currentStore.H;
                    break;
                case 1:
                    state = currentStore.H_1;
                    break;
                case 2:
                    state = currentStore.H_2;
                    break;
                case 3:
                    state = currentStore.H_3;
                    break;
                case 4:
                    state = currentStore.H_4;
                    break;
                case 5:
                    state = currentStore.H_5;
                    break;
                case 6:
                    state = currentStore.H_6;
                    break;
                case 7:
                    state = currentStore.H_7;
                    break;
                case 8:
                    state = currentStore.H_8;
                    break;
            }
        }
        return state;
    }


    private void OnDestroy()
    {
        RemoveEvent();
    }
}
