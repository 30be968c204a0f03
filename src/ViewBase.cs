/*
 * Base class for UI views, with empty override hooks. Show calls Enable, brings the view to the
 * front and activates it. Hide deactivates it. Destroying the view calls RemoveEvent, and Close
 * goes back through UIMgr.
 */
using UnityEngine;

public abstract class ViewBase : MonoBehaviour, IView
{
    public virtual void Init()
    {
        //留给子类重写
    }

    public virtual void InitUI()
    {
        //留给子类重写
    }
    public virtual void InitBtn()
    {
        //留给子类重写
    }
    public virtual void Enable() 
    {
        //留给子类重写
    }

    public virtual void Show()
    {
        // Enable runs before activation, so subclasses can update their state before the view's
        // object becomes active again.
        Enable();

        // Making it the last sibling draws the view above the other views under the same parent.
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
    }
    public virtual void Hide() 
    {
        //留给子类重写

        gameObject.SetActive(false);
    }

    public virtual void RegisterEvent()
    {
        //留给子类重写
    }

    public virtual void RemoveEvent()
    {
        //留给子类重写
    }


    private void OnDestroy()
    {
        // Subclasses that register listeners in RegisterEvent should remove them in RemoveEvent,
        // which runs here.
        RemoveEvent();

    }

    /// <summary>
    /// 父类提供关闭界面的方法 :子类需要关闭界面时 调用该方法即可
    /// </summary>
    protected void Close()
    {
        NormalSingleton<UIMgr>.Instance.Back();
    }

    private UIUtil _util;
    protected UIUtil Util
    {
        get
        {
            if (_util == null)
            {
                // The UIUtil component is added only on first access and reused afterwards.
                _util = gameObject.AddComponent<UIUtil>();
                _util.Init();
            }
            return _util;
        }
    }

}
