using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

[BindPrefab("Prefab/View/Normal/ViewLoading")]
public class ViewLoading : ViewBase
{

    Image bar;
    Text text_bar;
    Transform node_btn;
    Transform node_bar;
    float timer;
    bool isCanLoading;
    bool isShowAgree;
    public override void Init()
    {
        isCanLoading = !NormalSingleton<UserMgr>.Instance.IsFirstLogin;
        isCanLoading = true;
        Debug.Log(NormalSingleton<UserMgr>.Instance.IsFirstLogin);
        RefreshState();
    }
    void RefreshState()
    {
        node_btn.gameObject.SetActive(!isCanLoading);
        node_bar.gameObject.SetActive(isCanLoading);
    }

    public override void InitBtn()
    {
        Util.Get("node_btn/btn_start").AddListener(ClickStart);
        Util.Get("node_btn/btn_yinsi").AddListener(ClickYISI);
    }

    public override void InitUI()
    {
        node_btn = Util.Get("node_btn").Trans;
        node_bar = Util.Get("bar").Trans;
        bar = Util.Get("bar/bar").Img;
        text_bar = Util.Get("bar/text_bar").Text;
    }

    void Update()
    {
        if (isCanLoading)
        {
            if (timer < 1)
            {
                timer += Time.deltaTime;
                bar.fillAmount = timer;
                text_bar.text = "载入中" + Mathf.Round(bar.fillAmount * 100) + "%";
                if (timer>0.1f&&!isShowAgree&& NormalSingleton<UserMgr>.Instance.IsFirstLogin)
                {
                    NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewAgreement", false);
                    isShowAgree =true;
                }
            }
            else
            {
                bar.fillAmount = timer;
                text_bar.text = "载入中" + Mathf.Round(bar.fillAmount * 100) + "%";
                NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewHome", true);

            }
        }
    }
    void ClickStart()
    {
        if (Util.Get("node_btn/Toggle").Tog.isOn)
        {
            StartCoroutine("Req_visitorState");
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("请先同意隐私政策",40,0, default(Vector3), true);
        }
    }

    void ClickYISI()
    {
	    Application.OpenURL("https://app-server.example/policy.html");
    }

    IEnumerator Req_visitorState()
    {
	    string uniqueId="";
        int os=0;
        string version="1.0.0";
        uniqueId = SystemInfo.deviceUniqueIdentifier;
#if UNITY_IOS
        os = 0;
        version="1.0.0";
#elif UNITY_ANDROID
			os = 1;
            version="1.0.0";
#endif
        Debug.Log("请求模式文件/device=" + uniqueId );


        var uri = new System.Uri("https://app-server.example/yk.php?device=" + uniqueId + "&os="+os+"&version="+version);
        UnityWebRequest webRequest = UnityWebRequest.Get(uri);
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            //如果发生错误
            NormalSingleton<UIMgr>.Instance.ShowTip("网络错误，请重试",40,0, default(Vector3), true);
        }
        else
        {
            WebVisitor data=    JsonConvert.DeserializeObject<WebVisitor>(webRequest.downloadHandler.text);
            NormalSingleton<UserMgr>.Instance.SetVisitor(1);
            isCanLoading = true;
            RefreshState();
            Debug.Log("请求成功--visitor" + data.status+"/"+NormalSingleton<UserMgr>.Instance.IsVisitor);

        }
    }
}
