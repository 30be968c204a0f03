/// <summary>
/// 用户数据mgr
/// </summary>
public class UserMgr : NormalSingleton<UserMgr>
{
    public bool IsFirstLogin
    {
        // The player counts as first login while the stored isF is 0. RefreshFirstLoginState
        // writes 1 to end that state.
        get => DataMgr.Instance.Get<int>("isF") == 0;
        private set { }
    }
    public int playerLv
    {
        get;
        private set;
    }
    public bool IsVisitor
    {
        get;
        private set;
    }

    public void Init()
    {
        // GoldMgr.Init reads IsFirstLogin, so isF must still be 0 here for the first-login coin
        // grant.
        NormalSingleton<CellMgr>.Instance.Init();
        NormalSingleton<GoldMgr>.Instance.Init();
        NormalSingleton<DailyMgr>.Instance.Init();
        ReadLocalPlayerData();
    }

    /// <summary>
    /// 玩家等级升级
    /// </summary>
    public void Lvup()
    {
        this.playerLv += 1;
        NormalSingleton<DataMgr>.Instance.Set("playerLv", this.playerLv);
        EventCenter.Broadcast(EventType.ChangePlayerLv);
    }

    /// <summary>
    /// 读取本地玩家信息
    /// </summary>
    private void ReadLocalPlayerData()
    {
        // Each read sets IsVisitor to true. SetVisitor writes isV, but this method does not read
        // it back.
        IsVisitor = true;
        int v = DataMgr.Instance.Get<int>("playerLv");
        // A stored 0, as for a new player, becomes level 1.
        this.playerLv = v == 0 ? 1 : v;
    }

    /// <summary>
    /// 0 not visitor,1 visitor
    /// </summary>
    /// <param name="state"></param>
    public void SetVisitor(int state)
    {
        IsVisitor = state == 1;
        DataMgr.Instance.Set("isV", state);
    }

    public void RefreshFirstLoginState()
    {
        DataMgr.Instance.Set("isF", 1);
    }

    public void SetPlayerLv(int lv)
    {
        // Levels above 60 are clamped to 60, while Lvup adds one with no cap.
        if (lv > 60)
            lv = 60;
        this.playerLv = lv;
        DataMgr.Instance.Set("playerLv", this.playerLv);
    }
}
