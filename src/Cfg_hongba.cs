using UnityEngine;

/// <summary>
/// 红保数据
/// </summary>
[System.Serializable]
public class Cfg_hongba
{
    /// <summary>
    /// 包数，1：普通红包，2：随机红包
    /// </summary>
    public int index { get; set; }

    /// <summary>
    /// 红包金额下限
    /// </summary>
    public int low { get; set; }

    /// <summary>
    /// 红包金额上限
    /// </summary>
    public int high { get; set; }

    /// <summary>
    /// 如果有keywords or proof 的则填写此字段
    /// </summary>
    public string pro { get; set; }
}
