/*
 * Drives the main home screen: it binds UI nodes by path, wires buttons, and keeps coin, gem,
 * gold, level, wave and fast-buy labels in sync through EventCenter listeners added in
 * RegisterEvent and removed in RemoveEvent. Init runs a fixed order: it builds the defender cells
 * first, because this fills list_cellPos, which the guide steps 3 and 4 read. On first login a
 * step-by-step guide advances the shared counter GuideMgr.Index_guide, from fast-buy clicks and
 * from the ChangeGuideIndex event. Update polls GameMgr's buff timestamp every half second to
 * switch SPD_Buff and show a countdown, and once a second refreshes the last exit time stamp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;
//主界面
[BindPrefab("Prefab/View/Normal/ViewHome")]
public class ViewHome : ViewBase
{
	//设置btn
	private Transform node_setting;
	//coin显示
	private Text text_coin;
	//钻石显示
	private Text text_gem;
	//gold显示
	private Text text_gold;
	/// <summary>
	/// Shown only when CheckOutLine finds offline earnings to collect.
	/// </summary>
	private Button btn_outline;
	private Text text_lastlv;
	private Text text_curlv;
	private Text text_nextlv;
	/// <summary>
	/// Receives "current/max" text from RefreshBo on each ChangeBo event.
	/// </summary>
	private Text text_xiaobo;
	//动画图片
	private Image img_anim1;
	/// <summary>
	/// Scrolls together with img_anim1 in an endless loop started by InitAnim.
	/// </summary>
	private Image img_anim2;
	/// <summary>
	/// Hidden while the speed buff is active and shown again when it ends; see Update.
	/// </summary>
	private Transform node_angry_btn;
	private Text text_buffTime;
	/// <summary>
	/// The guide hole is sized and placed over this button at steps 1, 2, 5 and 6.
	/// </summary>
	private Transform node_fastbuy_btn;
	private Text text_fastbuy_cost;
    private Image img_fastbuy_icon;
    private Transform img_lucky_free;
    private Transform img_task_red;
    private Transform img_store_free;
    
    //新手引导
    private Transform node_guide_event;
    private Transform node_guide_event_mask;
    private Text text_guide;
    private Transform node_hand;
    /// <summary>
    /// Shown only in the drag steps 3 and 4, at a fixed local position each.
    /// </summary>
    private Transform node_guide_Img;
    //删除怪物的动画
    private UnityArmatureComponent dragon_d;
	/// <summary>
	/// InitCell must run before CheckGuide, since guide steps 3 and 4 index list_cellPos; RedUpdate
	/// here finds timer_red at its start value of 1 and so refreshes the lucky dot at once.
	/// </summary>
	public override void Init()
	{
		MonoSingleton<AudioMgr>.Instance.PlayAudio("BGM");
		InitCell();
		InitAnim();
		RefreshShow();
		RedUpdate();
		CheckGuide();
		NormalSingleton<DailyMgr>.Instance.ChangeTaskCount(0);
		CheckOutLine();
    } 
    public override void InitUI()
    {
	    // Resolves every node by path under this view; a renamed prefab node breaks the matching
	    // lookup.
	    node_setting = Util.Get("node_top/btn_setting").Trans;
	    text_coin = Util.Get("node_top/img_coinbg/text_coin").Text;
	    text_gem = Util.Get("node_top/img_gembg/text_gem").Text;
	    text_gold = Util.Get("node_top/btn_gold/text_gold").Text;
	    btn_outline = Util.Get("node_top/btn_outline").Btn;
	    text_lastlv = Util.Get("node_top/node_boshu/img_bg0/text_last").Text;
	    text_curlv = Util.Get("node_top/node_boshu/img_bg1/text_cur").Text;
	    text_nextlv = Util.Get("node_top/node_boshu/img_bg2/text_next").Text;
	    text_xiaobo = Util.Get("node_top/node_boshu/img_bg3/text_xiaobo").Text;
	    img_anim1 = Util.Get("node_top/node_boshu/mask/anim1").Img;
	    img_anim2 = Util.Get("node_top/node_boshu/mask/anim2").Img;
	    node_angry_btn = Util.Get("node_bottom/btn_angry/node_angry_btn").Trans;
	    text_buffTime = Util.Get("node_bottom/btn_angry/text_buffTime").Text;
	    node_fastbuy_btn = Util.Get("node_bottom/btn_fastBuy").Trans;
	    text_fastbuy_cost = Util.Get("node_bottom/btn_fastBuy/text_fastbuy_cost").Text;
	    img_fastbuy_icon = Util.Get("node_bottom/btn_fastBuy/img_fastbuy_icon").Img;
	    
	    node_guide_event = Util.Get("Guide/EventHole").Trans;
	    node_guide_event_mask = Util.Get("Guide/EventHole/EventMask").Trans;
	    text_guide = Util.Get("Guide/text_guide").Text;
	    node_hand = Util.Get("Guide/node_hand").Trans;
	    node_guide_Img = Util.Get("Guide/ImgHole").Trans;
	    img_task_red = Util.Get("node_top/btn_task/img_red").Trans;
	    img_lucky_free = Util.Get("node_top/btn_lucky/img_red").Trans;
	    img_store_free = Util.Get("node_bottom/btn_store/img_red").Trans;
	    dragon_d = Util.Get("node_middle/img_delete").Trans.GetComponentInChildren<UnityArmatureComponent>();
	    dragon_d.gameObject.SetActive(false);
	    // Visitors get no gold button, and the offline button moves to x 292 on the row of the
	    // lucky button's parent; other users put it on the row of the task button's parent.
	    Util.Get("node_top/btn_gold").Go.SetActive(!NormalSingleton<UserMgr>.Instance.IsVisitor);
	    Util.Get("node_top/btn_outline").Trans.localPosition = NormalSingleton<UserMgr>.Instance.IsVisitor ? new Vector3(292, img_lucky_free.parent.localPosition.y) : new Vector3(292, img_task_red.parent.localPosition.y); 
    }

	public override void InitBtn()
	{
		Util.Get("node_top/btn_setting").AddListener(ClickSetting);
		Util.Get("node_top/btn_lucky").AddListener(ClickLucky);
		Util.Get("node_top/btn_gold").AddListener(ClickGold);
		Util.Get("node_top/btn_outline").AddListener(ClickOutline);
        Util.Get("node_top/btn_task").AddListener(ClickTask);
        Util.Get("node_bottom/btn_fastBuy").AddListener(ClickFastBuy);
        Util.Get("node_bottom/btn_angry").AddListener(ClickAngry);
        Util.Get("node_bottom/btn_store").AddListener(ClickStore);
    }
	/// <summary>
	/// 检测引导
	/// </summary>
   void CheckGuide()
    {
	    // The whole Guide layer is visible only on first login.
	    Util.Get("Guide").Go.SetActive(NormalSingleton<UserMgr>.Instance.IsFirstLogin);
		if (NormalSingleton<UserMgr>.Instance.IsFirstLogin)
		{
			// Starts at 0 because ChangeGuideIndex increments before it switches, so this first
			// call shows step 1.
			GuideMgr.Index_guide = 0;
			node_guide_event.gameObject.SetActive(true);
			ChangeGuideIndex();
		}
		else
		{
			node_guide_event.gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// 转化引导
    /// </summary>
    void ChangeGuideIndex()
    {
	    Debug.Log("第" + GuideMgr.Index_guide + "步引导");
	    string text = "";
        // Increments first, so the switch sees the new step. Steps 1, 2, 5 and 6 wait on
        // ClickFastBuy; steps 3 and 4 wait on the ChangeGuideIndex event. E.g. the press at step 2
        // gives 3, which shows the drag from cell 1 to cell 0.
        GuideMgr.Index_guide++;
        switch (GuideMgr.Index_guide)
        {
	        case 1:
	            text = "点击这里招募一条萌龙";
		        Guide_FastBuy();
				break;
	        case 2:
		        text = "再点一次";
		        Guide_FastBuy();
		        break;
	        case 5:
		        Guide_hideHand();
		        text = "招募更多萌龙并抵御怪物来袭";
		        Guide_FastBuy();
		        break;
	        case 6:
		        text = "招募更多萌龙并抵御怪物来袭";
		        Guide_FastBuy();
		        break;
	        case 3:
		        text = "拖动到这里合成一条新萌龙";
		        // Needs at least two recorded cells here and four at step 4, which reads
		        // list_cellPos[3].
		        Guide_showHand(list_cellPos[1],list_cellPos[0]);
				Guide_move1();
		        break;
	        case 4:
		        text = "移动萌龙来抵御怪物";
		        Guide_showHand(list_cellPos[0],list_cellPos[3]);
		        Guide_move2();
		        break;
	        case 7:
		        Guide_hideHand();
		        // Step 7 ends the guide: it hides the layer, stores that first login is done and
		        // broadcasts a monster respawn with 0.
		        Util.Get("Guide").Go.SetActive(false);
                NormalSingleton<UserMgr>.Instance.RefreshFirstLoginState();
		        EventCenter.Broadcast(EventType.Game_ReSpawnMonster, 0);
		        break;
        }

        // Steps not handled by the switch, such as 7, leave text empty and clear the guide label.
        text_guide.text = text;
    }

	#region 按钮回调
	//点击设置
	void ClickSetting()
	{
		Debug.Log("点击设置");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewSetting", false);
	}

	//点击转盘
	void ClickLucky()
    {
		Debug.Log("点击转盘");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewLucky", false);
    }

	//点击钱包
	void ClickGold()
    {
		Debug.Log("点击qian包");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewGold", true);
    }

	//点击离线收益
	void ClickOutline()
    {
		Debug.Log("点击离线");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewOutline", true);
    }
	//点击任务
    void ClickTask()
    {
		Debug.Log("点击任务");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewTask", false);
    }
	//点击快速购买
    void ClickFastBuy()
    {
		Debug.Log("点击快速购买");
        // The buy runs before the guide check, so the step advances only after the purchase call
        // returns.
        NormalSingleton<CellMgr>.Instance.FasBuy();
        // Only the steps that point at the fast-buy button advance on a click; clicks at other
        // steps leave the guide where it is.
        if (GuideMgr.Index_guide == 1 || GuideMgr.Index_guide == 2 || GuideMgr.Index_guide == 5 || GuideMgr.Index_guide == 6)
        {
	        ChangeGuideIndex();
        }
    }

	//点击愤怒
	void ClickAngry()
	{
		Debug.Log("点击愤怒");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewAngry", false);
	}
	//点击商店
	void ClickStore()
	{
		Debug.Log("点击商店");
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewStore", false);
    }
    #endregion
    /// <summary>
    /// 刷新显示
    /// </summary>
    void RefreshShow()
    {
	    RefreshCoin();
		RefreshGem();
		RefreshGold();
		RefreshPlayerLv();
		RefreshFastBuy();
    }
    void AddCapacityCoin()
    {
	}
    /// <summary>
    /// 刷新coin
    /// </summary>
    void RefreshCoin()
    {
	    text_coin.text=NormalSingleton<GoldMgr>.Instance.coin.ToString();
    }
    /// <summary>
    /// 刷新钻石
    /// </summary>
    void RefreshGem()
    {
        text_gem.text = NormalSingleton<GoldMgr>.Instance.gem.ToString();
    }
    /// <summary>
    /// 刷新货币
    /// </summary>
    void RefreshGold()
    {
        // Gold is held in hundredths: a value of 1234 shows as 12.34 followed by CharSP.char_yuan.
        text_gold.text = (NormalSingleton<GoldMgr>.Instance.gold/100f)+CharSP.char_yuan;
    }
    /// <summary>
    /// 刷新玩家等级
    /// </summary>
    void RefreshPlayerLv()
    {
        // Shows the neighbours of the current level: playerLv 5 gives 4, 5 and 6.
        text_lastlv.text = (NormalSingleton<UserMgr>.Instance.playerLv-1).ToString();
        text_curlv.text = (NormalSingleton<UserMgr>.Instance.playerLv).ToString();
        text_nextlv.text = (NormalSingleton<UserMgr>.Instance.playerLv+1).ToString();
    }
    /// <summary>
    /// 刷新波数
    /// </summary>
    /// <param name="curbo"></param>
    /// <param name="maxbo"></param>
    void RefreshBo(int curbo, int maxbo)
    {
	    // E.g. curbo 3 and maxbo 10 give "3/10".
	    text_xiaobo.text = curbo + "/" + maxbo;
	}
    /// <summary>
    /// 刷新快速购买数据
    /// </summary>
    void RefreshFastBuy()
    {
        text_fastbuy_cost.text = NormalSingleton<CellMgr>.Instance.GetFastBuyPrice().ToString();
        // The icon follows the level of CellMgr's fast-buy defender, so a change of that defender
        // needs this refresh.
        img_fastbuy_icon.overrideSprite = NormalSingleton<LoadMgr>.Instance.LoadDragonImg(NormalSingleton<CellMgr>.Instance.data_fastBuyDefender.lv);
        // SetNativeSize resets the rect to the sprite's own size, so the 0.6 scale is applied
        // after it.
        img_fastbuy_icon.SetNativeSize();
        img_fastbuy_icon.transform.localScale = Vector3.one * 0.6f;
    }
	/// <summary>
	/// 初始化动画
	/// </summary>
    void InitAnim()
    {
        // DOBlendableLocalMoveBy adds its offset to other tweens on the same transform; each image
        // moves 276 local units in 5 seconds and restarts from its start, linearly, forever.
        img_anim1.transform.DOBlendableLocalMoveBy(new Vector3(276, 0), 5).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
        img_anim2.transform.DOBlendableLocalMoveBy(new Vector3(276, 0), 5).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }
    /// <summary>
    /// 初始化显示cell
    /// </summary>
    void InitCell()
    {
        for (int i =0;i<NormalSingleton<CellMgr>.Instance.list_cell.Length;i++)
        {
            // Each cell prefab goes under the slot node cel_i, so slot names must run from cel_0
            // up to one less than list_cell.Length.
            GameObject go= NormalSingleton<LoadMgr>.Instance.LoadPrefab("Prefab/Pool/DefenderCell",Util.Get($"node_middle/cellRoot/cel_{i}").Trans);
            go.transform.localScale = Vector3.one;
            go.GetComponent<DefenderCell>().InitData( NormalSingleton<CellMgr>.Instance.list_cell[i]);
            // Puts the cell first among the slot's children, so it draws behind any siblings.
            go.transform.SetAsFirstSibling();
            // Stores the slot's position, not the cell's, at the same index as list_cell.
            list_cellPos.Add(go.transform.parent.localPosition);
        }
        
        //初始化cell消息
        for (int i = 0; i < NormalSingleton<CellMgr>.Instance.list_cell.Length; i++)
        {
            // Runs only after every cell exists, passing false for each cell.
            NormalSingleton<CellMgr>.Instance.ChangeCell(NormalSingleton<CellMgr>.Instance.list_cell[i],false);
        }
    }

    void ChangeBuyCount(int lv)
    {
	    // Refreshes only when the changed level is the one the fast-buy button offers.
	    if (lv == NormalSingleton<CellMgr>.Instance.data_fastBuyDefender.lv)
	    {
		    RefreshFastBuy();
	    }
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeCoin, RefreshCoin);
        EventCenter.AddListener(EventType.ChangeGem, RefreshGem);
        EventCenter.AddListener<int>(EventType.ChangeBuyCount, ChangeBuyCount);
        EventCenter.AddListener(EventType.ChangeGold, RefreshGold);
        EventCenter.AddListener(EventType.ChangePlayerLv, RefreshPlayerLv);
        EventCenter.AddListener<int, int>(EventType.ChangeBo, RefreshBo);
        EventCenter.AddListener(EventType.ChangeGuideIndex, ChangeGuideIndex);
        EventCenter.AddListener<bool>(EventType.ChangeTaskRed, ChangTaskRed);
        EventCenter.AddListener(EventType.ChangeOutlineState, CheckOutLine);
        EventCenter.AddListener(EventType.ChangeMaxLv, RefreshFastBuy);
        EventCenter.AddListener(EventType.ChangeLuckyRed,ChangeLuckyRed);
        EventCenter.AddListener(EventType.Game_ShowDeleteAnim,ShowDeleteAnim);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeCoin, RefreshCoin);
        EventCenter.RemoveListener(EventType.ChangeGem, RefreshGem);
        EventCenter.RemoveListener<int>(EventType.ChangeBuyCount, ChangeBuyCount);
        EventCenter.RemoveListener(EventType.ChangeGold, RefreshGold);
        EventCenter.RemoveListener(EventType.ChangePlayerLv, RefreshPlayerLv);
        EventCenter.RemoveListener<int, int>(EventType.ChangeBo, RefreshBo);
        EventCenter.RemoveListener(EventType.ChangeGuideIndex, ChangeGuideIndex);
        EventCenter.RemoveListener<bool>(EventType.ChangeTaskRed, ChangTaskRed);
        EventCenter.RemoveListener(EventType.ChangeOutlineState, CheckOutLine);
        EventCenter.RemoveListener(EventType.ChangeMaxLv, RefreshFastBuy);
        EventCenter.RemoveListener(EventType.ChangeLuckyRed,ChangeLuckyRed);
        EventCenter.RemoveListener(EventType.Game_ShowDeleteAnim,ShowDeleteAnim);


    }
    /// <summary>
    /// 引导快速购买
    /// </summary>
    public void Guide_FastBuy()
    {
        node_guide_Img.gameObject.SetActive(false);
        // A dark overlay with 0.8 alpha is used here; the drag steps set alpha to 0.
        node_guide_event_mask.GetComponentInParent<HoleImage>().color = new Color(0f, 0f, 0f, 0.8f);
        // The hole is 10 units wider and taller than the button, leaving a margin round it.
        node_guide_event.GetComponent<RectTransform>().sizeDelta = node_fastbuy_btn.GetComponent<RectTransform>().sizeDelta + new Vector2(10, 10);
        node_guide_event.transform.localRotation = Quaternion.Euler(0, 0, 0);
        node_guide_event.transform.position = node_fastbuy_btn.position;
        text_guide.transform.localPosition = node_guide_event.localPosition + new Vector3(0, 100);

        node_guide_event_mask.transform.localRotation = Quaternion.Euler(0, 0, 0);
        node_guide_event_mask.GetComponent<RectTransform>().sizeDelta = transform.GetComponent<RectTransform>().sizeDelta;
        // The mask is a child of the hole and covers the whole view; negating the hole's local
        // position keeps the mask at the view's origin.
        node_guide_event_mask.transform.localPosition = Vector3.zero - node_guide_event.localPosition;
    }
    /// <summary>
    /// 引导移动萌龙
    /// </summary>
    public void Guide_move2()
    {
        node_guide_Img.gameObject.SetActive(true);
        node_guide_Img.localPosition = new Vector3(-13, -88);
        node_guide_event.GetComponent<RectTransform>().sizeDelta = new Vector2(270, 120);
        // The mask below turns by -30 to cancel this rotation, so only the hole appears tilted.
        node_guide_event.transform.localRotation = Quaternion.Euler(0, 0, 30);
        node_guide_event.transform.localPosition = new Vector2(-5, -88);
        text_guide.transform.localPosition = new Vector3(0, 150);

        node_guide_event_mask.GetComponentInParent<HoleImage>().color = new Color(0f, 0f, 0f, 0f);
        node_guide_event_mask.transform.localRotation = Quaternion.Euler(0, 0, -30);
        node_guide_event_mask.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 2000);
        node_guide_event_mask.transform.localPosition = new Vector3(50, 70);
    }
    /// <summary>
    /// 引导合成萌龙
    /// </summary>
    public void Guide_move1()
    {
        node_guide_Img.gameObject.SetActive(true);
        node_guide_Img.localPosition = new Vector3(-124, -82);
        node_guide_event.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 270);
        // The mask below turns by -58 to cancel this rotation.
        node_guide_event.transform.localRotation = Quaternion.Euler(0, 0, 58);
        node_guide_event.transform.localPosition = new Vector2(-115, -78);
        text_guide.transform.localPosition = new Vector3(-100, 150);
        node_guide_event_mask.GetComponentInParent<HoleImage>().color = new Color(0f, 0f, 0f, 0f);
        node_guide_event_mask.transform.localRotation = Quaternion.Euler(0, 0, -58);
        node_guide_event_mask.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 2000);
        node_guide_event_mask.transform.localPosition = new Vector3(126, -60);
    }
    public void Guide_showHand(Vector3 startPos, Vector3 targetPos)
    {
        // Stops any earlier hand tween first, so a new path does not stack on the old loop.
        node_hand.DOKill();
        node_hand.gameObject.SetActive(true);
        // The hand sits 30 units above both points, then moves from start to target in 2 seconds
        // and restarts, forever.
        node_hand.localPosition = new Vector3(startPos.x, startPos.y + 30);
        node_hand.DOLocalMove(new Vector3(targetPos.x, targetPos.y+30), 2).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }

    public void Guide_hideHand()
    {
        node_hand.gameObject.SetActive(false);
        // Hiding alone would leave the looping tween running, so it is also killed.
        node_hand.DOKill();
    }
	/// <summary>
	/// Slot positions in list_cell order, filled once by InitCell.
	/// </summary>
	List<Vector3> list_cellPos=new List<Vector3>();
    /// <summary>
    /// Starts at 1 so the first RedUpdate call refreshes at once.
    /// </summary>
    float timer_red=1;
    /// <summary>
    /// Starts at 0, so the first Update runs the buff check at once; later checks come every 0.5
    /// seconds.
    /// </summary>
    private float timer_buff;

    private Cfg_fastBuy data_fastBuy;

    /// <summary>
    /// Seconds left on the buff, used to build the mm:ss countdown.
    /// </summary>
    private int buffTime;
    private string min;
    private string second;
    private float timer_lastexit;
    private void Update()
    {
	    RedUpdate();
	    // Throttles the buff check to every half second instead of every frame.
	    timer_buff -= Time.deltaTime;

	    if (timer_buff <= 0)
	    {
		    timer_buff = 0.5f;
		    // While the stored buff end time lies after the current time, SPD_Buff is 2; otherwise
		    // it is 1.
		    if (MonoSingleton<GameMgr>.Instance.timeStamp_buff > Tool.GetCurTime())
		    {
			    // Broadcasts only on a change of state, so listeners hear one event per switch,
			    // not one per tick.
			    if (MonoSingleton<GameMgr>.Instance.SPD_Buff != 2)
			    {
				    MonoSingleton<GameMgr>.Instance.SPD_Buff = 2;
				    EventCenter.Broadcast(EventType.Game_ASPD_BUFF,true);
			    }
				if (node_angry_btn.gameObject.activeSelf)
				{
					node_angry_btn.gameObject.SetActive(false);
				}
				buffTime = MonoSingleton<GameMgr>.Instance.timeStamp_buff - Tool.GetCurTime();
				// Pads both parts to two digits: 125 seconds give "02:05", 605 seconds give
				// "10:05".
				min = buffTime / 60 >= 10 ? (buffTime / 60) + "" : "0" + (buffTime / 60);
			    second = buffTime % 60 >= 10 ? (buffTime % 60) + "" : "0" + (buffTime % 60);
			    text_buffTime.text = min + ":" + second;
		    }
		    else
		    {
			    if (MonoSingleton<GameMgr>.Instance.SPD_Buff != 1)
			    {
				    MonoSingleton<GameMgr>.Instance.SPD_Buff = 1;
				    EventCenter.Broadcast(EventType.Game_ASPD_BUFF,false);
			    }
				if (!node_angry_btn.gameObject.activeSelf)
				{
					node_angry_btn.gameObject.SetActive(true);
				}
				// Clears the label only when it holds text.
				if (text_buffTime.text!="")
				{
					text_buffTime.text = "";
				}
		    }
	    }

	    timer_lastexit += Time.deltaTime;
	    if (timer_lastexit >= 1)
	    {
		    timer_lastexit = 0;
		    // Waits for CheckOutLine to set IsCheckedOutline, so the exit stamp is not refreshed
		    // before offline time has been read.
		    if (MonoSingleton<GameMgr>.Instance.IsCheckedOutline)
		    {
			    NormalSingleton<DailyMgr>.Instance.ReSetLastExitTimeStamp();
		    }
	    }
    }

    void RedUpdate()
    {
	    timer_red+= Time.deltaTime;
	    // Limits ChangeLuckyRed to about once a second; the timer resets to 0 rather than carrying
	    // over the excess.
	    if (timer_red >= 1)
	    {
		    timer_red = 0;
		    ChangeLuckyRed();
	    }
    }

    void ChangeLuckyRed()
    {
	    // The free dot stays on while Count_lucky is below 5.
	    img_lucky_free.gameObject.SetActive(NormalSingleton<DailyMgr>.Instance.Count_lucky<5);
    }
    public void ChangTaskRed(bool state)
    {
	    img_task_red.gameObject.SetActive(state);
    }
    /// <summary>
    /// 检查离线收益显示
    /// </summary>
    void CheckOutLine()
	{
		// First-login users never see the offline button, and IsCheckedOutline stays unset for
		// them here.
		if (!NormalSingleton<UserMgr>.Instance.IsFirstLogin)
		{
			MonoSingleton<GameMgr>.Instance.IsCheckedOutline = true;
			// Recomputes Time_outline and Coin_outline before they are read below.
			NormalSingleton<DailyMgr>.Instance.GetOutlineTime();
			// Shown only when Time_outline is above 6 and there is a positive coin payout.
			btn_outline.gameObject.SetActive(NormalSingleton<DailyMgr>.Instance.Time_outline > 6 && NormalSingleton<DailyMgr>.Instance.Coin_outline > 0&&!NormalSingleton<UserMgr>.Instance.IsFirstLogin);
		   Debug.Log("离线时间："+NormalSingleton<DailyMgr>.Instance.Time_outline+"/离线收益:"+ NormalSingleton<DailyMgr>.Instance.Coin_outline.ToString());
		}
		else
		{
			btn_outline.gameObject.SetActive(false);
		}
		
	}

	void ShowDeleteAnim()
	{
		// The node starts hidden in InitUI and is switched on here.
		dragon_d.gameObject.SetActive(true);
		// The second argument plays the "Sprite" animation once.
		dragon_d.animation.Play("Sprite", 1);
	}
}
