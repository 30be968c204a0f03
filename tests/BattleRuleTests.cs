/*
 * Runs Monster, MonsterGenerator, GameMgr and the result view in process on the singletons
 * RuleSetup.Start prepares. One monster takes hits with debuff codes 0 to 3 and dies. Whole waves
 * are finished by broadcasting an arrive or die event for each monster. The result view's ad then
 * pays the boss award.
 */
using UnityEngine;
using Xunit;

/// <summary>What the battle rests on: a hit with each debuff, death, and the result of a finished wave.</summary>
public class BattleRuleTests
{
    /// <summary>
    /// Takes a pooled "Monster" object under the generator's transform and initialises it with the
    /// config row and 0, so every test gets a live monster without loading a scene.
    /// </summary>
    static Monster Spawn(Cfg_monster data)
    {
        Monster monster = PoolMgr.Instance.OutPool("Monster", MonsterGenerator.Instance.transform).GetComponent<Monster>();
        monster.Init(data, 0);
        return monster;
    }

    [Fact]
    public void HitsSlowDoubleStunAndKill()
    {
        RuleSetup.Start();
        Cfg_monster data = new Cfg_monster { index = 1, hp = "100", ms = 1, award = "50", prefabIndex = 3 };
        Monster monster = Spawn(data);
        // From 100 hp a plain hit of 10 leaves 90. Code 1 swaps the dragon_n image for dragon_f.
        monster.changeHp(new Num(10));
        Assert.Equal("血量90", monster.text_hp.text);
        monster.changeHp(new Num(10), 1);
        Assert.True(monster.node_dragon.Find("dragon_f").gameObject.activeSelf);
        Assert.False(monster.node_dragon.Find("dragon_n").gameObject.activeSelf);
        // With code 2 the same 10 costs 20: 100 drops to 90, then 80, then 60.
        monster.changeHp(new Num(10), 2);
        Assert.Equal("血量60", monster.text_hp.text);
        // Code 3 plays the xuanyun animation. The hit leaves 50 of 100, so the bar is half full
        // and the monster lives.
        monster.changeHp(new Num(10), 3);
        Assert.Equal("xuanyun", monster.DG_xuanyun.animation.lastAnimationName);
        Assert.False(monster.isDie);
        Assert.Equal(0.5f, monster.bar_hp.fillAmount);

        // 70 is more than the 50 left, so the monster dies and its node is hidden. For an award of
        // 50 the coins land anywhere from 40 to 59.
        monster.changeHp(new Num(70));
        Assert.True(monster.isDie);
        Assert.False(monster.node.gameObject.activeSelf);
        Assert.InRange(int.Parse(GoldMgr.Instance.coin.value), 40, 59);
        // A second lethal hit on a dead monster pays nothing more.
        monster.changeHp(new Num(70));
        Assert.InRange(int.Parse(GoldMgr.Instance.coin.value), 40, 59);
    }

    [Fact]
    public void FinishedWavesGiveTheirResultTypes()
    {
        RuleSetup.Start();
        ConfigDataMgr c = ConfigDataMgr.Instance;
        MonsterGenerator generator = MonsterGenerator.Instance;
        // In process the generator may have no spawn points, so it gets the transforms of four new
        // empty GameObjects before RefreshWaveInfo runs.
        if (generator.array_trans.Length == 0)
        {
            generator.array_trans = new Transform[4];
            for (int i = 0; i < 4; i++) generator.array_trans[i] = new GameObject("p" + i).transform;
        }
        // boC, the wave count, is read from wave 1's row.
        int boC = c.dic_lv_bo["1/1"].boC;
        for (int bo = 1; bo <= boC; bo++)
        {
            generator.RefreshWaveInfo();
            Cfg_lv_bo wave = c.dic_lv_bo["1/" + bo];
            // Each wave sends one event for each of its c_1 + c_2 monsters. In this pass the last
            // wave's monsters all arrive and every earlier monster dies.
            for (int i = 0; i < wave.c_1 + wave.c_2; i++)
            {
                if (bo == boC) EventCenter.Broadcast(EventType.Game_MonsterArrive);
                else EventCenter.Broadcast<Cfg_monster, Monster>(EventType.Game_MonsterDie, c.dic_monster[wave.m_1], null);
            }
            // After the first wave the result type is still 0. After the last, it is 3 when
            // monsters arrived and 2 in the second pass, where every monster dies and playerLv
            // rises to 2.
            if (bo == 1) Assert.Equal(0, GameMgr.Instance.ResultType);
        }
        Assert.Equal(3, GameMgr.Instance.ResultType);

        for (int bo = 1; bo <= boC; bo++)
        {
            generator.RefreshWaveInfo();
            Cfg_lv_bo wave = c.dic_lv_bo["1/" + bo];
            for (int i = 0; i < wave.c_1 + wave.c_2; i++)
                EventCenter.Broadcast<Cfg_monster, Monster>(EventType.Game_MonsterDie, c.dic_monster[wave.m_1], null);
        }
        Assert.Equal(2, GameMgr.Instance.ResultType);
        Assert.Equal(2, UserMgr.Instance.playerLv);
    }

    [Fact]
    public void ResultAdPaysTheBossAwardThreeTimes()
    {
        RuleSetup.Start();
        ConfigDataMgr c = ConfigDataMgr.Instance;
        Cfg_lv_bo last = c.dic_lv_bo["1/" + c.dic_lv_bo["1/1"].boC];
        // Creating the generator now subscribes it before the boss (m_2 of the last wave) dies, so
        // the boss award can reach the result view.
        _ = MonsterGenerator.Instance; // made now, so it hears the boss die
        EventCenter.Broadcast<Cfg_monster, Monster>(EventType.Game_MonsterDie, c.dic_monster[last.m_2], null);
        // Result type 2 selects the boss panel, and Enable fills text_award, which is read back as
        // the single award.
        GameMgr.Instance.SetResultType(2);
        ViewResult view = (ViewResult)UIMgr.Instance.Show(Paths.VIEW_Result);
        view.Enable();
        Num before = GoldMgr.Instance.coin;
        int award = int.Parse(view.GetComponent<UIUtil>().Get("node_Boss/node_title/text_award").Text.text);
        AdMgr.ShowRewardAd("result");
        // The "result" reward ad adds three times that award, and Num addition keeps the exact
        // digit string for the comparison.
        Assert.Equal((before + new Num(award * 3)).value, GoldMgr.Instance.coin.value);
    }
}
