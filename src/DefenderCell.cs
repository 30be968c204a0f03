/*
 * Drives one grid cell whose DataCell.Lv encodes its state: below 0 is locked with the unlock
 * button shown, 0 is unlocked and empty, above 0 holds a defender of that level, and -2 is set
 * while an egg is pending. InitData loads the unlock cost for the cell's Index, builds the UI and
 * listens for the ChangeCell broadcast. Every cell receives that broadcast and acts only when the
 * Index matches. A box event spawns an egg, while a plain event re-levels, pools or creates the
 * Defender child.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[BindPrefab("Prefab/Pool/DefenderCell")]
public class DefenderCell : PoolBase
{
    public Sprite[] array_sp;
    Image img_land;
    Transform btn_unlock;
    Transform triggerCell;
    public DataCell data;
    private bool selected;
    Num cost;
    private void RegisterEvent()
    {
        EventCenter.AddListener<DataCell, bool>(EventType.ChangeCell, ChangeCell);
    }

    private void RemoveEvent()
    {
        EventCenter.RemoveListener<DataCell, bool>(EventType.ChangeCell, ChangeCell);
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    public void InitData(DataCell data)
    {
        RegisterEvent();
        this.data = data;
        // The cost comes from the unlockCell table row at this cell's Index.
        cost = ConfigDataMgr.Instance.list_unlockCell[data.Index].cost.ToNum();
        InitUI();
        RefreshShow();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void InitUI()
    {
        img_land = GetComponent<Image>();
        btn_unlock = Util.Get("btn_unlock").Trans;
        Util.Get("btn_unlock").AddListener(ClickUnlock);
        Util.Get("btn_unlock/text_cost").Text.text = cost.ToString();
        triggerCell = Util.Get("triggerCell").Trans;

        // triggerCell is shown only while the cell is empty (Lv 0).
        triggerCell.gameObject.SetActive(data.Lv == 0);
    }
    /// <summary>
    /// 刷新土地的表现
    /// </summary>
    private  void RefreshShow()
    {
        // Cells with Index below 3 use the even sprites of array_sp and the rest the odd ones: 4/5
        // locked, 0/1 empty or unselected, 2/3 selected.
        btn_unlock.gameObject.SetActive(data.Lv < 0);
        if (data.Lv < 0)
        {
            img_land.overrideSprite = data.Index < 3 ? array_sp[4] : array_sp[5];  
            return;
        }
        if (data.Lv == 0)
        {
            img_land.overrideSprite = data.Index < 3 ? array_sp[0] : array_sp[1];
            return;
        }

        if (selected)
        {
            img_land.overrideSprite = data.Index < 3 ? array_sp[2] : array_sp[3];
        }
        else
        {
            img_land.overrideSprite = data.Index < 3 ? array_sp[0] : array_sp[1];
        }
    }
    /// <summary>
    /// 点击解锁
    /// </summary>
    void ClickUnlock()
    {
        // GetOpposite negates cost, so ChangeCoin deducts it.
        if (GoldMgr.Instance.coin >= cost)
        {
            
            GoldMgr.Instance.ChangeCoin(cost.GetOpposite());
            // Lv 0 marks the cell unlocked and empty. RefreshShow then hides the button and swaps the
            // sprite; the cell's ChangeCell listener stays the one InitData registered.
            data = data.GetNewLvData(0);
            CellMgr.Instance.ChangeCell(data, false);
            RefreshShow();

        }
        else
        {
            UIMgr.Instance.ShowTip("金币不足", 40);
        }
    }

    void RefreshCellState(DataCell data)
    {
        triggerCell.gameObject.SetActive(data.Lv == 0);
    }

    void ChangeCell(DataCell data1, bool isbox)
    {
        if (data.Index == data1.Index)
        {
            // Box event: the cell is marked -2 and the egg carries data1. The egg's openBox later
            // passes data1 to CellMgr.ChangeCell as a plain change.
            if(isbox)
            {
                RefreshCellState(data1);
                data = data.GetNewLvData(-2);
                GeneratorEgg(data1);
            }
            else
            {
                // Plain event: the cell adopts data1's level, and ChangeCell(int) then brings the
                // Defender child in line with it.
                data = data.GetNewLvData(data1.Lv);
                RefreshCellState(data);
                ChangeCell(data.Lv);
            }           
        }
    }

    void ChangeCell(int lv)
    {
        data = data.GetNewLvData(lv);
        RefreshCellState(data);
        if (GetComponentInChildren<Defender>() != null)
        {
            // Level 0 means the cell is now empty, so the child goes back to the pool. Any other
            // level re-initialises it in place.
            if (lv == 0)
            {
                PoolMgr.Instance.JoinPool(transform.Find("Defender(Clone)").gameObject, transform.parent.parent);
            }
            else
            {
                transform.Find("Defender(Clone)").GetComponent<Defender>().InitData(data);
            }
        }
        else
        {
            LoadDefender();
        }
    }
    void LoadDefender(bool isbox = false)
    {
        // Nothing is spawned for an empty cell or one at -1.
        if (data.Lv == 0 || data.Lv == -1)
        {
            return;
        }

        var temp = PoolMgr.Instance.OutPool("Defender", transform);
        temp.transform.localScale = Vector3.one;
        temp.GetComponent<Defender>().InitData(data);
    }

    void GeneratorEgg(DataCell data)
    {
        var temp = PoolMgr.Instance.OutPool("DefenderEgg", transform);
        temp.transform.SetParent(transform);
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = Vector3.one;
        temp.GetComponent<DefenderEgg>().Init(data);




    }

    private void OnDestroy()
    {
        // Pairs with the listener that InitData registers.
        RemoveEvent();
    }


}
