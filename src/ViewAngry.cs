/*
 * Offers a timed buff for a gem cost or a rewarded ad. The button greys out when the player lacks
 * enough gems.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefab("Prefab/View/Normal/ViewAngry")]
public class ViewAngry : ViewBase
{
    private Text text_cost;
    public override void Init()
    {
    }
    public override void Enable()
    {
    }

    public override void InitUI()
    {
        Util.Get("btn_gem/text_cost").Text.text = GameConst.COST_BUFF.ToString();
        // Yellow when the gem balance covers GameConst.COST_BUFF, grey otherwise; this is only set
        // in InitUI, so it does not update on later balance changes.
        Util.Get("btn_gem").Img.overrideSprite = NormalSingleton<GoldMgr>.Instance.gem >= GameConst.COST_BUFF ? NormalSingleton<LoadMgr>.Instance.LoadImage("UI/btn/yellow") : NormalSingleton<LoadMgr>.Instance.LoadImage("UI/btn/gray");
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
        Util.Get("btn_gem").AddListener(ClickGem);
        Util.Get("btn_ad").AddListener(ClickAd);
    }

    /// <summary>
    /// 钻石节点点击
    /// </summary>
    private void ClickGem()
    {
        // Gems are only deducted and the buff extended when the balance covers the cost; otherwise
        // a tip is shown and the view stays open.
        if (NormalSingleton<GoldMgr>.Instance.gem>=GameConst.COST_BUFF)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeGem(-GameConst.COST_BUFF);
            MonoSingleton<GameMgr>.Instance.ChangeBuffTime();
            Close();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("钻石不足");
        }
    }

    /// <summary>
    /// 看视频节点点击
    /// </summary>
    private void ClickAd()
    {
        // The view closes right after the ad is requested; the reward is handled elsewhere under
        // the "angry" key.
        AdMgr.ShowRewardAd("angry");
        Close();
    }
}
