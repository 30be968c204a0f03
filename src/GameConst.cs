using UnityEngine;

public class GameConst
{
    /// <summary>
    /// Reference resolution in pixels, a 750 by 1334 portrait layout.
    /// </summary>
    public const int DESIGN_WIDTH = 750;
    public const int DESIGN_HEIGHT = 1334;

    /// <summary>
    /// 版本号
    /// </summary>
    public const string VERSION = "1.0.0";

    /// <summary>
    /// 最大幸运值
    /// </summary>
    public const int MAX_LUCKYCOUNT = 5;

    /// <summary>
    /// 白龙与红龙射速差
    /// </summary>
    public const int RARIO_ASPD = 2;

    /// <summary>
    /// 白龙与红龙攻击力差
    /// </summary>
    public const int RATIO_ATK = 1;

    /// <summary>
    /// 特殊符号
    /// </summary>
    public const string CHAR_SPECIAL = "提红现包元金支账付包钱到零账额养钱龙赚";


    /// <summary>
    /// 怪物称呼
    /// </summary>
    public const int MS_MONSTER = 100;

    /// <summary>
    /// 防御塔的最大数量
    /// </summary>
    public const int MAX_DEFENDER = 60;

    /// <summary>
    /// 怪物的最大数量
    /// </summary>
    public const int MAX_MONSTER = 60;

    /// <summary>
    /// 防御塔的种类
    /// </summary>
    public const int MAX_DEFENDER_TYPE = 10;

    /// <summary>
    /// 怪物的种类
    /// </summary>
    public const int MAX_MONSTER_TYPE = 10;

    /// <summary>
    /// 主页红包点击最大数
    /// </summary>
    public const int MAX_REDAD_COUNT1 = 10;

    /// <summary>
    /// 个人中心红包点击最大数
    /// </summary>
    public const int MAX_REDAD_COUNT2 = 5;

    /// <summary>
    /// 商店广告CD
    /// </summary>
    public const int TIME_AD_CD_SHOP = 180;

    /// <summary>
    /// 飞机不使用广告 的CD 秒
    /// </summary>
    public const int TIME_FLY_CD_NORMAL = 30;

    /// <summary>
    /// 飞机不使用广告 的时速率
    /// </summary>
    public const int TIME_FLY_ASYNC_NORMAL = 30;

    /// <summary>
    /// 飞机广告时 需要几个蛋
    /// </summary>
    public const int COUNT_EGG_FLY_AD = 4;

    /// <summary>
    /// 飞机时钻石消耗
    /// </summary>
    public const int COST_FLY = 3;


    /// <summary>
    /// 飞机使用广告 的时速率
    /// </summary>
    public const int TIME_FLY_ASYNC_AD = 60;


    /// <summary>
    /// 狂躁Buff
    /// </summary>
    public const int TIME_BUFF = 30;

    /// <summary>
    /// 狂躁Buff消耗
    /// </summary>
    public const int COST_BUFF = 3;

    /// <summary>
    /// 狂躁时加速
    /// </summary>
    public const int SPD_BUFF = 2;

    /// <summary>
    /// 狂躁时射速加成
    /// </summary>
    public const int SPD_WEAPON = 600;

    /// <summary>
    /// 离线收益消耗
    /// </summary>
    public const int COST_OUTLINE = 5;


    /// <summary>
    /// 货币单位
    /// </summary>
    public static string[] BINGINT_UNITS = new string[] { "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn", "oo", "pp", "qq", "rr", "ss", "tt", "uu", "vv", "ww", "xx", "yy", "zz" };
}
