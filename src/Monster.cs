/*
 * Walks one pooled enemy along the generator's waypoints and resolves hits on it. Init resets
 * state, loads an m_n_ and an m_f_ armature and enlarges bosses. Update then moves toward the next
 * waypoint until the last one, where the monster is pooled and Game_MonsterArrive is broadcast.
 * changeHp applies damage and an effect code 0–3. Slow and stun set the two speed factors Update
 * multiplies in, each restored by its own coroutine. A death broadcasts Game_MonsterDie, pays
 * coins and pools the object after 1 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
public class Monster : PoolBase
{
    public Text text_hp;
    public Transform node;
    public Transform bullectTarget;
    public Transform coinTipParent;
    public Transform node_dragon;
    UnityArmatureComponent dragon_n;
    UnityArmatureComponent dragon_f;
    public UnityArmatureComponent DG_atk;//受击
    public UnityArmatureComponent DG_baoji;//暴击
    public UnityArmatureComponent DG_xuanyun;//眩晕
    public Image bar_hp;
    Num hp_c;

    /// <summary>
    /// Replaced in Init by MonsterGenerator.array_trans. The monster spawns at point 0 and walks
    /// toward index_roadPos.
    /// </summary>
    public Transform[] posLsit = new Transform[0];
    int index_roadPos = 1;
    public bool isDie;
    public bool isArrived;
    bool changeSibling;
    float spd_debuff1 = 1;
    float spd_debuff2 = 1;

    Cfg_monster data;
    private bool isGoldMonster;
    /// <summary>
    /// Damage multiplier: 2 on a crit hit, reset to 1 on every hit.
    /// </summary>
    int debuff_cirt = 1;
    private bool isBoss;
    /// <summary>
    /// Spawn order from MonsterGenerator. Defender targets the lowest living index in range.
    /// </summary>
    public int index;
    float timeScale_dgNormal = 0.7f;
    /// <summary>
    /// Seconds a slow lasts before RemoveDebuff1 restores speed.
    /// </summary>
    float threshold = 0.8f;
    public void Init(Cfg_monster data,int index,bool isGoldMonster = false,bool isBoss = false)
    {
        node.gameObject.SetActive(true);
        this.data = data;
        this.index = index;
        this.isBoss = isBoss;
        this.isGoldMonster = isGoldMonster;
        spd_debuff1 = 1;
        spd_debuff2 = 1;
        refreshShow(data);
        hp_c = data.hp.ToNum();
        refreshBlood();
        changeSibling = false;
        initState();

        posLsit = MonsterGenerator.Instance.array_trans;
        LoadDragonAnim();
        // LoadDragonAnim has already run, so the new armatures start with the value left from the
        // previous use (0.7 on first use). data.ms applies when a debuff handler next sets
        // timeScale.
        timeScale_dgNormal = data.ms;
        if (isBoss)
        {
            // The boss root is 1.3×, and its armatures use 104, which is 80 × 1.3.
            transform.localScale = new Vector3(1.3f, 1.3f);
        }
        else
        {
            transform.localScale = Vector3.one;
        }

    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    void initState()
    {
        index_roadPos = 1;
        isDie = false;
        isArrived = false;
    }
    /// <summary>
    /// 刷新表现
    /// </summary>
    /// <param name="data"></param>
    void refreshShow(Cfg_monster data)
    {
        text_hp.text = "血量" + data.hp;
    }
    /// <summary>
    /// 动画表现
    /// </summary>
    public void LoadDragonAnim()
    {
        if (node_dragon.childCount > 0)
        {
            // Destroy is deferred, so iterating from the end removes every child without relying
            // on childCount shrinking.
            for (int i = node_dragon.childCount - 1; i >= 0; i--)
            {
                Destroy(node_dragon.GetChild(i).gameObject);
            }
        }
        dragon_n = LoadDragonByState(0);
        dragon_f = LoadDragonByState(1);
        dragon_n.gameObject.SetActive(true);
        dragon_f.gameObject.SetActive(false);

        dragon_n.animation.timeScale = timeScale_dgNormal;
        // The m_f_ armature plays at half the normal speed.
        dragon_f.animation.timeScale = timeScale_dgNormal / 2;
    }
    /// <summary>
    /// 根据状态获得动画效果
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    UnityArmatureComponent LoadDragonByState(int state)
    {
        string dragonNames = state == 0 ? "m_n_" : "m_f_";
        int indexForName = data.prefabIndex;
        // Folds prefabIndex into 1..MAX_MONSTER_TYPE, mapping exact multiples to the maximum
        // rather than 0.
        if (data.prefabIndex > GameConst.MAX_MONSTER_TYPE)
        {
            indexForName = indexForName % GameConst.MAX_MONSTER_TYPE;
            if (indexForName == 0)
            {
                indexForName = GameConst.MAX_MONSTER_TYPE;
            }
        }
        var obj = LoadMgr.Instance.LoadPrefab("Prefab/Dragon/Monster/" + dragonNames + indexForName, node_dragon);
        obj.name = state == 0 ? "dragon_n" : "dragon_f";
        obj.transform.SetParent(node_dragon);
        obj.transform.localPosition = Vector3.zero;
        if (isBoss)
        {
            obj.transform.localScale = new Vector3(104, 104);
        }
        else
        {
            obj.transform.localScale = new Vector3(80, 80);
            
        }
        return obj.GetComponent<UnityArmatureComponent>();
    }

    private void Update()
    {
        if (isDie)
        {
            return;
        }
        // Lerp with t = step / distance moves a fixed step of ms × 100 × both speed factors per
        // second. For example, ms 1, slow 0.5 and a 0.02 s frame give 1 unit. Stun sets
        // spd_debuff2 to 0, so t is 0 and the monster halts. Lerp clamps t above 1, so the monster
        // lands exactly on the waypoint.
        transform.position = Vector3.Lerp(transform.position, posLsit[index_roadPos].position, (1 / Vector3.Distance(transform.position, posLsit[index_roadPos].position)) * Time.deltaTime * data.ms * spd_debuff1 * spd_debuff2 * 100);
        if (Vector3.Distance(transform.position, posLsit[index_roadPos].position) <= 0.01f)
        {
            // Reaching the final waypoint counts as an arrival, which the generator tallies
            // through Game_MonsterArrive. Otherwise index_roadPos advances only while it is below
            // 3.
            if (index_roadPos == posLsit.Length-1)
            {
               
                isArrived = true;
                PoolMgr.Instance.JoinPool(gameObject, MonsterGenerator.Instance.transform);
                EventCenter.Broadcast(EventType.Game_MonsterArrive);
            }
            else
            {
                if (index_roadPos < 3)
                {
                    index_roadPos++;
                }
            }
            // Past waypoint 2, both armatures get a negative x scale to face the new direction.
            if (index_roadPos > 2)
            {
                if (dragon_n != null)
                {
                    if (isBoss)
                    {
                        dragon_n.transform.localScale = new Vector3(-104, 104);
                    }
                    else
                    {
                        dragon_n.transform.localScale = new Vector3(-80, 80);
                    }
                }
                if (dragon_f != null)
                {
                    if (isBoss)
                    {
                        dragon_f.transform.localScale = new Vector3(-104, 104);
                    }
                    else
                    {
                        dragon_f.transform.localScale = new Vector3(-80, 80);
                    }
                }
            }
            if (index_roadPos > 1)
            {
                // Once past waypoint 1, the monster moves to the end of its siblings and draws
                // above the others, once per life.
                if (!changeSibling)
                {
                    changeSibling = true;
                    transform.SetAsLastSibling();
                }

            }
        }
    }
    /// <summary>
    /// BUFF
    /// </summary>
    /// <param name="atk"></param>
    /// <param name="debuff"></param>
    /// <returns></returns>
    public Num changeHp(Num atk, int debuff = 0)
    {
        // A monster already at zero or below ignores further hits, so late bullets cannot trigger
        // a second death.
        if (hp_c <= 0)
        {
            return hp_c;
        }
        debuff_cirt = 1;
        DG_atk.gameObject.SetActive(true);
        DG_atk.animation.Play("Sprite", 1);
        switch (debuff)
        {
            // Slow: halves speed, swaps to the m_f_ armature and restarts the removal timer.
            case 1:
                spd_debuff1 = 0.5f;
                cleanSpeedBuff1();
                dragon_f.gameObject.SetActive(true);
                dragon_n.gameObject.SetActive(false);
                dragon_f.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
                break;
            case 2:
                debuff_cirt = 2;
                DG_baoji.animation.Play("newAnimation", 1);
                break;
            // Stun: spd_debuff2 of 0 halts movement and both armatures until RemoveDebuff2 runs
            // 0.8 s later. The stun effect loops in the meantime.
            case 3:
                spd_debuff2 = 0;
                cleanSpeedBuff2();
                DG_xuanyun.animation.Play("xuanyun", -1);
                dragon_f.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
                dragon_n.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
                break;
            default:
                break;
        }
        hp_c -= (atk * debuff_cirt * 1);
        refreshBlood();
        text_hp.text = "血量" + hp_c.ToString();
        // Death: isDie stops Update and targeting, the armatures are destroyed and node is hidden,
        // and the generator counts the Game_MonsterDie broadcast.
        if (!hp_c.isP || hp_c == 0)
        {
            isDie = true;
            if (isGoldMonster)
            {
                GameMgr.Instance.ShowRedAtTran(transform);              
            }
            Destroy(dragon_n.gameObject);
            Destroy(dragon_f.gameObject);
            node.gameObject.SetActive(false);
            DG_xuanyun.animation.Play("none", -1);            
            EventCenter.Broadcast<Cfg_monster, Monster>(EventType.Game_MonsterDie, data, this);
            // Range(80,120) on ints gives 80–119, so an award of 100 pays 80 to 119 coins.
            Num award = data.award.ToNum() * UnityEngine.Random.Range(80, 120) / 100;
            GoldMgr.Instance.ChangeCoin(award);
            showCoinTip(award);
            Invoke("joinPool", 1);
            return hp_c;
        }
        else
        {
            return hp_c;
        }

    }
    private void showCoinTip(Num count)
    {
    }
    void joinPool()
    {
        PoolMgr.Instance.JoinPool(gameObject, MonsterGenerator.Instance.transform);
    }
    void refreshBlood()
    {
        // The bar fill is current hp over configured hp: 30 of 120 gives 0.25.
        var temp = hp_c / data.hp.ToNum();
        bar_hp.fillAmount = temp;
    }
    void hideDG_baoji()
    {
        DG_baoji.gameObject.SetActive(false);
    }
    Coroutine async1;
    Coroutine async2;
    void cleanSpeedBuff1()
    {
        // Restarting the coroutine lets a new slow extend the timer instead of an earlier one
        // ending it.
        if (async1 != null)
        {
            StopCoroutine(async1);
        }
        async1 = StartCoroutine("RemoveDebuff1");
    }

    IEnumerator RemoveDebuff1()
    {
        yield return new WaitForSeconds(threshold);
        async1 = null;
        spd_debuff1 = 1;
        // Skipped after death, when node is hidden and the armatures are destroyed.
        if (dragon_n != null && node.gameObject.activeSelf)
        {
            dragon_n.gameObject.SetActive(true);
            dragon_f.gameObject.SetActive(false);

            dragon_n.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
            dragon_f.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
        }
        // Also ends the looping stun effect.
        DG_xuanyun.animation.Play("none", -1);
    }
    void cleanSpeedBuff2()
    {
        if (async2 != null)
        {
            StopCoroutine(async2);
        }
        async2 = StartCoroutine("RemoveDebuff2");
    }

    IEnumerator RemoveDebuff2()
    {
        yield return new WaitForSeconds(0.8f);
        async2 = null;
        spd_debuff2 = 1;
        if (dragon_n != null && node.gameObject.activeSelf)
        {

            dragon_n.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
            dragon_f.animation.timeScale = timeScale_dgNormal * spd_debuff1 * spd_debuff2;
        }
        DG_xuanyun.animation.Play("none", -1);
    }
}
