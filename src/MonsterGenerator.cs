/*
 * Spawns the waves of the current level and decides what happens when a wave is resolved.
 * RefreshWaveInfo reads the wave's two monster ids and counts from the lv_bo table and starts
 * SpawnEnemy. SpawnEnemy places pooled monsters at the first waypoint and records them in
 * list_monster for defenders to target. Game_MonsterArrive and Game_MonsterDie events are counted,
 * and once arrivals plus deaths cover the wave, the result or boss view opens. Game_ReSpawnMonster
 * reruns RefreshWaveInfo after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MonsterGenerator : MonoSingleton<MonsterGenerator>
{

    public Transform[] array_trans;
    /// <summary>
    /// Current wave, 1-based. It returns to 1 after the final wave is cleared or after a lost wave.
    /// </summary>
    int index_curBo = 1;
    public Cfg_monster Boss { get; private set; }
    int count_bo_max;
    int id_monster1;
    int id_monster2;
    int count_monster1;
    int count_monster2;
    int count_cur;//当前已经刷新数量
    int count_die;
    int count_arrive;
    public List<Monster> list_monster;
    Sequence sequence;
    private void Awake()
    {
        RegisterEvent();
    }
    private void OnDestroy()
    {
        RemoveEvent();
    }

    protected void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Game_MonsterArrive, MonsterArrive);
        EventCenter.AddListener<Cfg_monster, Monster>(EventType.Game_MonsterDie, MonsterDie);
        EventCenter.AddListener<int>(EventType.Game_ReSpawnMonster, Game_ReSpawnMonster);

    }

    protected void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Game_MonsterArrive, MonsterArrive);
        EventCenter.RemoveListener<Cfg_monster, Monster>(EventType.Game_MonsterDie, MonsterDie);
        EventCenter.RemoveListener<int>(EventType.Game_ReSpawnMonster, Game_ReSpawnMonster);
    }
    private void Start()
    {
        if (!UserMgr.Instance.IsFirstLogin)
        {
            RefreshWaveInfo();
        }
    }
    public void RefreshWaveInfo()
    {
        count_cur = 0;
        count_die = 0;
        count_arrive = 0;
        StopCoroutine("SpawnEnemy");
        // Levels above 60 reuse the level-60 rows. The key is "level/wave", e.g. "12/3".
        var lv = UserMgr.Instance.playerLv > 60 ? 60 : UserMgr.Instance.playerLv;
        Cfg_lv_bo data = null;
        if (ConfigDataMgr.Instance.dic_lv_bo.TryGetValue(lv + "/" + index_curBo, out data))
        {
            Debug.Log("有数据");
            id_monster1 = data.m_1;
            id_monster2 = data.m_2;
            count_monster1 = data.c_1;
            count_monster2 = data.c_2;
            count_bo_max = data.boC;
            // StopCoroutine above ends any spawn loop still running before this one starts.
            StartCoroutine("SpawnEnemy");
            EventCenter.Broadcast<int, int>(EventType.ChangeBo, index_curBo, count_bo_max);
        }
    }


    void Game_ReSpawnMonster(int timer)
    {
        // Starts the next wave after the given delay in seconds.
        Invoke("RefreshWaveInfo", timer);
    }

    IEnumerator SpawnEnemy()
    {
        // A fresh list each wave, so Defender targeting sees only this wave's monsters.
        list_monster = new List<Monster>();
        while (count_cur < count_monster1)
        {
            generatorEnemy(id_monster1, count_cur);
            count_cur++;
            // Five first-type monsters appear at 0, 2.4, 4.8, 7.2 and 9.6 s. The second type then
            // follows at 13.0 s.
            yield return new WaitForSeconds(2.4f);
        }
        yield return new WaitForSeconds(1.0f);
        // A non-zero second count spawns one boss-flagged monster.
        if (count_monster2 != 0)
        {
            generatorEnemy(id_monster2, count_cur, true);
        }
    }

    void MonsterArrive()
    {
        count_arrive++;
        // Once arrivals plus deaths equal both counts, result type 3 is set on the final wave and
        // 1 otherwise, and the wave resets to 1.
        if (count_arrive + count_die == count_monster1 + count_monster2)
        {
            if (index_curBo == count_bo_max)
            {
                GameMgr.Instance.SetResultType(3);
                UIMgr.Instance.Show("Prefab/View/Normal/ViewResult");
            }
            else
            {
                GameMgr.Instance.SetResultType(1);
                UIMgr.Instance.Show("Prefab/View/Normal/ViewResult");

            }
            Debug.Log("本次失败,再来一轮");

            index_curBo = 1;
        }
    }
    void MonsterDie(Cfg_monster data, Monster monster)
    {
        count_die++;
        // Boss holds the config of the most recent death.
        Boss = data;
        if (count_die + count_arrive >= count_monster1 + count_monster2)
        {
            // Clearing the final wave raises the player level and sets result 2. Any other wave
            // advances index_curBo.
            if (index_curBo == count_bo_max)
            {
                UserMgr.Instance.Lvup();
                index_curBo = 1;
                GameMgr.Instance.SetResultType(2);
                UIMgr.Instance.Show("Prefab/View/Normal/ViewResult");
            }
            else
            {
                this.index_curBo++;
                // Entering the final wave opens the boss view after 1 s instead of the result
                // view.
                if (index_curBo == count_bo_max)
                {
                    Invoke("ShowBossPanel", 1f);
                }
                else
                {
                    GameMgr.Instance.SetResultType(0);
                    UIMgr.Instance.Show("Prefab/View/Normal/ViewResult");

                }
            }
        }
    }
    void ShowBossPanel()
    {
        UIMgr.Instance.Show("Prefab/View/Normal/ViewBoss");

    }

    void reStartEnemy(float time)
    {
        Invoke("RefreshWaveInfo", time);
    }

    void generatorEnemy(int id,int index,bool isBoss = false)
    {
        // On the final wave, every monster spawns as a boss.
        if (index_curBo == count_bo_max)
        {
            isBoss = true;
        }
        Cfg_monster data = null;
        // An id missing from dic_monster spawns nothing.
        if(NormalSingleton<ConfigDataMgr>.Instance.dic_monster.TryGetValue(id,out data))
        {
            generatorEnemy(data,index,isBoss);
        }
    }

    void generatorEnemy(Cfg_monster data,int index,bool isBoss = false)
    {
        var obj = PoolMgr.Instance.OutPool("Monster", transform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = array_trans[0].localPosition;
        var isGold = CheckGold(index);
        obj.GetComponent<Monster>().Init(data,index,isGold,isBoss);
        list_monster.Add(obj.GetComponent<Monster>());
        // As first sibling, each newer monster draws beneath the older ones.
        obj.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Gold monsters depend on the first-type count. Any count other than 5, 7, 9 or 11 has none.
    /// </summary>
    private bool CheckGold(int index)
    {
        bool isGold = false;
        switch (count_monster1)
        {
            case 5://insert at index  2
                if (index == 2) isGold = true;
                break;
            case 7://insert at index 3
                if (index == 3) isGold = true;
                break;
            case 9://insert at index 1 and 6
                if (index == 1 || index == 6) isGold = true;
                break;
            case 11://insert at index 2 and 7
                if (index == 2 || index == 7) isGold = true;
                break;
        }
        return isGold;
    }
}
