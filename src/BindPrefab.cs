/*
 * Defines an attribute that tags a class with a prefab path. It also defines a scanner that walks
 * every exported type in the attribute's assembly and passes each tagged type, with its path, to
 * BindUtil.Bind.
 */
using System;
using UnityEngine;
using System.Reflection;

/// <summary>
/// 本类代替View的Awake方法进行预加载
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class BindPrefab : Attribute 
{
    public string Path { get; private set;}

    // 构造函数 传入字符串路径
    public BindPrefab(string path)
    {
        this.Path = path;
    }
}

public class InitCustomAttributes
{
    public void Init() 
    {
        // 1.程序集信息
        Assembly ass = Assembly.GetAssembly(typeof(BindPrefab));
        // 2.该程序集下的所有类型
        Type[] types = ass.GetExportedTypes();

        // 3.迭代类 检查每一个类的特性 发现BindPrefab的绑定路径 进行处理
        foreach (var item in types)
        {
            // 获取到自定义的特性
            Attribute[] atts = Attribute.GetCustomAttributes(item, true);
            foreach (var att in atts)
            {
                // 确认特性类型 BindPrefab
                if (att is BindPrefab)
                {
                    // Inherited BindPrefab attributes also trigger a bind, because
                    // GetCustomAttributes is called with inherit set to true.
                    BindUtil.Bind((att as BindPrefab).Path, item);
                }
            }
        }
    }
}
