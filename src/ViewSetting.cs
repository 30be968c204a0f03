/*
 * Settings view holding music, sound-effect and vibration toggles plus a developer panel. Each
 * toggle is an int stored in DataMgr under "music", "audio" or "shock", where 1 shows its off
 * image. Enable reloads the toggles, and each click flips the value, saves it, notifies AudioMgr
 * and redraws. The panel's dropdown selects a mode (0 coin, 1 gem, 2 player level, 3 max cell
 * level) that relabels its controls, and ClickBtn1 and ClickBtn2 act on the current dropdown
 * value. Two text items open external pages.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefab("Prefab/View/Normal/ViewSetting")]
public class ViewSetting : ViewBase
{
    /// <summary>
    /// 关闭音乐
    /// </summary>
    Image img_music_off;
    /// <summary>
    /// 关闭音效
    /// </summary>
    Image img_audio_off;
    /// <summary>
    /// 关闭振动
    /// </summary>
    Image img_shock_off;

    #region 数据
    /// <summary>
    /// Only 1 shows the off image. Any value other than 0 flips to 0 on the next click.
    /// </summary>
    int musicState;

    int audioState;

    int shockState;
    #endregion

    #region 界面
    public override void Enable()
    {
        musicState = NormalSingleton<DataMgr>.Instance.Get<int>("music");

        audioState = NormalSingleton<DataMgr>.Instance.Get<int>("audio");

        shockState = NormalSingleton<DataMgr>.Instance.Get<int>("shock");

        RefreshShow();
    }

    void RefreshShow()
    {
        img_music_off.gameObject.SetActive(musicState == 1);
        img_audio_off.gameObject.SetActive(audioState == 1);
        img_shock_off.gameObject.SetActive(shockState == 1);
    }

    //初始化UI
    public override void InitUI()
    {
        img_music_off = Util.Get("text_music/img_music_off").Img;
        img_audio_off = Util.Get("text_audio/img_audio_off").Img;
        img_shock_off = Util.Get("text_shock/img_shock_off").Img;
        InitDevUI();
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
        Util.Get("text_music/img_music").AddListener(ClickMusic);
        Util.Get("text_audio/img_audio").AddListener(ClickAudio);
        Util.Get("text_shock/img_shock").AddListener(ClickShock);
        InitDevBtn();
    }

    //ClickMusic
    void ClickMusic()
    {
        // Saved before AudioMgr is notified, and the off image is redrawn last from the new state.
        musicState = musicState == 0 ? 1 : 0;
        NormalSingleton<DataMgr>.Instance.Set<int>("music", musicState);
        MonoSingleton<AudioMgr>.Instance.onMusicStateChange();
        RefreshShow();
    }

    void ClickAudio()
    {
        audioState = audioState == 0 ? 1 : 0;
        NormalSingleton<DataMgr>.Instance.Set<int>("audio", audioState);
        MonoSingleton<AudioMgr>.Instance.onAudioStateChange();
        RefreshShow();
    }

    void ClickShock()
    {
        shockState = shockState == 0 ? 1 : 0;
        NormalSingleton<DataMgr>.Instance.Set<int>("shock", shockState);
        MonoSingleton<AudioMgr>.Instance.onShockStateChange();
        RefreshShow();
    }

    void ClickXieyi()
    {
        Application.OpenURL("https://docs.example/terms.html");
    }

    void ClickYinsi()
    {
        Application.OpenURL("https://docs.example/policy.html");
    }

    InputField input;

    Text text_btn1;

    Text text_btn2;

    Dropdown dropdown;
    /// <summary>
    /// Sets the panel up in its mode-0 state, with the input hidden and coin labels, to match the
    /// dropdown's first option.
    /// </summary>
    void InitDevUI()
    {
        input = Util.Get("develop/Input1").Trans.GetComponent<InputField>();

        text_btn1 = Util.Get("develop/btn_01/Text").Text;

        text_btn2 = Util.Get("develop/btn_02/Text").Text;

        dropdown = Util.Get("develop/Dropdown").Trans.GetComponent<Dropdown>();

        input.gameObject.SetActive(false);

        text_btn1.text = "金币发放";
        text_btn2.text = "金币归零";
    }

    void InitDevBtn()
    {
        Util.Get("develop/btn_01").AddListener(ClickBtn1);

        Util.Get("develop/btn_02").AddListener(ClickBtn2);

        // This listener only relabels the panel; the action itself is chosen from dropdown.value
        // when a button is clicked.
        Util.Get("develop/Dropdown").Trans.GetComponent<Dropdown>().onValueChanged.AddListener(OnDropChange);

        Util.Get("text_1").AddListener(ClickXieyi);

        Util.Get("text_2").AddListener(ClickYinsi);
    }

    /// <summary>
    /// Modes 2 and 3 hide the second button and show the input, and mode 2 also broadcasts
    /// ChangePlayerLv when selected. Any other index changes nothing.
    /// </summary>
    void OnDropChange(int index)
    {
        switch (index)
        {
            case 0:
                Util.Get("develop/btn_01").Go.SetActive(true);
                Util.Get("develop/btn_02").Go.SetActive(true);
                input.gameObject.SetActive(false);
                text_btn1.text = "金币发放";
                text_btn2.text = "金币归零";
                break;
            case 1:
                Util.Get("develop/btn_01").Go.SetActive(true);
                Util.Get("develop/btn_02").Go.SetActive(true);
                input.gameObject.SetActive(false);
                text_btn1.text = "钻石发放";
                text_btn2.text = "钻石归零";
                break;
            case 2:
                Util.Get("develop/btn_01").Go.SetActive(true);
                Util.Get("develop/btn_02").Go.SetActive(false);
                input.gameObject.SetActive(true);
                EventCenter.Broadcast(EventType.ChangePlayerLv);
                text_btn1.text = "确定";
                break;
            case 3:
                Util.Get("develop/btn_01").Go.SetActive(true);
                Util.Get("develop/btn_02").Go.SetActive(false);
                input.gameObject.SetActive(true);
                text_btn1.text = "确定";
                break;
            default:
                break;
        }
    }

    //ClickBtn1
    void ClickBtn1()
    {
        switch (dropdown.value)
        {
            case 0:
                // Grants a large amount by passing a long numeric string straight to ChangeCoin;
                // mode 1 does the same for gems.
                NormalSingleton<GoldMgr>.Instance.ChangeCoin("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                break;
            case 1:
                NormalSingleton<GoldMgr>.Instance.ChangeGem("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                break;
            case 2:
                // Input is parsed only after Tool.IsNumber accepts it; otherwise a tip asks for a
                // whole number from 1 to 60.
                if (Tool.IsNumber(input.text))
                {
                    int lv = int.Parse(input.text);
                    NormalSingleton<UserMgr>.Instance.SetPlayerLv(lv);
                }
                else
                {
                    NormalSingleton<UIMgr>.Instance.ShowTip("请输入1-60正整数");
                }
                break;
            case 3:
                if (Tool.IsNumber(input.text))
                {
                    int lv = int.Parse(input.text);
                    NormalSingleton<CellMgr>.Instance.SetMaxCellLv(lv);
                }
                else
                {
                    NormalSingleton<UIMgr>.Instance.ShowTip("请输入1-60正整数");
                }
                break;
            default:
                break;
        }
    }

    void ClickBtn2()
    {
        switch (dropdown.value)
        {
            case 0:
                // Zeroes the balance by adding its opposite, so coin 500 becomes ChangeCoin(-500).
                // Modes 2 and 3 do nothing here.
                NormalSingleton<GoldMgr>.Instance.ChangeCoin(NormalSingleton<GoldMgr>.Instance.coin.GetOpposite());
                break;
            case 1:
                NormalSingleton<GoldMgr>.Instance.ChangeGem(NormalSingleton<GoldMgr>.Instance.gem.GetOpposite());
                break;
        }
    }
    #endregion
}
