/// <summary>
/// Lists event identifiers: block, Change-prefixed updates, Game_-prefixed and Ad_-prefixed events.
/// Members have no explicit values, so they number consecutively from zero in declaration order,
/// and inserting one shifts every later value.
/// </summary>
public enum EventType
{
    /// <summary>
    /// 自动建造
    /// </summary>
    block,
    ///货币更新
    ChangeCoin,

    ChangeGem,

    ChangeGold,

    ChangeCell,

    ChangePlayerLv,

    ChangeBo,
    ///////////////////
    ChangeMaxLv,

    ChangeBuyCount,

    ChangeGuideIndex,

    ChangeTaskRed,

    ChangeLuckyRed,
    
    ChangeStoreRed,

    ChangeOutlineState,
///////

    Game_MonsterArrive,

    Game_MonsterDie,

    Game_ASPD_BUFF,

    Game_ReSpawnMonster,

    Game_ShowDeleteAnim,

    Ad_Result,
    Ad_Angry,

    Ad_Lucky,

    Ad_Fly,

    Ad_Store,

    Ad_Outline,
    
    Ad_Gold,

    Ad_confirmAward

}
