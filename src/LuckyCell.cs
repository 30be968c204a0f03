/*
 * Fills one reward entry with an amount and an icon. Coins and gems label the count and use the
 * sprite for type. Red amounts are stored in hundredths, so 250 shows 2.5 with the yuan sign, and
 * they always use sprite 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckyCell : PoolBase
{
    public Text text_count;
    public Image img_icon;
    [Header("type 0=red  123 = coin  456 = gem")]
    public Sprite[] array_sp;
    int index;
    public void InitCoin(Num count, int type)
    {
        text_count.text = count.ToString() + "金币";
        img_icon.overrideSprite = array_sp[type];
        img_icon.SetNativeSize();
    }
    public void InitGem(int count, int type)
	{
        text_count.text = count.ToString() + "钻石";
		img_icon.overrideSprite = array_sp[type];
		img_icon.SetNativeSize();
	}
    public void InitRed(int count, int type)
    {
        text_count.text = (count / 100.0f).ToString() + CharSP.char_yuan;
        img_icon.overrideSprite = array_sp[0];
        img_icon.SetNativeSize();
    }
}
