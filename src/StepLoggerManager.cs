using System.Collections;
using UnityEngine;

/// <summary>
///     流失曝光日志记录（完善注册用户注册后流失点的日志记录）。
/// HTTP接口：
///     请求方式：POST
///     数据传输方式：FORM
///     参数1：versionCode (游戏或App的版本号，如："134")
///     参数2：app_id (app平台分配的appid)
///     参数3：channel_id (渠道编号)
///     参数4：imei (设备唯一值)
///     参数6：type(类型：
///         0： api连接调用成功（如获取链接A失败时会调用此接口,上游为客户端）
///         1： 检测更新（上游为api）
///         2： 读取启动图（上游为api）
///         3： 登录成功（上游为api）
///         4： 读取开始游戏( 开始游戏时点击即调用此接口，但优先级低于第5点）（上游为客户端）
///         5： 读取游戏完成（客户端读取任务是否全部完成的信息）（上游为客户端）
///         6： 登录完成（已经进入游戏大厅，但是不能进入游戏）（上游为客户端）
///         7： 创建角色完成（上游为客户端）
///         8： 进入游戏完成（上游为客户端）
///         9： 登录角色完成（可能已经是封测);
/// </summary>
public partial class StepLoggerManager : MonoBehaviour
{
    private static StepLoggerManager _instance;
    private int version;
    public string appId = "-1";
    private string channelId = "0";
    private string imei = string.Empty;
    private static object lockObj = new object();
    public bool printSendData;


    public static StepLoggerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StepLoggerManager>();
                if (_instance == null)
                {
                    var go = new GameObject("StepLoggerManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<StepLoggerManager>();
                }
            }
            return _instance;
        }
    }


    private void Awake()
    {
        _instance = this;

        DontDestroyOnLoad(gameObject);
        // version 本地保存
        var v = PlayerPrefs.GetString("version", "0");
        int.TryParse(v, out version);
        // app id本地保存
        appId = PlayerPrefs.GetString("appId", string.Empty);
        // channelId本地保存
        channelId = PlayerPrefs.GetString("channelId", string.Empty);
        // imei本地保存
        imei = PlayerPrefs.GetString("imei", string.Empty);

        Debug.Log("version = " + version);
        Debug.Log("channelId = " + channelId);
        Debug.Log("imei = " + imei);
        Debug.Log("appId = " + appId);
        if (version <= 0 || string.IsNullOrEmpty(channelId) || string.IsNullOrEmpty(imei) || string.IsNullOrEmpty(appId))
        {
            StartCoroutine(ReadConfig());
            try
            {
#if UNITY_ANDROID
                if (Application.platform == RuntimePlatform.Android)
                {
                    using (var utils = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (var ajo = utils.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        var package = ajo.Call<AndroidJavaObject>("getPackageManager");
                        if (package != null)
                        {
                            var packageName = ajo.Call<string>("getPackageName");
                            version = package.Call<AndroidJavaObject>("getPackageInfo", packageName, 0)
                                .Get<int>("versionCode");
                        }
                        var o = ajo.Call<AndroidJavaObject>("getSystemService", "phone");
                        if (o != null)
                        {
                            imei = o.Call<string>("getDeviceId");
                        }
                        if (string.IsNullOrEmpty(imei))
                        {
                            imei = SystemInfo.deviceUniqueIdentifier;
                        }
                    }
                }
#endif
            }
            catch (System.Exception ex)
            {
                Debug.LogError("get versionCode error:" + ex.Message);
            }
        }
    }

    /// <summary>
    ///     发送一次
    /// </summary>
    public void SendStep(int step)
    {
        if (!IsStepSend(step))
        {
            StartCoroutine(Send(step));
        }
    }

    private IEnumerator Send(int step)
    {
        // 线程锁
        lock (lockObj)
        {
            var form = new WWWForm();
            form.AddField("versionCode", version);
            form.AddField("app_id", appId);
            form.AddField("channel_id", channelId);
            form.AddField("imei", imei);
            form.AddField("type", step);
            form.AddField("mobile", SystemInfo.deviceModel);
            form.AddField("ram", SystemInfo.systemMemorySize);
            // 发送模块
            var www = new WWW("http://users.stats-server.example:8100/game/addInitLog", form);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                SaveStepSaved(step);
                Debug.Log(step + "=>" + www.text);
            }
        }
    }

    private void SaveStepSaved(int step)
    {
        PlayerPrefs.SetInt("Step_Logger_" + step + version, 1);
        PlayerPrefs.Save();
    }

    private bool IsStepSend(int step)
    {
        return PlayerPrefs.GetInt("Step_Logger_" + step + version) == 1;
    }
}
