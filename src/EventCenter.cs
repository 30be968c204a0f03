/*
 * Static publish/subscribe hub keyed by EventType, in which each event holds one combined
 * delegate. Every add, remove and broadcast checks that the delegate type matches the number and
 * types of the arguments. Adding a listener validates or creates the entry, then combines the
 * callback in; removing validates, subtracts, and deletes the entry once no callback is left.
 * Broadcasting an event with no entry does nothing, while a type mismatch throws. The table is
 * static and outlives any scene object, so components remove their listeners when destroyed, as
 * FlyMgr does in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventCenter
{
    //事件表，以事件类型作为键，事件类型可以枚举值的形式设置
    private static Dictionary<EventType, Delegate> m_EventTable = new Dictionary<EventType, Delegate>();

    //自动检测事件添加是否正确
    private static void OnListenerAdding(EventType eventType, Delegate callBack)
    {
        // A new key gets a null placeholder so the cast-and-combine in AddListener has an entry to
        // read; combining null with a callback yields the callback.
        if (!m_EventTable.ContainsKey(eventType))
        {
            //添加事件
            m_EventTable.Add(eventType, null);
        }

        Delegate d = m_EventTable[eventType];
        // The first listener fixes the signature: after a CallBack<int> is added, adding a
        // CallBack<string> for the same event throws here.
        if (d != null && d.GetType() != callBack.GetType())
        {
            //如果委托不为空则查找该委托类型是否会发生混乱
            throw new Exception(string.Format("尝试为事件{0}添加不同类型的委托，当前事件所对应的委托是{1}，要添加的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
        }
    }

    //自动检测事件移除是否正确
    private static void OnListenerRemoving(EventType eventType, Delegate callBack)
    {
        // Removing from an unknown event, from an empty entry, or with a different delegate type
        // throws instead of being ignored.
        if (m_EventTable.ContainsKey(eventType))
        {
            Delegate d = m_EventTable[eventType];
            if (d == null)
            {
                throw new Exception(string.Format("移除监听错误：事件{0}没有对应的委托", eventType));
            }
            else if (d.GetType() != callBack.GetType())
            {
                throw new Exception(string.Format("移除监听错误：尝试为事件{0}移除不同类型的委托，当前委托类型为{1}，要移除的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
            }
        }
        else
        {
            throw new Exception(string.Format("移除监听错误：没有事件码{0}", eventType));
        }
    }

    //判断移除后事件是否还存在委托，不存在则删除该事件
    private static void OnListenerRemoved(EventType eventType)
    {
        // Dropping empty entries makes Broadcast's lookup miss quietly instead of reaching a null
        // delegate and throwing the type error.
        if (m_EventTable[eventType] == null)
        {
            m_EventTable.Remove(eventType);
        }
    }

    //无参事件添加事件，仅CallBack，无返回值
    public static void AddListener(EventType eventType, CallBack callBack)
    {
        OnListenerAdding(eventType, callBack);
        // Delegate addition appends to the invocation list, so a callback added twice runs twice
        // per broadcast.
        m_EventTable[eventType] = (CallBack)m_EventTable[eventType] + callBack;
    }

    //单参数事件添加事件，CallBack<T>，无返回值
    public static void AddListener<T>(EventType eventType, CallBack<T> callBack)
    {
        OnListenerAdding(eventType, callBack);
        // Same pattern as the no-argument version; OnListenerAdding has just ensured the entry
        // exists with this exact type, so the cast holds.
        m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] + callBack;
    }

    //双参数事件添加事件，CallBack<T,X>，无返回值
    public static void AddListener<T, X>(EventType eventType, CallBack<T, X> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X>)m_EventTable[eventType] + callBack;
    }

    //三参数事件添加事件，CallBack<T,X,Y>，无返回值
    public static void AddListener<T, X, Y>(EventType eventType, CallBack<T, X, Y> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y>)m_EventTable[eventType] + callBack;
    }

    //四参数事件添加事件，CallBack<T,X,Y,Z>，无返回值
    public static void AddListener<T, X, Y, Z>(EventType eventType, CallBack<T, X, Y, Z> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z>)m_EventTable[eventType] + callBack;
    }

    //五参数事件添加事件，CallBack<T,X,Y,Z,W>，无返回值
    public static void AddListener<T, X, Y, Z, W>(EventType eventType, CallBack<T, X, Y, Z, W> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z, W>)m_EventTable[eventType] + callBack;
    }




    //无参事件移除事件，仅CallBack，无返回值
    public static void RemoveListener(EventType eventType, CallBack callBack)
    {
        // Validation runs before subtraction, so an invalid removal throws without changing the
        // table.
        OnListenerRemoving(eventType, callBack);
        // Subtraction removes the last matching occurrence; a callback that was never added leaves
        // the delegate unchanged and raises no error.
        m_EventTable[eventType] = (CallBack)m_EventTable[eventType] - callBack;
        // Checked after every removal, so the departure of the last listener removes the key
        // entirely.
        OnListenerRemoved(eventType);
    }

    //单参数事件移除事件，CallBack<T>，无返回值
    public static void RemoveListener<T>(EventType eventType, CallBack<T> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }

    //双参数事件移除事件，CallBack<T,X>，无返回值
    public static void RemoveListener<T, X>(EventType eventType, CallBack<T, X> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }

    //三参数事件移除事件，CallBack<T,X,Y>，无返回值
    public static void RemoveListener<T, X, Y>(EventType eventType, CallBack<T, X, Y> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }

    //四参数事件移除事件，CallBack<T,X,Y,Z>，无返回值
    public static void RemoveListener<T, X, Y, Z>(EventType eventType, CallBack<T, X, Y, Z> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }

    //五参数事件移除事件，CallBack<T,X,Y,Z,W>，无返回值
    public static void RemoveListener<T, X, Y, Z, W>(EventType eventType, CallBack<T, X, Y, Z, W> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z, W>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }



    //无参事件广播，表示带有不同个数、类型的事件将被广播
    public static void Broadcast(EventType eventType)
    {
        Delegate d;
        // Events with no listeners are skipped silently.
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Entries never stay null, so a failed cast here means the listeners were registered
            // with a different argument list, such as a CallBack<bool> broadcast with no
            // arguments.
            CallBack callBack = d as CallBack;
            if (callBack != null)
            {
                // Listeners run in the order they were added; if one throws, the later ones are
                // not called.
                callBack();
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    //单参数事件广播，表示带有不同个数类型的事件将被广播
    public static void Broadcast<T>(EventType eventType, T arg)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // The cast needs the exact generic type, so broadcasting an int to listeners
            // registered as CallBack<long> fails the cast and throws.
            CallBack<T> callBack = d as CallBack<T>;
            if (callBack != null)
            {
                callBack(arg);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    //双参数事件广播，表示带有不同个数类型的事件将被广播
    public static void Broadcast<T, X>(EventType eventType, T arg1, X arg2)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Argument types are inferred at the call site, so passing a literal such as 1 sends
            // an int even when listeners expect a float.
            CallBack<T, X> callBack = d as CallBack<T, X>;
            if (callBack != null)
            {
                callBack(arg1, arg2);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    //三参数事件广播，表示带有不同个数类型的事件将被广播
    public static void Broadcast<T, X, Y>(EventType eventType, T arg1, X arg2, Y arg3)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X, Y> callBack = d as CallBack<T, X, Y>;
            if (callBack != null)
            {
                callBack(arg1, arg2, arg3);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    //四参数事件广播，表示带有不同个数类型的事件将被广播
    public static void Broadcast<T, X, Y, Z>(EventType eventType, T arg1, X arg2, Y arg3, Z arg4)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X, Y, Z> callBack = d as CallBack<T, X, Y, Z>;
            if (callBack != null)
            {
                callBack(arg1, arg2, arg3, arg4);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    //五参数事件广播，表示带有不同个数类型的事件将被广播
    public static void Broadcast<T, X, Y, Z, W>(EventType eventType, T arg1, X arg2, Y arg3, Z arg4, W arg5)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X, Y, Z, W> callBack = d as CallBack<T, X, Y, Z, W>;
            if (callBack != null)
            {
                // Same lookup and exact-type cast as the shorter overloads, with five arguments.
                callBack(arg1, arg2, arg3, arg4, arg5);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }
}
