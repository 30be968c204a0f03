/*
 * Implements drag-and-drop for a unit icon, resolving the drop as a move to an empty cell, a
 * merge, a swap or a sale. OnBeginDrag records the icon's slot and its DataCell, then lifts the
 * icon under a shared top-level parent. OnDrag makes the icon follow the pointer. OnEndDrag passes
 * the final pointer event to OnPointerEnter, which reads the tag of the object under the pointer
 * and writes the new levels through CellMgr.ChangeCell. Each drop path first returns the icon to
 * its recorded slot through SetOriginalPos.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoveItem : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler,IPointerEnterHandler
{
    #region 变量区
    /// <summary>
    /// Set at the start of every drag and used by SetOriginalPos to put the icon back, so it must
    /// be recorded before the icon is reparented.
    /// </summary>
    private Transform originalSlot;//记录原始卡槽
    /// <summary>
    /// Found by the "moveParent" tag in Start; the icon is moved under it while dragged so it
    /// renders above the grid.
    /// </summary>
    private GameObject parent;//移动物体的父物体，一般先加到Canvas下
    private GameObject item;//自己
    private float x_item;//自己的宽度
    private float y_item;//自己的高度
    private Vector2 itemSize;//自己的大小
    /// <summary>
    /// OnPointerEnter only acts while this is true; it is set after the guide check in OnBeginDrag
    /// and cleared at the end of OnEndDrag.
    /// </summary>
    private bool isDragging;//是否是正在拖拽中
    private bool isGuideIndex3Move;//是否是引导三的拖拽
    private CanvasGroup itemCanvasGroup;

    public string otherTag;

    DataCell curData;
    #endregion
    void Start()
    {
        itemCanvasGroup = this.GetComponent<CanvasGroup>();
        item = this.transform.gameObject;
        // The Image's pixel-adjusted size is captured once here and reapplied in OnBeginDrag, so
        // the icon keeps its cell size under the new parent.
        x_item = item.GetComponent<Image>().GetPixelAdjustedRect().width;

        y_item = item.GetComponent<Image>().GetPixelAdjustedRect().height;

        parent = GameObject.FindGameObjectWithTag("moveParent");
    }

    /// <summary>
    /// 进入到哪里了
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // A raycast depth of 0 during a drag sends the icon straight back to its slot without
        // changing any data.
        if (eventData.pointerCurrentRaycast.depth == 0&&isDragging)
        {
            SetOriginalPos(this.gameObject);
            Debug.Log("返回");
            return;
        }
        // The tag of the object under the pointer decides the outcome: "cell" means an empty slot,
        // "defender" an occupied one and "delete" the sell area.
        otherTag =eventData.pointerCurrentRaycast.gameObject.tag;
        GameObject otherDefender = eventData.pointerCurrentRaycast.gameObject;
        if (otherTag!=null&&isDragging)
        {
            SetOriginalPos(this.gameObject);
            if (otherTag=="cell"||otherTag=="defender")
            {
                // The target's DataCell is read from the DefenderCell on the hit object or one of
                // its parents.
                DataCell otherData = otherDefender.GetComponentInParent<DefenderCell>().data;
                //交换位置
                if (otherTag=="cell")//空位置
                {
                    if (GuideMgr.Index_guide==4)
                    {
                        EventCenter.Broadcast(EventType.ChangeGuideIndex);
                    }
                    //当前位置设置为对方的数据，自己的位置设置为0
                    Debug.Log("空");
                    // The target takes the dragged level and the source becomes level 0; for
                    // example, dragging level 3 onto an empty cell leaves 3 there and 0 in the old
                    // slot.
                    NormalSingleton<CellMgr>.Instance.ChangeCell(otherData.GetNewLvData(curData.Lv));
                    NormalSingleton<CellMgr>.Instance.ChangeCell(curData.GetNewLvData(0));
                    return;
                }
                if (otherTag == "defender")
                {
                    // Equal levels merge: two level 3 units give a level 4 target and an emptied
                    // source, plus the merge animation, sound and a daily task increment.
                    if (curData.Lv==otherData.Lv)
                    {
                        if (GuideMgr.Index_guide == 3)
                        {
                            EventCenter.Broadcast(EventType.ChangeGuideIndex);
                        }
                        
                        Debug.Log("合成");
                        NormalSingleton<CellMgr>.Instance.ChangeCell(otherData.GetNewLvData(otherData.Lv + 1));
                        otherDefender.GetComponentInChildren<Defender>().PlayHeChengAnim();
                        NormalSingleton<CellMgr>.Instance.ChangeCell(curData.GetNewLvData(0));

                        MonoSingleton<AudioMgr>.Instance.PlayAudio("hecheng");
                        NormalSingleton<DailyMgr>.Instance.ChangeTaskCount(1);
                        return;

                    }
                    Debug.Log("交换");
                    NormalSingleton<CellMgr>.Instance.ChangeCell(otherData.GetNewLvData(curData.Lv));
                    // Unequal levels swap: dragging level 3 onto level 5 leaves 3 on the target
                    // and 5 in the source slot.
                    NormalSingleton<CellMgr>.Instance.ChangeCell(curData.GetNewLvData(otherData.Lv));
                    return;
                }
                
            }
            else if (otherTag == "delete")
            {
                // A unit at CellMgr.maxLv cannot be sold; the tip is shown and the data is left
                // unchanged.
                if (curData.Lv==NormalSingleton<CellMgr>.Instance.maxLv)
                {
                    NormalSingleton<UIMgr>.Instance.ShowTip("最高等级的萌龙可不想被卖掉");
                    return;
                }
                MonoSingleton<AudioMgr>.Instance.PlayAudio("delete");
                NormalSingleton<CellMgr>.Instance.ChangeCell(curData.GetNewLvData(0));
                //卖出动画
                EventCenter.Broadcast(EventType.Game_ShowDeleteAnim);
                return;
            }
            else
            {
                Debug.Log("放回原位1");
                return;
            }

        }
    }

    /// <summary>
    /// 设置为原始父物体
    /// </summary>
    /// <param name="gameobject"></param>
    public void SetOriginalPos(GameObject gameobject)
    {
        // The icon is reparented to its recorded slot, centred on it, and made raycast-blocking
        // again.
        gameobject.transform.SetParent(originalSlot);
        gameobject.GetComponent<RectTransform>().localPosition = Vector3.zero;
        itemCanvasGroup.blocksRaycasts = true;
    }
    #region 拖拽状态相关
    public void OnBeginDrag(PointerEventData eventData)
    {
        originalSlot = GetComponent<Transform>().parent;
        curData = this.gameObject.GetComponent<Defender>().dataCell;
        // During the early guide steps on a first login, the unit at index 0 cannot be dragged;
        // returning here leaves isDragging false.
        if (GuideMgr.Index_guide <= 3 && curData.Index == 0 && NormalSingleton<UserMgr>.Instance.IsFirstLogin)
        {
            return;
        }
        isDragging = true;
        //显示item的射线
        itemCanvasGroup.blocksRaycasts = true;
        //拖拽的时候设置父物体
        item.transform.SetParent(parent.transform, false);

        this.gameObject.GetComponent<Defender>().changeDragState(true);

        item.transform.SetAsLastSibling();//设置到最顶层
        //设置item为同cell一样的大小
        item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, x_item);
        item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, y_item);
    }

    /// <summary>
    /// 拖拽中
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        if (GuideMgr.Index_guide <= 3 && curData.Index == 0 && NormalSingleton<UserMgr>.Instance.IsFirstLogin)
        {
            return;
        }

        // Turning off raycast blocking lets the pointer raycast reach the cell or unit underneath,
        // which OnPointerEnter later reads.
        itemCanvasGroup.blocksRaycasts = false;
        DragPos(eventData);
    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {

        // The drop is resolved before isDragging is cleared, because OnPointerEnter ignores the
        // event once dragging is false.
        OnPointerEnter(eventData);

        this.gameObject.GetComponent<Defender>().changeDragState(false);

        MonoSingleton<FlyMgr>.Instance.CheckQueue_fly();
        itemCanvasGroup.blocksRaycasts = true;
        isDragging = false;
    }
    #endregion
    #region 拖拽item的功能代码区
    /// <summary>
    /// 拖拽物体
    /// </summary>
    /// <param name="eventData"></param>
    private void DragPos(PointerEventData eventData)
    {
        RectTransform rect = item.GetComponent<RectTransform>();
        Vector3 worldPos;
        // Converts the screen point onto the plane of the icon's RectTransform, and moves the icon
        // only when the point falls on that plane.
        bool isRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(item.transform as RectTransform, eventData.position, eventData.pressEventCamera, out worldPos);
        if (isRect)
        {
            rect.position = worldPos;
        }
    }
    #endregion

}
