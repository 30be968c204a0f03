using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prefab path to view class, filled by InitCustomAttributes and read by UIMgr.
/// </summary>
public static class BindUtil
{
    private static Dictionary<string, Type> prefabAndScriptMap = new Dictionary<string, Type>();

    /// <summary>
    /// A second bind of the same path replaces the first, with a warning.
    /// </summary>
    public static void Bind(string path, Type type)
    {
        if (prefabAndScriptMap.ContainsKey(path))
        {
            Debug.LogWarning("重复绑定路径：" + path);
        }
        prefabAndScriptMap[path] = type;
    }

    /// <summary>
    /// The type bound to path, or null.
    /// </summary>
    public static Type GetType(string path)
    {
        Type type;
        if (path != null && prefabAndScriptMap.TryGetValue(path, out type))
        {
            return type;
        }
        return null;
    }
}
