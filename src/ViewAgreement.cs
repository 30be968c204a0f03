/*
 * Agreement view: two buttons open external pages in the browser, agree closes the view through
 * UIMgr.Back, and cancel quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefab("Prefab/View/Normal/ViewAgreement")]
public class ViewAgreement : ViewBase
{

    public override void InitBtn()
    {
        // Buttons are found by child path under the view, so these paths must match the prefab.
        Util.Get("img_word/btn_xieyi").AddListener(ClickXieyi);
        Util.Get("img_word/btn_yinsi").AddListener(ClickYinsi);
        Util.Get("btn_agree").AddListener(ClickContinue);
        Util.Get("btn_cancel").AddListener(ClickCancel);
    }
    private void ClickXieyi()
    {
        Application.OpenURL("https://docs.example/game/terms.html");
    }

    private void ClickYinsi()
    {
        Application.OpenURL("https://docs.example/game/policy.html");
    }

    private void ClickContinue()
    {
        NormalSingleton<UIMgr>.Instance.Back();
    }

    private void ClickCancel()
    {
        Application.Quit();
    }
}
