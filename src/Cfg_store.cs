/*
 * Serializable record of lv, a plain H, eight numbered H fields and a string, read from the store
 * JSON.
 */
using UnityEngine;

/// <summary>
/// 商店数据
/// </summary>
[System.Serializable]
public class Cfg_store
{
    public int lv { get; set; }
    public int H { get; set; }
    public int H_1 { get; set; }
    public int H_2 { get; set; }
    public int H_3 { get; set; }
    public int H_4 { get; set; }
    public int H_5 { get; set; }
    public int H_6 { get; set; }
    public int H_7 { get; set; }
    public int H_8 { get; set; }
    public string pro { get; set; }
}
