/// <summary>
/// 新手引导mgr
/// </summary>
public class GuideMgr : MonoSingleton<GuideMgr>
{
    public const int MAX_GUIDE_INDEX = 7;
    public static int Index_guide;

    public bool isPassGuide
    {
        // The guide counts as passed once Index_guide reaches 7 or more.
        get => Index_guide >= MAX_GUIDE_INDEX;
    }
}
