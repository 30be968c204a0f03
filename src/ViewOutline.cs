/*
 * Offline-reward view that shows DailyMgr.Coin_outline and counts task 3 when initialised; the ad
 * button closes it and shows a rewarded ad tagged "outline".
 */
using UnityEngine;

[BindPrefab("Prefab/View/Normal/ViewOutline")]
public class ViewOutline : ViewBase
{
    public override void Init()
    {
        NormalSingleton<DailyMgr>.Instance.ChangeTaskCount(3);
    }

    public override void InitUI()
    {
        Util.Get("text_award").Text.text = NormalSingleton<DailyMgr>.Instance.Coin_outline.ToString();
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
        Util.Get("btn_ad").AddListener(ClickAd);
    }

    void ClickAd()
    {
        Close();
        AdMgr.ShowRewardAd("outline");
    }

    void OnClose()
    {
        Close();
        ViewConfirmAward viewConfirmAward = NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewConfirmAward") as ViewConfirmAward;
        // Offers the same coin amount in a confirm dialog whose callback resets the offline time
        // and coin through DailyMgr.
        viewConfirmAward.Init(NormalSingleton<DailyMgr>.Instance.Coin_outline, () => { NormalSingleton<DailyMgr>.Instance.ResetOutlineTimeAndCoin(); });
    }
}
