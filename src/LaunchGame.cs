/*
 * Startup MonoBehaviour whose Start loads configs, clears saved data on first login, binds
 * attributed prefabs, initializes UserMgr and then shows the loading view.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;

public class LaunchGame : MonoBehaviour
{
    void Start()
    {
        Debug.unityLogger.logEnabled = true;
        Input.multiTouchEnabled = false;

        // 初始化数据
        ConfigDataMgr.Instance.Init();

        // 是否是第一次登录
        if (UserMgr.Instance.IsFirstLogin)
        {
            Debug.Log("首次登录");
            DataMgr.Instance.ClearAll();
        }
        else
        {
            Debug.Log("非首次登录");
        }

        // 绑定预制体
        InitCustomAttributes attributes = new InitCustomAttributes();
        attributes.Init();

        // 进入用户管理
        UserMgr.Instance.Init();

        // 打开加载界面
        UIMgr.Instance.Show(Paths.VIEW_LOADING, false);
    }
}
