/// <summary>
/// Withdrawal-records view opened from ViewGold. Only the close button has behaviour here.
/// </summary>
[BindPrefab("Prefab/View/Normal/ViewTXJL")]
public class ViewTXJL : ViewBase
{
    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
    }
}
