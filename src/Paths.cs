using UnityEngine;

/// <summary>
/// Paths are relative to a Resources folder and carry no file extension, as Resources.Load expects.
/// </summary>
public class Paths
{

    #region 预制体文件夹

    /// <summary>
    /// 预制体文件夹
    /// </summary>
    const string PREFAB_FOLDER = "Prefab/";

    /// <summary>
    /// 界面文件夹
    /// </summary>
    public const string VIEW_FOLDER = "Prefab/View/";

    /// <summary>
    /// 龙骨文件夹
    /// </summary>
    public const string DG_FOLDER = "Prefab/Dragon/";

    /// <summary>
    /// 公共界面文件夹
    /// </summary>
    public const string VIEW_COMMON_FOLDER = "Prefab/View/Common/";

    /// <summary>
    /// 普通界面文件夹
    /// </summary>
    public const string VIEW_NORMAL_FOLDER = "Prefab/View/Normal/";

    /// <summary>
    /// 对象池文件夹
    /// </summary>
    public const string POOL_FOLDER = "Prefab/Pool/";

    /// <summary>
    /// 怪物预制体文件夹
    /// </summary>
    public const string DRAGON_FOLDER = "Prefab/Dragon/";

    #endregion

    #region 数据文件夹、

    /// <summary>
    /// 配置数据文件夹
    /// </summary>
    public const string CONFIG_FOLDER = "Config/";

    /// <summary>
    /// 数据等级文件夹
    /// </summary>
    public const string DATA_LEVLE_FOLDER = "Config/Level/";

    #endregion

    #region 界面路径

    /// <summary>
    /// 界面统一尺寸
    /// </summary>
    public const string VIEW_PARENT = "Prefab/View/Common/ViewParent";

    /// <summary>
    /// 界面遮罩
    /// </summary>
    public const string VIEW_MASK = "Prefab/View/Common/ViewMask";

    /// <summary>
    /// 加载界面
    /// </summary>
    public const string VIEW_LOADING = "Prefab/View/Normal/ViewLoading";

    /// <summary>
    /// 主界面
    /// </summary>
    public const string VIEW_HOME = "Prefab/View/Normal/ViewHome";

    /// <summary>
    /// 设置界面
    /// </summary>
    public const string VIEW_SETTING = "Prefab/View/Normal/ViewSetting";

    /// <summary>
    /// 离线收益界面
    /// </summary>
    public const string VIEW_OUTLINE = "Prefab/View/Normal/ViewOutline";

    /// <summary>
    /// 购买金币界面
    /// </summary>
    public const string VIEW_GOLD = "Prefab/View/Normal/ViewGold";

    /// <summary>
    /// 兑换码界面
    /// </summary>
    public const string VIEW_CODE = "Prefab/View/Normal/ViewCode";

    /// <summary>
    /// 提现界面
    /// </summary>
    public const string VIEW_TXJL = "Prefab/View/Normal/ViewTXJL";

    /// <summary>
    /// 提现成功界面
    /// </summary>
    public const string VIEW_TXTIP = "Prefab/View/Normal/ViewTXTip";

    /// <summary>
    /// 奖励界面
    /// </summary>
    public const string VIEW_AWARD = "Prefab/View/Normal/ViewAward";

    /// <summary>
    /// 幸运界面
    /// </summary>
    public const string VIEW_LUCKY = "Prefab/View/Normal/ViewLucky";

    /// <summary>
    /// 任务界面
    /// </summary>
    public const string VIEW_TASK = "Prefab/View/Normal/ViewTask";

    /// <summary>
    /// 商店界面
    /// </summary>
    public const string VIEW_STORE = "Prefab/View/Normal/ViewStore";

    /// <summary>
    /// 狂躁界面
    /// </summary>
    public const string VIEW_ANGRY = "Prefab/View/Normal/ViewAngry";

    /// <summary>
    /// 引导界面
    /// </summary>
    public const string VIEW_GUIDE = "Prefab/View/Normal/ViewGuide";

    /// <summary>
    /// 引导提示界面
    /// </summary>
    public const string VIEW_GUIDE_TIP = "Prefab/View/Normal/ViewGuideTip";

    /// <summary>
    /// 二次领取界面
    /// </summary>
    public const string VIEW_CONFIRM_AWARD = "Prefab/View/Normal/ViewConfirmAward";

    /// <summary>
    /// 用户协议
    /// </summary>
    public const string VIEW_AGREEMENT = "Prefab/View/Normal/ViewAgreement";

    /// <summary>
    /// 结算界面
    /// </summary>
    public const string VIEW_Result = "Prefab/View/Normal/ViewResult";

    /// <summary>
    /// BOSS挑战
    /// </summary>
    public const string VIEW_BOSS = "Prefab/View/Normal/ViewBoss";

    /// <summary>
    /// 解锁新萌
    /// </summary>
    public const string VIEW_UNLOCKNEWDRAGON = "Prefab/View/Normal/ViewUnlockNewDragon";

    /// <summary>
    /// 飞机
    /// </summary>
    public const string VIEW_FLY = "Prefab/View/Normal/ViewFly";

    #endregion

    #region 图片资源

    /// <summary>
    /// 防御塔图标
    /// </summary>
    public const string IMG_DEF = "UI/Defender/";

    /// <summary>
    /// 按钮图标
    /// </summary>
    public const string IMG_BTN = "UI/btn/";

    #endregion

    #region 对象池定义

    /// <summary>
    /// 商店滚动列表
    /// </summary>
    public const string POOL_STORE_CELL = "StoreCell";

    /// <summary>
    /// 任务滚动列表
    /// </summary>
    public const string POOL_TASK_CELL = "TaskCell";

    /// <summary>
    /// 萌龙预制体
    /// </summary>
    public const string POOL_DEFENDER_CELL = "Prefab/Pool/DefenderCell";

    /// <summary>
    /// 萌龙对象池名称
    /// </summary>
    public const string POOL_DEFENDER = "Defender";

    /// <summary>
    /// 飞机对象池名称
    /// </summary>
    public const string POOL_FLY = "Fly";

    /// <summary>
    /// 怪物对象池名称
    /// </summary>
    public const string POOL_MONSTER = "Monster";

    /// <summary>
    /// 子弹弹夹
    /// </summary>
    public const string POOL_ZIDAN = "Zidan";

    /// <summary>
    /// 防御塔蛋预制体
    /// </summary>
    public const string POOL_DEFENDER_EGG = "DefenderEgg";

    /// <summary>
    /// 金币动画预制体
    /// </summary>
    public const string POOL_ANIM_COIN = "AnimCoin";

    /// <summary>
    /// 钻石动画预制体
    /// </summary>
    public const string POOL_ANIM_GEM = "AnimGem";

    #endregion

    #region 试图界面配置

    /// <summary>
    /// 怪物预制体文件夹
    /// </summary>
    public const string DG_MONSTER = "Prefab/Dragon/Monster/";

    /// <summary>
    /// 怪物预制体文件夹
    /// </summary>
    public const string DG_DEFENDER = "Prefab/Dragon/Defender/";

    #endregion

}
