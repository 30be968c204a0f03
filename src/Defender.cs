/*
 * Runs one placed defender. It loads a level-specific armature, picks the earliest-spawned living
 * monster within range, and fires pooled bullets at it on a timer. Update adds up time and calls
 * Attack once per attack interval. Attack rechecks the target, rolls an on-hit effect into
 * curDebuff, turns to face the monster and schedules spawnBullect, which retargets once more and
 * hands the target and curDebuff to a Zidan. Dragging suspends both steps. GameMgr.SPD_Buff
 * shortens the interval and speeds the animation, and Game_ASPD_BUFF toggles the angry node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class Defender : PoolBase
{
    public DataCell dataCell;
    public Cfg_defender data;
    public Transform node_dragon;
    public Transform node_dragon_angry;
    public Transform node_dragon_hceheng;
    public UnityArmatureComponent DG_HeCheng;
    public Transform node_dragon_xuanzhong;
    Transform node_wuqi;
    Text text_lv;
    List<Monster> tList;
    int listIndex;
    /// <summary>
    /// Range limit, in the same units as the local-position distances measured in GetQuickLyMonster
    /// and Attack.
    /// </summary>
    int maxDis = 400;
    bool isOnDrag;
    int monsterIndex;
    GameObject curZidan;
    float timer;
    Monster curMonster;
    UnityArmatureComponent dragon;
    /// <summary>
    /// Effect code 0–3 rolled per attack by getCurDebuff and passed to the bullet. Monster.changeHp
    /// treats 1 as slow, 2 as double damage and 3 as stun.
    /// </summary>
    int curDebuff;
    public void InitData(DataCell dataCell)
    {
        this.dataCell = dataCell;
        // Level 1 maps to list_defender[0].
        data = ConfigDataMgr.Instance.list_defender[dataCell.Lv - 1];
        Util.Get("node/img_lv/text_lv").Text.text = dataCell.Lv > 0 ? "Lv." + dataCell.Lv : "";
        loadDragonAnim();
        // Attack runs at once, so a new or re-levelled defender fires without waiting for the
        // timer.
        Attack();
    }

    private void Awake()
    {
        EventCenter.AddListener<bool>(EventType.Game_ASPD_BUFF, Game_ASPD_BUFF);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventType.Game_ASPD_BUFF, Game_ASPD_BUFF);
    }

    public void loadDragonAnim()
    {
        if (node_dragon.childCount > 0)
        {
            for (int i = 0; i < node_dragon.childCount; i++)
            {
                Destroy(node_dragon.GetChild(i).gameObject);
            }
        }
        // Folds prefabIndex into 1..MAX_DEFENDER_TYPE. With a maximum of 10, index 23 gives 3, and
        // index 20 gives 10 instead of 0.
        int indexForName = data.prefabIndex;
        if (data.prefabIndex > GameConst.MAX_DEFENDER_TYPE)
        {
            indexForName = indexForName % GameConst.MAX_DEFENDER_TYPE;
            if (indexForName == 0)
            {
                indexForName = GameConst.MAX_DEFENDER_TYPE;
            }
            
        }
        var obj = LoadMgr.Instance.LoadPrefab("Prefab/Dragon/Defender/d_"+indexForName, node_dragon);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(50, 50);
        dragon = obj.GetComponent<UnityArmatureComponent>();
        dragon.animation.Play("stand");
        // Base speed without the buff. Update replaces it with SPD_Buff / aspd each time an
        // animation completes.
        dragon.animation.timeScale = 1 / data.aspd;
        // node_wuqi is the armature's "point" child; its world position is where spawnBullect
        // places the bullet.
        node_wuqi = obj.transform.Find("point").transform;
    }
    /// <summary>
    /// 通过优先级来获得魔怪
    /// </summary>
    /// <returns></returns>
    Monster GetQuickLyMonster()
    {
        tList = new List<Monster>();
        tList = MonsterGenerator.Instance.list_monster;
        Monster monster = null;
        int minSortLayer = 0;
        // Skips dead monsters and those farther than maxDis from the grandparent's local position,
        // then keeps the lowest index. MonsterGenerator assigns index in spawn order, so the
        // earliest-spawned monster in range wins. Returns null when none qualify.
        for (int i = 0; i < tList.Count; i++)
        {
            if (tList[i].isDie) continue;
            if (Vector3.Distance(tList[i].transform.localPosition, transform.parent.parent.localPosition) > maxDis) continue;
            if (monster == null)
            {
                monster = tList[i];
                minSortLayer = monster.index;
            }
            else
            {
                if (tList[i].index < minSortLayer)
                {
                    monster = tList[i];
                    minSortLayer = monster.index;
                }
            }
        }
        return monster;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        // The interval shrinks with the buff: aspd 1.2 and SPD_Buff 2 fire every 0.6 s. Resetting
        // timer to 0 drops that frame's overshoot.
        if (timer >= data.aspd/ GameMgr.Instance.SPD_Buff)
        {
            timer = 0;
            Attack();
        }
        // After the one-shot attack clip ends, the armature returns to the looping stand clip at
        // buffed speed.
        if (dragon.animation.isCompleted)
        {
            dragon.animation.Play("stand");
            dragon.animation.timeScale = GameMgr.Instance.SPD_Buff / data.aspd;
        }
    }
    /// <summary>
    /// 拖拽状态更改
    /// </summary>
    /// <param name="state"></param>
    public void changeDragState(bool state)
    {
        isOnDrag = state;
        // Clearing the target makes the next Attack or spawnBullect pick one from the defender's
        // new position.
        curMonster = null;
    }
    /// <summary>
    /// 攻击
    /// </summary>
    public void Attack()
    {
        if (isOnDrag)
        {
            Debug.Log("推拽中，无法攻击");

            return;
        }
        #region 检查当前目标是否仍在攻击距离之内，没有目标则重新获取
        // An out-of-range target is only cleared here. The null check after getCurDebuff picks a
        // replacement in the same call.
        if (curMonster != null)
        {
            var dis = Vector3.Distance(curMonster.transform.localPosition, transform.parent.parent.localPosition);
            if (dis > maxDis)
            {
                curMonster = null;
            }
        }
        else
        {
            curMonster = GetQuickLyMonster();
        }
        #endregion
        getCurDebuff();
        if (curMonster == null || curMonster.isDie)
        {
            curMonster = GetQuickLyMonster();
        }

        if (curMonster == null || !curMonster.gameObject.activeSelf) return;
        #region 判断怪物处在moba左右方向,一个方向只有一种动画，那么就需要朝向怪兽去更改左右翻转
        // The armature art faces one way, so a negative x scale mirrors it when the monster is to
        // the right.
        if (curMonster.transform.position.x > transform.position.x)
        {

            node_dragon.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            node_dragon.localScale = Vector3.one;
        }
        #endregion
        dragon.animation.Play("attack", 1);
        // The attack clip runs at twice the stand speed. The bullet leaves 0.34 × aspd / SPD_Buff
        // seconds later: 0.34 s for aspd 1 without buff, or 0.17 s with SPD_Buff 2.
        dragon.animation.timeScale = GameMgr.Instance.SPD_Buff / data.aspd * 2;
        Invoke("spawnBullect", 0.34f / GameMgr.Instance.SPD_Buff * data.aspd);
    }
    /// <summary>
    /// 合成动画
    /// </summary>
    public void PlayHeChengAnim()
    {
        DG_HeCheng.animation.Play("hecheng", 1);
    }
    void spawnBullect()
    {
        // No bullet while timeScale is 0 or while dragging. The target may have died during the
        // delay, so it is checked again.
        if (Time.timeScale == 0)
        {
            return;
        }
        if (isOnDrag)
        {
            return;
        }
        if (curMonster == null)
        {
            curMonster = GetQuickLyMonster();
        }
        else
        {
            if (curMonster.isDie)
            {
                curMonster = GetQuickLyMonster();
            }
        }
        if (curMonster == null || curMonster.isDie)
        {
            return;
        }
        curZidan = PoolMgr.Instance.OutPool("Zidan", GameMgr.Instance.root_zidan);
        curZidan.transform.SetParent(GameMgr.Instance.root_zidan);
        curZidan.transform.localScale = Vector3.one;        
        // Converts the muzzle's world position into root_zidan's local space, so the bullet
        // appears at the weapon wherever the defender sits.
        curZidan.transform.GetComponent<RectTransform>().localPosition = curZidan.transform.parent.InverseTransformPoint(node_wuqi.position);
        curZidan.GetComponent<Zidan>().init(this, curMonster, curDebuff);

    }

    private void Game_ASPD_BUFF(bool open)
    {
        node_dragon_angry.gameObject.SetActive(open);
    }
    /// <summary>
    /// 获得当前获取的效果
    /// </summary>
    void getCurDebuff()
    {
        curDebuff = 0;
        // Range(0,200) on ints yields 0–199, and values up to ratio*2 trigger the configured
        // effect data.j. With ratio 10, rolls 0–20 pass: 21 of 200, about 10.5 %. A j outside 1–3
        // leaves 0.
        var temp = UnityEngine.Random.Range(0,200);
        if (temp > data.ratio*2)
        {
            curDebuff = 0;
        }
        else
        {
            switch (data.j)
            {
                case 1:
                    curDebuff = 1;
                    break;
                case 2:
                    curDebuff = 2;
                    break;
                case 3:
                    curDebuff = 3;
                    break;
                default:
                    break;
            }
        }
       
    }
}
