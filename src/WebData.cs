/// <summary>
/// Plain data holder with settable properties: mostly ints, two float bases and a two-dimensional
/// int array tx. It has no behavior.
/// </summary>
public class WebData
{
    public int gid { get; set; }
    public int ts { get; set; }
    public int ins_ad_n { get; set; }
    public int ins_ad_level { get; set; }
    public float unlock_coin_base { get; set; }
    public int unlock_mts { get; set; }
    public float levelup_coin_base { get; set; }
    public int levelup_mts { get; set; }
    public int daily_mts { get; set; }
    public int lottery_times { get; set; }
    public int first_rp_ad { get; set; }
    public int[,] tx { get; set; }
}
