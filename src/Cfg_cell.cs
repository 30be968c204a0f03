using UnityEngine;

/// <summary>
/// 解锁格子数据
/// </summary>
[System.Serializable]
public class Cfg_cell
{
    /// <summary>
    /// Newtonsoft fills these properties from JSON; Unity's own serializer skips properties.
    /// </summary>
    public int cost { get; set; }
}
