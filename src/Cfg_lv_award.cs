using UnityEngine;

/// <summary>
/// 打怪物奖励数据
/// </summary>
[System.Serializable]
public class Cfg_lv_award
{
    /// <summary>
    /// Property names must match the keys in the lv_award JSON file.
    /// </summary>
    public int award { get; set; }
}
