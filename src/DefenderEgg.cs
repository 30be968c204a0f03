using UnityEngine;
using DG.Tweening;

public class DefenderEgg : PoolBase
{
    public Transform dragonNode;
    public DragonBones.UnityArmatureComponent dragon;
    DataCell data;
    bool isopen;
    public void Init(DataCell data)
    {
        isopen = false;
        this.data = data;
        // The egg opens itself after 3 s if nobody taps it. A reused egg first drops the timers left
        // from its last cell.
        CancelInvoke();
        Invoke("onClick",3);
        dragonNode.localPosition = new Vector3(0,90f);
        dragonNode.DOLocalMoveY(0, 0.3f);
        Util.Self.AddListener(onClick);
    }

    /// <summary>
    /// 按钮
    /// </summary>
    public void onClick()
    {
        Invoke("openBox", 0.5f);
    }
    private void openBox()
    {
        // isopen stops the tap and the timer from both hatching the same egg.
        if (!isopen)
        {
            isopen = true;
            CellMgr.Instance.ChangeCell(data, false);
            PoolMgr.Instance.JoinPool(gameObject, FlyMgr.Instance.transform);
        }
    }
}
