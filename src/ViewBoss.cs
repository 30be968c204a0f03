using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Util;

[BindPrefab("Prefab/View/Normal/ViewBoss")]
public class ViewBoss : ViewBase
{
    Transform node_red;
    Sequence seq;
    /// <summary>
    /// Warning screen that plays the danger sound, flashes img_red while it is open and closes itself
    /// after 3 seconds. Alpha is reset because the last closing faded it to 0.
    /// </summary>
    public override void Enable()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("danger", 1, false);
        Invoke("OnClose", 3);
        transform.GetComponent<CanvasGroup>().alpha = 1;
        Get("img_red").Img.color=new Color(1, 1, 1, 1);
        Get("img_red").Img.DOColor(new Color(1, 1, 1, 0), 0.5f).SetEase(Ease.InExpo).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }

    private void OnClose()
    {
        // The monster respawn and Back run only after the fade ends. SetUpdate(true) keeps the
        // fade running at timeScale 0.
        transform.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            // The endless flash stops with the view; Enable starts it again.
            Get("img_red").Img.DOKill();
            // 触发刷怪
            EventCenter.Broadcast(EventType.Game_ReSpawnMonster, 1);
            // 关闭页面
            NormalSingleton<UIMgr>.Instance.Back();
        }).SetUpdate(true);
    }
}
