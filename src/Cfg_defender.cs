using UnityEngine;

/// <summary>
/// 萌龙数据
/// </summary>
[System.Serializable]
public class Cfg_defender
{
    /// <summary>
    /// Rows must be sorted by lv from 1 with no gaps, because code reads list_defender[lv - 1].
    /// </summary>
    public int lv { get; set; }

    /// <summary>
    ///  attack_speed 攻击速度，单位：发／秒
    /// </summary>
    public float aspd { get; set; }

    /// <summary>
    /// attce 攻击力
    /// </summary>
    public string atk { get; set; }

    /// <summary>
    /// jump 是否是穿刺 
    /// 2 穿刺，能射三个，飞龙
    /// 1 穿刺，能射五个 闪电龙
    /// 0 不穿刺
    /// </summary>
    public int j { get; set; }

    /// <summary>
    ///  suortight_ratio离线收益比例（相对0级萌龙
    /// </summary>
    public float ratio { get; set; }

    /// <summary>
    /// out_line 离线收益金额，单位：分
    /// </summary>
    public string outLine { get; set; }

    /// <summary>
    /// price 购买金额，单位：分
    /// </summary>
    public string cost { get; set; }

    /// <summary>
    /// diamond 出现钻石的时间，单位：秒
    /// </summary>
    public int dia { get; set; }

    /// <summary>
    /// 预制体下标
    /// </summary>
    public int prefabIndex { get; set; }

    /// <summary>
    /// 怪物子弹的偏移量
    /// </summary>
    public int offset { get; set; }
   
    /// <summary>
    /// 如果有keywords or proof 的则填写此字段
    /// </summary>
    public string pro { get; set; }
}
