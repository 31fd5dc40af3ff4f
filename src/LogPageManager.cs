/*
 * Keeps a stack of visible page ids and per-id show counts. On Android it mirrors the top page to
 * a payment Java class. When the app pauses, Flush sends the counts as a JSON log and clears them.
 * Add pushes and counts, Remove pops and recomputes the top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogPageManager : MonoBehaviour
{
    private static LogPageManager _instance;
    private AndroidJavaClass mPayCls;
    private AndroidJavaClass mLogCls;
    /// <summary>
    /// -1 before any page is added; once the stack empties, Remove sets it to 0.
    /// </summary>
    private int _curTopPage = -1;
    private List<int> pages = new List<int>();
    /// <summary>
    /// Show counts per page id since the last flush; for example Add(5) twice gives 5 → 2.
    /// </summary>
    private Dictionary<int, int> caching = new Dictionary<int, int>();

    private int curTopPage
    {
        get
        {
            return _curTopPage;
        }
        // Every assignment pushes the id to the Java side on Android, creating the class on first
        // use.
        set
        {
            _curTopPage = value;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (mPayCls == null)
                    mPayCls = new AndroidJavaClass("com.joym.PaymentSdkV2.PaymentJoy");
                SetMapId();
            }
        }
    }

    void SetMapId()
    {
        if (mPayCls == null)
            return;
        mPayCls.CallStatic("setMapid", new object[] { _curTopPage });
    }

    public int TopPageId
    {
        get { return curTopPage; }
    }

    public static LogPageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Uses a scene instance or creates one; Awake of any later instance overwrites
                // _instance.
                _instance = FindObjectOfType<LogPageManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("LogPageManager");
                    _instance = go.AddComponent<LogPageManager>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Add(int pageId)
    {
        lock (pages)
        {
            if (!caching.ContainsKey(pageId))
            {
                caching[pageId] = 0;
            }
            caching[pageId] += 1;

            pages.Add(pageId);
            curTopPage = pageId;
        }
    }

    public void Remove(int pageId)
    {
        lock (pages)
        {
            // List.Remove drops the first matching id; for example [3,5,3] with Remove(3) leaves
            // [5,3], so the top stays 3.
            pages.Remove(pageId);
            if (pages.Count > 0)
            {
                curTopPage = pages[pages.Count - 1];
            }
            else
            {
                curTopPage = 0;
            }
        }
    }

    public void Flush()
    {
        SendPageShownLog();
    }

    void SendPageShownLog()
    {
        // When offline it returns before clearing, so the counts wait for a later flush.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        lock (pages)
        {
            if (mLogCls == null && Application.platform == RuntimePlatform.Android)
            {
                mLogCls = new AndroidJavaClass("com.joym.gamecenter.sdk.offline.api.LogAPI");
            }

            int _logid = 10;
            if (caching == null || caching.Count == 0)
            {
                return;
            }
            Dictionary<string, object> dic = new Dictionary<string, object>();


            System.Collections.Generic.IEnumerator<int> keySet = caching.Keys.GetEnumerator();
            string strData = string.Empty;
            while (keySet.MoveNext())
            {
                // Builds "id_count," pairs; for example {5:2, 7:1} gives "5_2,7_1," before the
                // last comma is cut. The empty case has already returned, so a comma always exists
                // to cut.
                strData += keySet.Current + "_" + caching[keySet.Current] + ",";
            }
            strData = strData.Substring(0, strData.Length - 1);
            dic["logid"] = _logid;
            dic["data"] = strData;
            string jsonStr = MiniJSON.Json.Serialize(dic);


            if (mLogCls != null)
            {
                Debug.Log("界面展示日志:" + jsonStr);
                mLogCls.CallStatic("sendPageLogT", _logid, jsonStr, string.Empty);
            }
            // Clearing here makes each log cover only the shows since the previous send.
            caching.Clear();
        }
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
            Flush();
    }


}
