/*
 * Singleton that loads every config table from Resources/Config synchronously during Init and
 * exposes them as public lists plus two lookup dictionaries. InitNameList resets the cursor and
 * fills in the ten table names. LoadConfigData then recurses once per name: it loads the
 * TextAsset, hands its text to OnFileLoaded and advances idx. OnFileLoaded uses Newtonsoft to
 * deserialize the JSON into the list matching the name. CellMgr and other managers index these
 * lists, so Init must finish before they start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ConfigDataMgr : NormalSingleton<ConfigDataMgr>
{
    private int idx = 0;
    private ArrayList jsonNameList;     // 配置名称列表

    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Init()
    {
        InitNameList();     // 初始化配置列表

        // 加载配置
        LoadConfigData();
    }

    private void LoadConfigData()
    {
        // 记录当前的配置名
        string str = (string)jsonNameList[idx];

        // 定义加载路径
        string path = Paths.CONFIG_FOLDER + str;

        // 把数据TextAsset 转换为 文本
        string dataStr = (Resources.Load(path) as TextAsset).text;

        // A path not found in Resources gives null from the as cast, so the text access throws and
        // the remaining tables are not loaded.
        OnFileLoaded(str, dataStr);

        // 进一步加载
        idx++;
        // Recursion depth equals the table count, ten here, and the order of the names fixes the
        // load order.
        if (idx < jsonNameList.Count)
        {
            LoadConfigData(); 
        }

    }

    /// <summary>
    /// 初始化配置名称
    /// </summary>
    private void InitNameList()
    {
        // Resetting idx lets a repeat Init start again from the first table.
        idx = 0;
        jsonNameList = new ArrayList();

        jsonNameList.Add("cell");
        jsonNameList.Add("defender");
        jsonNameList.Add("fastBuy");
        jsonNameList.Add("fly");
        jsonNameList.Add("hongba");
        jsonNameList.Add("lv_award");
        jsonNameList.Add("lv_bo");
        jsonNameList.Add("monster");
        jsonNameList.Add("store");
        jsonNameList.Add("task");
    }

    // 解析数据
    void OnFileLoaded(string fileName, string dataStr)
    {
        // A name with no matching case is read from disk, but its data is not kept.
        switch (fileName)
        {
            case "cell":
                list_unlockCell = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_cell>>(dataStr);
                break;
            case "defender":
                list_defender = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_defender>>(dataStr);
                break;
            case "fastBuy":
                list_fastBuy = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_fastBuy>>(dataStr);
                break;
            case "fly":
                list_fly = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_fly>>(dataStr);
                break;
            case "hongba":
                list_hongba = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_hongba>>(dataStr);
                break;
            case "lv_award":
                list_lv_award = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_lv_award>>(dataStr);
                break;
            case "lv_bo":
                list_lv_bo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_lv_bo>>(dataStr);

                // 构建字典
                for (int i = 0; i < list_lv_bo.Count; i++)
                {
                    // Keys join lv and bo with a slash, so lv 3 and bo 2 give "3/2". A repeated
                    // pair makes Dictionary.Add throw, and because the dictionary is never
                    // cleared, a second Init throws too.
                    dic_lv_bo.Add(list_lv_bo[i].lv + "/" + list_lv_bo[i].bo, list_lv_bo[i]);
                }
                break;
            case "monster":
                list_monster = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_monster>>(dataStr);

                // 构建字典
                for (int i = 0; i < list_monster.Count; i++)
                {
                    // Keyed by each monster's index; a repeated index makes Add throw.
                    dic_monster.Add(list_monster[i].index, list_monster[i]);
                }
                break;
            case "store":
                list_store = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_store>>(dataStr);
                break;
            case "task":
                list_task = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Cfg_task>>(dataStr);
                break;
        }
    }

    /// <summary>
    /// 解锁格子数据
    /// </summary>
    public List<Cfg_cell> list_unlockCell = new List<Cfg_cell>();

    /// <summary>
    /// 萌龙数据
    /// </summary>
    public List<Cfg_defender> list_defender = new List<Cfg_defender>();

    /// <summary>
    /// 一键购买数据
    /// </summary>
    public List<Cfg_fastBuy> list_fastBuy = new List<Cfg_fastBuy>();

    /// <summary>
    /// 飞机数据
    /// </summary>
    public List<Cfg_fly> list_fly = new List<Cfg_fly>();

    /// <summary>
    /// 红保数据
    /// </summary>
    public List<Cfg_hongba> list_hongba = new List<Cfg_hongba>();

    /// <summary>
    /// 打怪物奖励
    /// </summary>
    public List<Cfg_lv_award> list_lv_award = new List<Cfg_lv_award>();

    /// <summary>
    /// BOSS大战数据
    /// </summary>
    private List<Cfg_lv_bo> list_lv_bo = new List<Cfg_lv_bo>();
    /// <summary>
    /// Filled only while lv_bo is parsed; since the list is private, this dictionary is the public
    /// way to reach the rows.
    /// </summary>
    public Dictionary<string, Cfg_lv_bo> dic_lv_bo = new Dictionary<string, Cfg_lv_bo>();

    /// <summary>
    /// 怪物数据
    /// </summary>
    public List<Cfg_monster> list_monster = new List<Cfg_monster>();
    /// <summary>
    /// Lookup by each monster's index field, filled while monster is parsed.
    /// </summary>
    public Dictionary<int, Cfg_monster> dic_monster = new Dictionary<int, Cfg_monster>();

    /// <summary>
    /// 商店数据
    /// </summary>
    public List<Cfg_store> list_store = new List<Cfg_store>();

    /// <summary>
    /// 任务数据
    /// </summary>
    public List<Cfg_task> list_task = new List<Cfg_task>();
}
