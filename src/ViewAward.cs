/*
 * Prize panel with two states: node_1 holds the unopened prize and its open button, and node_2
 * shows the amount won and the balance. Each Enable calls RefreshShow with GameMgr.AwardViewType
 * to choose the state. Opening goes through ClickOpen, which either pays at once or shows a reward
 * ad. The ad's Ad_Gold event, registered in RegisterEvent, reaches AdCallback, which grants the
 * amount, swaps the panels and replays the tweens built once in Init. Gold is kept in hundredths
 * and divided by 100 for display.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using static Util;

[BindPrefab("Prefab/View/Normal/ViewAward")]
public class ViewAward : ViewBase
{
    Text text_tipad;
    Text text_yue;
    Text text_yuan;
    Text text_tip3;
    GameObject node_red1;
    GameObject node_red2;
    GameObject node_tip;
    /// <summary>
    /// Last amount paid by AdCallback, in hundredths of the displayed value.
    /// </summary>
    int reward;
    /// <summary>
    /// Layout position of the balance line, read once in InitUI so RefreshShow can move the line
    /// back after type 1 has shifted it to (0, 143).
    /// </summary>
    Vector3 pos_yue;
    Tweener t1, t2;
    public override void Init()
    {
        InitAnim();
    }
    private void InitAnim()
    {
        // Needs node_red1 and node_red2 from InitUI. t1 shrinks node_1 to zero, and t2 grows
        // node_2 to full size with an OutBack overshoot.
        t1 = node_red1.transform.DOScale(new Vector3(0, 0), 0.3f);
        t2 = node_red2.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        // Without auto-kill the tweens survive completion, so AdCallback can Restart them on every
        // opening. Pause keeps them from playing now, and SetUpdate(true) runs them on unscaled
        // time, so they still play with Time.timeScale at 0.
        t1.SetAutoKill(false);
        t1.Pause();
        t2.SetAutoKill(false);
        t2.Pause();
        t1.SetUpdate(true);
        t2.SetUpdate(true);
    }

    public override void Enable()
    {
        RefreshShow(MonoSingleton<GameMgr>.Instance.AwardViewType);
    }
    public override void InitBtn()
    {
        Get("node_1/btn_close").AddListener(Close);
        Get("node_2/btn_close").AddListener(Close);
        Get("node_1/btn_open").AddListener(ClickOpen);
        Get("node_2/btn_tix").AddListener(ClickTx);
        Get("node_tip_tix/btn_confirm").AddListener(ClickConfirm);
    }

    public override void InitUI()
    {
        node_red1 = Get("node_1").Go;
        node_red2 = Get("node_2").Go;
        text_tipad = Get("node_1/text_ad").Text;
        text_yue = Get("node_2/text_yue").Text;
        pos_yue = text_yue.transform.localPosition;
        text_yuan = Get("node_2/text_yuan").Text;
        text_tip3 = Get("node_2/text_tip3").Text;
        node_tip = Get("node_tip_tix").Go;
        Get("node_1/text_tip1").Text.text = string.Format("您获得了一个{0}{1}", CharSP.char_xianji, CharSP.char_hongba);
        Get("node_1/text_tip_bottom").Text.text = string.Format("游戏中击杀敌人有几率获得{0}", CharSP.char_hongba);
        Get("node_2/text_tip_bottom").Text.text = string.Format("游戏中击杀敌人有几率获得{0}", CharSP.char_hongba);
        Get("node_2/text_title").Text.text = string.Format("{0}{1}", CharSP.char_xianji, CharSP.char_hongba);
        Get("node_2/btn_tix").Text.text = CharSP.char_tixia;
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_Gold, AdCallback);
    }
    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Gold, AdCallback);
    }


    /// <summary>
    /// Type 0 shows the unopened prize, 1 shows only the balance, and 2 grants 50 and shows it. Any
    /// other value leaves the panels as they were. The amount, tip and balance lines are put back
    /// first, as type 1 moved them. AwardViewType is reset to 0 at the end, so the next opening
    /// shows the unopened prize unless a caller sets it again.
    /// </summary>
    public void RefreshShow(int type)
    {
        text_tipad.gameObject.SetActive(NormalSingleton<DailyMgr>.Instance.Count_redAd_sum > 0);
        text_yuan.gameObject.SetActive(true);
        text_tip3.gameObject.SetActive(true);
        text_yue.transform.localPosition = pos_yue;
        // Gold is in hundredths, so 1250 shows as 12.5.
        text_yue.text = string.Format("余额:{0}{1}", NormalSingleton<GoldMgr>.Instance.gold / 100f, CharSP.char_yuan);
        switch (type)
        {
            case 0:
                node_red2.SetActive(false);
                node_red1.SetActive(true);
                node_red1.transform.localScale = Vector3.one;
                break;
            case 1:
                node_red1.SetActive(false);
                node_red2.SetActive(true);
                node_red2.transform.localScale = Vector3.one;
                text_yuan.gameObject.SetActive(false);
                text_tip3.gameObject.SetActive(false);
                text_yue.transform.localPosition = new Vector3(0, 143);
                break;
            case 2:
                node_red1.SetActive(false);
                node_red2.SetActive(true);
                node_red2.transform.localScale = Vector3.one;
                // Adds 50 hundredths, the 0.5 written next, then reads the balance again so the
                // new total shows.
                NormalSingleton<GoldMgr>.Instance.ChangeGold(50);
                text_yuan.text = string.Format("0.5{1}", reward / 100f, CharSP.char_yuan);
                text_yue.text = string.Format("余额:{0}{1}", NormalSingleton<GoldMgr>.Instance.gold / 100f, CharSP.char_yuan);
                break;
        }
        MonoSingleton<GameMgr>.Instance.AwardViewType = 0;
    }


    void AdCallback()
    {
        // t2 animates from the current scale, so the scale is set to zero first and node_2 grows
        // from nothing.
        node_red2.transform.localScale = Vector3.zero;
        node_red1.SetActive(false);
        node_red2.SetActive(true);
        t1.Restart(true);
        t2.Restart(true);
        // GoldMgr picks the amount from the red ad count, and it is added before the texts read
        // the new balance.
        reward = NormalSingleton<GoldMgr>.Instance.GetRewardByRedadCount();
        NormalSingleton<GoldMgr>.Instance.ChangeGold(reward);
        // With customRed at 0 the daily red ad count advances; otherwise only customRed is cleared
        // and the count stays as it was.
        if (NormalSingleton<GoldMgr>.Instance.customRed == 0)
        {
            NormalSingleton<DailyMgr>.Instance.ChangeRedAdCount();
        }
        else
        {
            NormalSingleton<GoldMgr>.Instance.customRed = 0;
        }
        text_yuan.text = string.Format("{0}{1}", reward / 100f, CharSP.char_yuan);
        text_yue.text = string.Format("余额:{0}{1}", NormalSingleton<GoldMgr>.Instance.gold / 100f, CharSP.char_yuan);
    }
    public void ClickOpen()
    {
        // With Count_redAd_sum at 0 the prize is paid without an ad. This matches RefreshShow,
        // which hides the ad hint in that case.
        if (NormalSingleton<DailyMgr>.Instance.Count_redAd_sum == 0)
        {
            AdCallback();
            return;
        }
        AdMgr.ShowRewardAd("gold");
    }

    public void ClickTx()
    {
        Close();
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewGold", true);
    }

    public void ClickConfirm()
    {
        node_tip.SetActive(false);
    }
}
