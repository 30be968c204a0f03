/// <summary>
/// Node look-up for the view that UIMgr is setting up or showing, or showed last.
/// </summary>
public static class Util
{
    public static UINode Get(string path)
    {
        ViewBase view = UIMgr.Instance.CurView;
        UIUtil util = view.GetComponent<UIUtil>();
        if (util == null)
        {
            util = view.gameObject.AddComponent<UIUtil>();
            util.Init();
        }
        return util.Get(path);
    }
}
