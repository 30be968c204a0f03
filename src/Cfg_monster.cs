using UnityEngine;

/// <summary>
/// 怪物数据
/// </summary>
[System.Serializable]
public class Cfg_monster
{
    /// <summary>
    /// monsterg怪物模型id
    /// </summary>
    public int index { get; set; }

    /// <summary>
    /// hp 血量
    /// </summary>
    public string hp { get; set; }

    /// <summary>
    /// move_speed 移动速度
    /// </summary>
    public float ms { get; set; }  

    /// <summary>
    /// award （分为单位）
    /// </summary>
    public string award { get; set; }

    /// <summary>
    /// 预制体下标
    /// </summary>
    public int prefabIndex { get; set; }

    /// <summary>
    /// 如果有keywords or proof 的则填写此字段
    /// </summary>
    public string pro { get; set; }
}
