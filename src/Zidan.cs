/*
 * Drives a pooled projectile that spins and homes in on a target monster each frame. On arrival it
 * returns itself to the pool and deals the defender's attack damage with the given debuff value,
 * if the monster is still active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Zidan : PoolBase
{
    Defender defender;
    Monster monster;
    int debuff;
    public Image img_weapon;

    private bool isArrived = false;

    public void init(Defender defender,Monster monster,int debuff)
    {
        img_weapon.transform.DOKill();

        // 180 degrees every 0.2 seconds, repeated 10 times incrementally, adds up to 1800 degrees
        // over 2 seconds.
        img_weapon.transform.DOBlendableRotateBy(new Vector3(0, 0, 180), 0.2f).SetEase(Ease.Linear).SetLoops(10, LoopType.Incremental);

        this.defender = defender;
        this.monster = monster;
        this.debuff = debuff;
        // Reset on each reuse from the pool so the arrival check can fire again.
        isArrived = false;
    }
    private void Update()
    {
        if (monster==null)
        {
            return;
        }
        // Lerp by step divided by distance moves a fixed step toward the target each frame; for
        // example, a distance of 10 and a step of 2 give t = 0.2, which moves exactly 2 units.
        transform.localPosition = Vector3.Lerp(transform.localPosition, monster.transform.localPosition, 1/Vector3.Distance(transform.localPosition, monster.transform.localPosition)*Time.deltaTime *GameConst.SPD_WEAPON);

        // The flag and the null assignment below keep the hit from being applied twice.
        if (Vector3.Distance(transform.localPosition, monster.transform.localPosition) <= 0.1f&&!isArrived)
        {
            isArrived = true;
            NormalSingleton<PoolMgr>.Instance.JoinPool(this.gameObject, MonoSingleton<GameMgr>.Instance.root_zidan);
            //伤害处理逻辑
            if (monster.gameObject.activeSelf)
            {
                monster.changeHp(NumExpand.ToNum(defender.data.atk), debuff);

            }
            monster = null;

        }
    }
}
