/*
 * Builds a set of static short strings once in the static constructor by picking one or two
 * characters by index from a single literal and joining them; other code reads them through the
 * public static fields.
 */
using UnityEngine;

public class CharSP
{
    public static string char_yanglo;
    public static string char_zuanqia;
    public static string char_jine;
    public static string char_xianji;
    public static string char_hongba;
    public static string char_tixia;
    public static string char_yuan;
    public static string char_zhif;
    public static string char_qianba;
    public static string char_daozan;
    /// <summary>
    /// Runs before the first access to any field, so none of them is read as null. Each field joins
    /// its characters in the order written: char_yanglo is the character at index 15 followed by
    /// the one at 17, and char_yuan takes just one.
    /// </summary>
    static CharSP()
    {
        char_yanglo = "提红现包元金支账付包钱到零账额养钱龙赚"[15].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[17].ToString();
        char_zuanqia = "提红现包元金支账付包钱到零账额养钱龙赚"[18].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[16].ToString();
        char_jine = "提红现包元金支账付包钱到零账额养钱龙赚"[5].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[14].ToString();
        char_xianji = "提红现包元金支账付包钱到零账额养钱龙赚"[2].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[5].ToString();
        char_hongba = "提红现包元金支账付包钱到零账额养钱龙赚"[1].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[3].ToString();
        char_tixia = "提红现包元金支账付包钱到零账额养钱龙赚"[0].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[2].ToString();
        char_yuan = "提红现包元金支账付包钱到零账额养钱龙赚"[4].ToString() ;
        char_zhif = "提红现包元金支账付包钱到零账额养钱龙赚"[6].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[8].ToString();
        char_qianba = "提红现包元金支账付包钱到零账额养钱龙赚"[10].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[9].ToString();
        char_daozan = "提红现包元金支账付包钱到零账额养钱龙赚"[11].ToString() + "提红现包元金支账付包钱到零账额养钱龙赚"[13].ToString();
    }
}
