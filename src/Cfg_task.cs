/*
 * Serializable task record deserialized from the task JSON into ConfigDataMgr.list_task.
 */
using UnityEngine;

/// <summary>
/// 任务数据
/// </summary>
[System.Serializable]
public class Cfg_task
{
    public int index { get; set; }
    public string desc { get; set; }
    public int count { get; set; }
    public int type { get; set; }
    public string reward { get; set; }
    public string pro { get; set; }
}
