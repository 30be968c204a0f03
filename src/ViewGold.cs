/*
 * Page showing the balance, a set of amount toggles built from tx_info, and the level needed for
 * the chosen amount. Each Enable runs InitToggle, which fills the toggles and rebinds their
 * listeners, and then InitTxCountList, which loads the saved per-row counts and locks used
 * one-time rows. This order matters because InitTxCountList reads the toggles array that
 * InitToggle builds. Enable then selects the first one-time row not yet used, or the row after
 * those, and draws its requirement; ClickToggle does the same for later picks. InitUI also places
 * the sections for tall screens.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using static Util;

[BindPrefab("Prefab/View/Normal/ViewGold")]
public class ViewGold : ViewBase
{
    private Transform node_1;
    private Transform node_2;
    private Transform node_3;
    private Transform node_4;
    private Transform node_5;
    private Transform node_need;
    private Button btn_tx;
    private Text text_gold, text_nick;
    private Image img_icon;

    Toggle toggle0;
    Toggle toggle1;
    Toggle toggle2;
    Toggle toggle3;
    Toggle toggle4;
    Toggle toggle5;
    Toggle[] toggles;
    Text text_needDesc;
    Text text_bar;
    Image img_bar;
    /// <summary>
    /// The row count is tx_info.Length / 3, here 4. Amounts are in hundredths, so 30 shows as 0.3
    /// and 3000 as 30. Type 1 rows can be taken once, and the type also selects frame_1 or frame_2.
    /// </summary>
    int[,] tx_info = new int[,] { { 30, 1, 5 }, { 3000, 1, 0 }, { 5000, 2, 0 }, { 10000, 2, 0 } };//金额，类型（新人专享，普通）,解锁条件
    /// <summary>
    /// Indexed like the tx_info rows, and replaced by the saved array in InitTxCountList.
    /// </summary>
    int[] array_txCount = new int[6]; // 被提现过的记录
    /// <summary>
    /// needLv, gold_selected and index_selected describe the current pick. Enable sets the first
    /// two, and ClickToggle sets all three.
    /// </summary>
    int needLv = 0;
    int gold_selected = 0;
    int index_selected;

    public override void Init()
    {
    }

    public override void Enable()
    {
        InitToggle();
        InitTxCountList();


        // Counts used type-1 rows up to the first unused one. With no records it stops at row 0
        // (0.3, level 5). With row 0 used it stops at row 1 (30, level 0). With rows 0 and 1 used,
        // rows 2 and 3 are skipped as type 2, giving 2.
        int available = 0;
        for (int i = 0; i < tx_info.Length / 3; i++)
        {
            if (tx_info[i, 1] == 1)
            {
                if (array_txCount[i] < 1)
                {
                    break;
                }
                else
                {
                    available++;
                }
            }
        }
        needLv = tx_info[available, 2];
        // A Toggle fires onValueChanged only when its value changes, so the display is also
        // written here in case the toggle was already selected.
        toggles[available].isOn = true;

        text_needDesc.text = string.Format("通过第{0}关", needLv);
        // Progress counts levels passed as playerLv - 1, and the text caps at needLv: playerLv 3
        // with needLv 5 shows 2/5, and playerLv 9 shows 5/5.
        text_bar.text = string.Format("{0}/{1}", NormalSingleton<UserMgr>.Instance.playerLv - 1 > needLv ? needLv : NormalSingleton<UserMgr>.Instance.playerLv - 1, needLv);
        img_bar.fillAmount = ((NormalSingleton<UserMgr>.Instance.playerLv - 1) / 1f) / needLv;

        text_gold.text = string.Format("{0}", NormalSingleton<GoldMgr>.Instance.gold / 100f);
        gold_selected = tx_info[available, 0];

        // node_need
        if (needLv <= 0)
        {
            // With no requirement, node_need is hidden and node_4 shrinks in height from 370 to
            // 280.
            node_need.gameObject.SetActive(false);
            node_4.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 280);
        }
        else
        {
            node_need.gameObject.SetActive(true);
            node_4.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 370);
        }
    }

    public override void InitBtn()
    {
        Get("node_top1/btn_tixian").AddListener(ClickTixianJilu);
        Get("node_top1/btn_back").AddListener(Close);
        Get("node_top2/btn_bind").AddListener(ClickBind);
        Get("node_top3/img_wx").AddListener(ClickShare);
        Get("node_top3/img_f2f").AddListener(ClickF2F);
        Get("node_top3/img_wxq").AddListener(ClickShare);
        Get("btn_tixian").AddListener(ClickTX);
    }

    public override void InitUI()
    {
        node_1 = Get("node_top1").Trans;
        node_2 = Get("node_top2").Trans;
        node_3 = Get("node_top3").Trans;
        node_4 = Get("node_top4").Trans;
        node_5 = Get("node_top4/node_top5").Trans;
        node_need = Get("node_top4/node_need").Trans;
        btn_tx = Get("btn_tixian").Btn;
        Get("node_top1/text_title").Text.text = string.Format("我的{0}", CharSP.char_qianba);
        Get("node_top1/text_jine").Text.text = string.Format("可{0}{1}（元）", CharSP.char_tixia, CharSP.char_jine);
        text_gold = Get("node_top1/text_gold").Text;
        Get("node_top1/btn_tixian").Text.text = string.Format("{0}记录", CharSP.char_tixia);
        Get("node_top2/text_wxtx").Text.text = string.Format("微信{0}", CharSP.char_tixia);
        text_nick = Get("node_top2/text_nick").Text;
        img_icon = Get("node_top2/img_icon").Img;
        toggle0 = Get("node_top4/Group/tog_0").Tog;
        toggle1 = Get("node_top4/Group/tog_1").Tog;
        toggle2 = Get("node_top4/Group/tog_2").Tog;
        toggle3 = Get("node_top4/Group/tog_3").Tog;
        toggle4 = Get("node_top4/Group/tog_4").Tog;
        toggle5 = Get("node_top4/Group/tog_5").Tog;
        Get("node_top4/text_tixianjine").Text.text = string.Format("{0}{1}", CharSP.char_tixia, CharSP.char_jine);
        Get("node_top4/node_need/text_xuqiu").Text.text = string.Format("{0}条件", CharSP.char_tixia);
        text_needDesc = Get("node_top4/node_need/text_need_desc").Text;
        text_bar = Get("node_top4/node_need/text_bar").Text;
        img_bar = Get("node_top4/node_need/img_bar").Img;
        Get("node_top4/node_top5/text_shuomingDesc").Text.text = string.Format("1.由于微信{0}需要实名制。非实名用户账户无法支持{1}，请务必将{2}的微信号进行实名认证。" +
                                                                                  "\n2.“新人专享”福利，每个账号仅可享受1次" +
                                                                                  "\n3.每日可申请{3}1次，若当日限额已满，请次日申请"
                                                                                  , CharSP.char_zhif, CharSP.char_tixia, CharSP.char_tixia, CharSP.char_tixia);
        InitSpace();
    }
    private void InitSpace()
    {
        float height = Screen.height;
        float width = Screen.width;
        
        // Tall screens such as 2436 by 1125 (ratio about 2.17) get fixed positions; 1920 by 1080
        // (about 1.78) keeps the prefab layout.
        if (height / width >= 2)//2436/1125
        {
            node_1.transform.localPosition = new Vector3(0, 667);
            node_2.localPosition = new Vector3(0, 387);
            node_3.localPosition = new Vector3(0, 212);
            node_4.localPosition = new Vector3(0, 107);
            node_5.localPosition = new Vector3(0, -510);

            btn_tx.transform.localPosition = new Vector3(0, -623);

            return;
        }
    }
    private void InitToggle()
    {
        toggles = new Toggle[6];
        toggles[0] = toggle0;
        toggles[1] = toggle1;
        toggles[2] = toggle2;
        toggles[3] = toggle3;
        toggles[4] = toggle4;
        toggles[5] = toggle5;

        // 金额初始化
        for (int i = 0; i < 6; i++)
        {
            Debug.Log(i);
            // Toggles past the last tx_info row, here 4 and 5, are hidden.
            if (i < tx_info.Length / 3)
            {
                toggles[i].GetComponent<Image>().overrideSprite = NormalSingleton<LoadMgr>.Instance.LoadImage("UI/goldCell/frame_" + tx_info[i, 1]);
                toggles[i].transform.Find("text_awrad").GetComponent<Text>().text = (tx_info[i, 0] / 100f).ToString();
            }
            else
            {
                toggles[i].gameObject.SetActive(false);
            }
        }
        // 单选事件
        // Enable runs this on every opening, so the listeners from the last opening go first.
        foreach (Toggle toggle in toggles) toggle.onValueChanged.RemoveAllListeners();
        // Each lambda passes its own toggle, so ClickToggle can read the row index from that
        // toggle's name.
        toggle0.onValueChanged.AddListener((bool value) => ClickToggle(toggle0, value));
        toggle1.onValueChanged.AddListener((bool value) => ClickToggle(toggle1, value));
        toggle2.onValueChanged.AddListener((bool value) => ClickToggle(toggle2, value));
        toggle3.onValueChanged.AddListener((bool value) => ClickToggle(toggle3, value));
        toggle4.onValueChanged.AddListener((bool value) => ClickToggle(toggle4, value));
        toggle5.onValueChanged.AddListener((bool value) => ClickToggle(toggle5, value));
    }

    private void InitTxCountList()
    {
        string inString = NormalSingleton<DataMgr>.Instance.Get<string>("txCountList");
        // Counts are saved as a JSON int array; a null or empty value starts with six zeros.
        if (string.IsNullOrEmpty(inString))
        {
            array_txCount = new int[6];
        }
        else
        {
            array_txCount = JsonConvert.DeserializeObject<int[]>(inString);
        }
        // Used one-time rows become uninteractable, while type 2 rows stay open. The toggles array
        // must already be filled by InitToggle.
        for (int i = 0; i < tx_info.Length / 3; i++)
        {
            if (tx_info[i, 1] == 1 && array_txCount[i] >= 1)
            {
                toggles[i].interactable = false;
            }
        }
    }


    private void ClickToggle(Toggle toggle, bool isOn)//Toggle按钮回调函数
    {
        // Switching off is ignored, so only the newly chosen toggle updates the display.
        if (isOn)
        {
            // The fifth character of the name is the row index: tog_3 gives 3, so the names must
            // stay single-digit tog_N.
            int i = int.Parse(toggle.gameObject.name[4].ToString());
            needLv = tx_info[i, 2];
            gold_selected = tx_info[i, 0];

            // node_need
            if (needLv <= 0)
            {
                node_need.gameObject.SetActive(false);
                node_4.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 280);
            }
            else
            {
                node_need.gameObject.SetActive(true);
                node_4.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 370);
            }
            text_needDesc.text = string.Format("通过第{0}关", needLv);
            img_bar.fillAmount = ((NormalSingleton<UserMgr>.Instance.playerLv - 1)) / 1f / needLv;
            text_bar.text = string.Format("{0}/{1}", NormalSingleton<UserMgr>.Instance.playerLv - 1 > needLv ? needLv : NormalSingleton<UserMgr>.Instance.playerLv - 1, needLv);
            index_selected = i;
        }
    }
    void ClickBind()
    {
        Debug.Log("点击绑定");
    }
    void ClickTixianJilu()
    {
        Debug.Log("点击记录");
        // Opens ViewTXJL; ClickF2F below opens ViewCode the same way.
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewTXJL", false);
    }
    void ClickF2F()
    {
        Debug.Log("点击面对面");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewCode", false);
    }
    void ClickShare()
    {
        Debug.Log("点击分享");
    }
    void ClickTX()
    {

    }
}
