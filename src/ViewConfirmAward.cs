/*
 * Confirmation dialog for a single reward, chosen by the caller through one of the setup methods
 * once the UI is built: coins (type 0), gems (type 1), or a level reward for a new hero that holds
 * both (type 2). InitUI shows visitors only the claim button and everyone else the ad and close
 * buttons. Claiming or closing pays the base amount once and leaves through OnClose, which runs
 * the caller's callback before closing. The ad button closes at once. The doubled payout comes
 * later from AdCallback when Ad_confirmAward is broadcast, using the type, coin and gem fields
 * still held.
 */
using UnityEngine;
using UnityEngine.UI;
using static Util;

[BindPrefab("Prefab/View/Normal/ViewConfirmAward")]
public class ViewConfirmAward : ViewBase
{
    Transform node;
    Image img_coin;
    Image img_gem;
    Image img_defender;
    Text text_award;
    Transform node_award2;
    Button btn_claim;
    Button btn_ad;
    Button btn_close;
    Image img_0, img_1, img_2, img_3;

    /// <summary>
    /// Selects what ClickClaim and AdCallback pay: 0 pays coins, 1 pays gems, and any other value
    /// pays both.
    /// </summary>
    int type;
    Num coin;
    int gem;
    Cfg_defender data;
    /// <summary>
    /// Optional action supplied by the setup methods, run by OnClose just before Close.
    /// </summary>
    CallBack callBack;
    public override void Init()
    {
    }

    public override void InitUI()
    {
        node = Get("node").Trans;
        img_coin = Get("node/img_coin").Img;
        img_gem = Get("node/img_gem").Img;
        img_defender = Get("node/img_defender").Img;
        text_award = Get("node/text_award").Text;
        node_award2 = Get("node/node_award2").Trans;
        btn_claim = Get("node/btn_claim").Btn;
        btn_ad = Get("node/btn_ad").Btn;
        btn_close = Get("node/btn_close").Btn;
        img_0 = Get("node/btn_close/img_0").Img;
        img_1 = Get("node/btn_close/img_1").Img;
        img_2 = Get("node/btn_close/img_2").Img;
        img_3 = Get("node/btn_close/img_3").Img;

        // Visitors get only btn_claim; other users get btn_ad and btn_close.
        btn_ad.gameObject.SetActive(!NormalSingleton<UserMgr>.Instance.IsVisitor);
        btn_claim.gameObject.SetActive(NormalSingleton<UserMgr>.Instance.IsVisitor);
        btn_close.gameObject.SetActive(!NormalSingleton<UserMgr>.Instance.IsVisitor);
    }

    public override void InitBtn()
    {
        Get("node/btn_ad").AddListener(ClickAd);
        Get("node/btn_close").AddListener(ClickClose);
        Get("node/btn_claim").AddListener(ClickClaim);

    }

    public void Init(Num coin, CallBack action = null)
    {
        type = 0;
        this.coin = coin;

        callBack = action;
        img_coin.gameObject.SetActive(true);
        img_gem.gameObject.SetActive(false);
        img_defender.gameObject.SetActive(false);
        text_award.text = "金币X" + coin.ToString();
        text_award.gameObject.SetActive(true);
        node_award2.gameObject.SetActive(false);
    }

    public void Init(int gem, CallBack action = null)
    {
        type = 1;
        this.gem = gem;

        callBack = action;
        img_coin.gameObject.SetActive(false);
        img_gem.gameObject.SetActive(true);
        img_defender.gameObject.SetActive(false);
        text_award.text = "钻石X" + gem.ToString();
        text_award.gameObject.SetActive(true);
        node_award2.gameObject.SetActive(false);
    }

