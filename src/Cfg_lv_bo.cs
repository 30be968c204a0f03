/*
 * Serializable record of integer fields plus a string, read from the lv_bo JSON; ConfigDataMgr
 * keys each record by lv and bo.
 */
using UnityEngine;

/// <summary>
/// BOSS数据
/// </summary>
[System.Serializable]
public class Cfg_lv_bo
{
    public int lv { get; set; }
    public int bo { get; set; }
    public int boC { get; set; }
    public int m_1 { get; set; }
    public int c_1 { get; set; }
    public int m_2 { get; set; }
    public int c_2 { get; set; }
    public string pro { get; set; }
}
