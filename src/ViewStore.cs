/*
 * Store view that lists every defender config in a pooled scroll view. A StoreCell template is
 * taken from the pool and given to ScrollViewController.Init with the list count, 190 and
 * initCell, then returned to the pool. The controller calls initCell to fill each cell by index.
 */
using UnityEngine;

[BindPrefab("Prefab/View/Normal/ViewStore")]
public class ViewStore : ViewBase
{
    public Transform content;

    public ScrollViewController scrollView;
    public override void Enable()
    {
        initList();
    }

    void initList()
    {
        GameObject go = NormalSingleton<PoolMgr>.Instance.OutPool("StoreCell", content);
        scrollView.Init(go, NormalSingleton<ConfigDataMgr>.Instance.list_defender.Count, 190, initCell);
        NormalSingleton<PoolMgr>.Instance.JoinPool(go, scrollView.transform);

        // From maxLv 5 upward, the list moves to index maxLv-5, so maxLv 8 gives index 3; lower
        // levels stay at the top.
        if (NormalSingleton<CellMgr>.Instance.maxLv >= 5)
        {
            scrollView.MoveToIndex(NormalSingleton<CellMgr>.Instance.maxLv - 5);
        }
    }

    void initCell(int index, GameObject go)
    {
        go.GetComponent<StoreCell>().InitData(NormalSingleton<ConfigDataMgr>.Instance.list_defender[index]);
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
