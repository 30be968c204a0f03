using UnityEngine;

/// <summary>
/// 飞机数据
/// </summary>
[System.Serializable]
public class Cfg_fly
{
    /// <summary>
    /// Property names must match the keys in the fly JSON file.
    /// </summary>
    public int lv { get; set; }

    /// <summary>
    /// diamond_draw 钻石抽奖 价格
    /// </summary>
    public int d_1 { get; set; }

    /// <summary>
    /// time_draw 视频抽奖 等待时间
    /// </summary>
    public int d_2 { get; set; }

    /// <summary>
    /// 如果有keywords or proof 的则填写此字段
    /// </summary>
    public string pro { get; set; }
}