    public void InitNewHero(CallBack action = null)
    {
        callBack = action;
        type = 2;

        // list_defender is read zero-based, so maxLv 5 gives row 4. GetAward then sets coin and
        // gem from that row's lv before the texts below use them.
        data = NormalSingleton<ConfigDataMgr>.Instance.list_defender[NormalSingleton<CellMgr>.Instance.maxLv - 1];
        GetAward();

        img_coin.gameObject.SetActive(false);
        img_gem.gameObject.SetActive(false);
        img_defender.gameObject.SetActive(true);
        img_defender.overrideSprite = NormalSingleton<LoadMgr>.Instance.LoadDragonImg(NormalSingleton<CellMgr>.Instance.maxLv);
        img_defender.SetNativeSize();

        Get("node/node_award2/text_lv").Text.text = "等级" + data.lv + "奖励";
        Get("node/node_award2/text_coin").Text.text = "x" + coin.ToString();
        Get("node/node_award2/text_gem").Text.text = "x" + gem;
        // When gem is 0 its text is hidden, and the coin text moves from x -51 to x 46.
        Get("node/node_award2/text_gem").Go.SetActive(gem != 0);
        Get("node/node_award2/text_coin").Trans.localPosition = gem == 0 ? new Vector3(46, 0, 0) : new Vector3(-51, 0, 0);
        text_award.gameObject.SetActive(false);
        node_award2.gameObject.SetActive(true);
    }

    void GetAward()
    {
        // Levels 2 to 4 have fixed coin amounts. Any other lv converts the cost in list_defender
        // row lv-4, so lv 7 reads row 3.
        switch (data.lv)
        {
            case 2:
                coin = new Num(114);
                break;
            case 3:
                coin = new Num(140);
                break;
            case 4:
                coin = new Num(150);
                break;
            default:
                coin = NumExpand.ToNum(NormalSingleton<ConfigDataMgr>.Instance.list_defender[data.lv - 4].cost, true);
                break;

        }
        // The gem amount comes from list_lv_award at zero-based row lv-1, so lv 3 reads row 2.
        gem = NormalSingleton<ConfigDataMgr>.Instance.list_lv_award[data.lv - 1].award;
    }



    void ClickAd()
    {
        // OnClose runs right after the ad is requested, so the callback fires and the view closes
        // before any ad result arrives.
        AdMgr.ShowRewardAd("confirmAward");
        OnClose();
    }
    /// <summary>
    /// Pays the base amount and closes, as the claim button does: type 0 coins, 1 gems and 2 both.
    /// </summary>
    void ClickClose()
    {
        ClickClaim();
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_confirmAward, AdCallback);
    }
    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_confirmAward, AdCallback);
    }
    void AdCallback()
    {
        // Pays twice the base amount; for example, gem 20 adds 40.
        if (type == 0)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeCoin(coin*2);
            NormalSingleton<UIMgr>.Instance.ShowAnimCoin();
        }
        else if (type == 1)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeGem(gem*2);
            NormalSingleton<UIMgr>.Instance.ShowAnimGem();
        }
        else
        {
            NormalSingleton<GoldMgr>.Instance.ChangeCoin(coin*2);
            NormalSingleton<UIMgr>.Instance.ShowAnimCoin();
            NormalSingleton<GoldMgr>.Instance.ChangeGem(gem*2);
            NormalSingleton<UIMgr>.Instance.ShowAnimGem();
        }
    }

    void ClickClaim()
    {
        if (type == 0)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeCoin(coin);
            NormalSingleton<UIMgr>.Instance.ShowAnimCoin();
        }
        else if (type == 1)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeGem(gem);
            NormalSingleton<UIMgr>.Instance.ShowAnimGem();
        }
        else
        {
            // Type 2, and any other value, pays both amounts.
            NormalSingleton<GoldMgr>.Instance.ChangeCoin(coin);
            NormalSingleton<UIMgr>.Instance.ShowAnimCoin();
            NormalSingleton<GoldMgr>.Instance.ChangeGem(gem);
            NormalSingleton<UIMgr>.Instance.ShowAnimGem();
        }
        OnClose();
    }


    void OnClose()
    {
        if (callBack != null)
        {
            callBack.Invoke();
        }
        Close();
    }
}
