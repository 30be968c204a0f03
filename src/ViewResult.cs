/*
 * Battle result view driven by GameMgr.ResultType. Types 0 and 2 play the success sound and count
 * task 2, while 1 and 3 play the fail sound. Types 0 and 1 show the normal node and close on their
 * own; 2 and 3 show the boss node and its buttons. Only type 2 rolls a coin award in Enable, which
 * is paid once through continue or tripled through the Ad_Result event. Every exit goes through
 * the private Close, which asks for a monster respawn and returns to the previous view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[BindPrefab("Prefab/View/Normal/ViewResult")]
public class ViewResult : ViewBase
{
    Transform node_Normal;

    Transform node_Boss;

    Image img_NS;

    Image img_NF;

    Image img_light1;

    Transform node_title;

    Image img_light2;

    Image img_BS;

    Image img_BF;

    Text text_award;

    Button btn_continue;

    Button btn_ad;

    Num award;

    int resultType;

    #region 事件
    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_Result, AdCallback);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Result, AdCallback);
    }
    #endregion

    #region 界面
    public override void Enable()
    {
        resultType = MonoSingleton<GameMgr>.Instance.ResultType;

        if (resultType == 2)//Boss死亡
        {
            // Scales the boss award by a random factor from 0.8 to 1.2, so 1000 becomes 800 to
            // 1200.
            award = NumExpand.ToNum(MonoSingleton<MonsterGenerator>.Instance.Boss.award, true) * UnityEngine.Random.Range(0.8f, 1.2f);
        }

        if (resultType == 0 || resultType == 2)
        {
            MonoSingleton<AudioMgr>.Instance.PlayAudio("success");
            NormalSingleton<DailyMgr>.Instance.ChangeTaskCount(2);
        }
        else
        {
            MonoSingleton<AudioMgr>.Instance.PlayAudio("fail");
        }

        RefreshUI();

        NormalClose();
    }

    /// <summary>
    /// 普通关闭
    /// </summary>
    void NormalClose()
    {
        // Normal results close after 2 seconds with no input, while boss results wait for a
        // button.
        if (resultType == 0 || resultType == 1)
        {
            this.Invoke("Close", 2);
        }
    }

    void RefreshUI()
    {
        node_Normal.gameObject.SetActive(resultType == 0 || resultType == 1);

        node_Boss.gameObject.SetActive(resultType == 2 || resultType == 3);

        img_NS.gameObject.SetActive(resultType == 0);

        img_NF.gameObject.SetActive(resultType == 1);

        img_BS.gameObject.SetActive(resultType == 2);

        img_BF.gameObject.SetActive(resultType == 3);

        // The ad button shows only on boss results for non-visitors. The title and continue button
        // switch between a visitor layout and a non-visitor one, and on a non-visitor boss win
        // continue moves left to sit beside the ad button.
        btn_ad.gameObject.SetActive((resultType == 2 || resultType == 3) && !NormalSingleton<UserMgr>.Instance.IsVisitor);

        node_title.localPosition = NormalSingleton<UserMgr>.Instance.IsVisitor ? new Vector3(0, 210) : new Vector3(0, 360);
        btn_continue.transform.localPosition = NormalSingleton<UserMgr>.Instance.IsVisitor ? new Vector3(0, -213) : (resultType == 2 ? new Vector3(-160, -513) : new Vector3(0, -513));
        text_award.gameObject.SetActive(resultType == 2);

        if (resultType == 2)
        {
            text_award.text = award.ToString();
        }
    }

    public override void InitUI()
    {
        node_Normal = Util.Get("node_Normal").Trans;

        node_Boss = Util.Get("node_Boss").Trans;

        img_NS = Util.Get("node_Normal/img_NS").Img;

        img_NF = Util.Get("node_Normal/img_NF").Img;

        img_light1 = Util.Get("node_Normal/img_light1").Img;

        node_title = Util.Get("node_Boss/node_title").Trans;

        img_light2 = Util.Get("node_Boss/node_title/img_light2").Img;

        img_BS = Util.Get("node_Boss/node_title/img_BS").Img;

        img_BF = Util.Get("node_Boss/node_title/img_BF").Img;

        text_award = Util.Get("node_Boss/node_title/text_award").Text;

        btn_continue = Util.Get("node_Boss/btn_continue").Btn;

        btn_ad = Util.Get("node_Boss/btn_ad").Btn;

        // Incremental loops add another -180 degrees every 20 seconds with linear ease, so both
        // lights spin forever.
        img_light1.transform.DOLocalRotate(new Vector3(0, 0, -180), 20, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        img_light2.transform.DOLocalRotate(new Vector3(0, 0, -180), 20, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
    }

    public override void InitBtn()
    {
        btn_continue.onClick.AddListener(ClickContinue);

        btn_ad.onClick.AddListener(ClickAd);
    }

    void ClickContinue()
    {
        if (resultType == 2)
        {
            // Only boss wins pay out. The award rolled in Enable is paid once here, or three times
            // its value in AdCallback instead.
            NormalSingleton<GoldMgr>.Instance.ChangeCoin(award);
        }

        Close();
    }

    void ClickAd()
    {
        AdMgr.ShowRewardAd("result");
    }

    void AdCallback()
    {
        if (resultType == 2)
        {
            NormalSingleton<GoldMgr>.Instance.ChangeCoin(award*3);
        }

        Close();
    }

    void Close()
    {
        // Tells listeners to respawn monsters, with 2 as the argument, before UIMgr.Back leaves
        // this view.
        EventCenter.Broadcast(EventType.Game_ReSpawnMonster, 2);
        NormalSingleton<UIMgr>.Instance.Back();
    }
    #endregion
}
