using UnityEngine;

/// <summary>
/// 一键购买数据
/// </summary>
[System.Serializable]
public class Cfg_fastBuy
{
    /// <summary>
    /// Row i gives the defender level bought when maxLv is i + 1.
    /// </summary>
    public int lv { get; set; }
}
