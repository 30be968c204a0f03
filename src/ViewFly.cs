/*
 * Offers a FlyMgr.AdSupply call for COST_FLY gems, or a "fly" reward ad. InitUI colors the gem
 * button yellow or gray from the gem balance at that moment. ClickGem either deducts the gems and
 * supplies, or shows a tip. The close button also sets FlyMgr.airCdTime to 100.
 */
using UnityEngine;
using UnityEngine.UI;
using static Util;

[BindPrefab("Prefab/View/Normal/ViewFly")]
public class ViewFly : ViewBase
{
    public override void InitUI()
    {
        Get("btn_gem/text_cost").Text.text = GameConst.COST_FLY.ToString();
        Get("text_desc").Text.text = string.Format("随机获得<color=#B40000><size=40>{0}</size></color>条龙", GameConst.COUNT_EGG_FLY_AD);
        Get("btn_gem").Img.overrideSprite = NormalSingleton<GoldMgr>.Instance.gem >= GameConst.COST_FLY ? NormalSingleton<LoadMgr>.Instance.LoadImage("UI/btn/yellow") : NormalSingleton<LoadMgr>.Instance.LoadImage("UI/btn/gray");
    }
    public override void InitBtn()
    {
        Get("btn_close").AddListener(ClickClose);
        Get("btn_gem").AddListener(ClickGem);
        Get("btn_ad").AddListener(ClickAd);
    }

    void ClickGem()
    {
        // The sprite from InitUI may be out of date, so the balance is checked again before
        // paying.
        if (NormalSingleton<GoldMgr>.Instance.gem>=GameConst.COST_FLY)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeGem(-GameConst.COST_FLY);
            MonoSingleton<FlyMgr>.Instance.AdSupply();
            Close();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("钻石不足");
        }
        
    }
    void ClickAd()
    {
        AdMgr.ShowRewardAd("fly");
        Close();
    }


    void AdCallback()
    {

    }

    void ClickClose()
    {
        MonoSingleton<FlyMgr>.Instance.airCdTime = 100;
        Close();
    }
}
