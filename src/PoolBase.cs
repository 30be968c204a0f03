/*
 * Provides empty Init and Enable hooks for pooled objects, plus a UIUtil helper that is added to
 * the object and initialised on first access.
 */
using UnityEngine;

public class PoolBase : MonoBehaviour
{
    public virtual void Init()
    {
        //留给子类重写
    }
    /// <summary>
    /// 每次出栈时必执行的操作
    /// </summary>
    public virtual void Enable()
    {
        //留给子类重写
    }


    private UIUtil _util;
    /// <summary>
    /// 工具
    /// </summary>
    protected UIUtil Util
    {
        get
        {
            if (_util == null)
            {
                _util = gameObject.AddComponent<UIUtil>();
                _util.Init();
            }
            return _util;
        }
    }
}
