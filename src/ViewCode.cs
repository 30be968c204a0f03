/*
 * Static panel whose only button, btn_close, closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using static Util;

[BindPrefab("Prefab/View/Normal/ViewCode")]
public class ViewCode : ViewBase
{
    public override void InitBtn()
    {
        Get("btn_close").AddListener(Close);
    }
}
