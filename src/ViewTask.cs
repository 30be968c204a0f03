/*
 * Task view that lists every task config the same way: a pooled TaskCell template goes to
 * ScrollViewController.Init with the task count and 190, then back to the pool, and initCell fills
 * each cell from list_task by index. Unlike the store, it never moves to a start index.
 */
using System;
using UnityEngine;

[BindPrefab("Prefab/View/Normal/ViewTask")]
public class ViewTask : ViewBase
{
    public Transform content;

    public ScrollViewController scrollView;
    public override void Enable()
    {
        initList();
    }

    void initList()
    {
        GameObject go = NormalSingleton<PoolMgr>.Instance.OutPool("TaskCell", content);
        scrollView.Init(go, NormalSingleton<ConfigDataMgr>.Instance.list_task.Count, 190, initCell);
        NormalSingleton<PoolMgr>.Instance.JoinPool(go, scrollView.transform);
    }

    void initCell(int index, GameObject go)
    {
        // The index comes from the scroll controller and is used directly on list_task.
        go.GetComponent<TaskCell>().InitData(NormalSingleton<ConfigDataMgr>.Instance.list_task[index]);
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
    }

    public override void InitUI()
    {
        scrollView = Util.Get("Scroll View").Trans.GetComponent<ScrollViewController>();
        content = Util.Get("Scroll View/Viewport/Content").Trans;
    }
}
