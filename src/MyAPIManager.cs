using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 呼叫遊戲伺服器：GET {m_ServerURL}{api}?p0=..&p1=..，回覆解析成 JSONObject 交給 callback
/// </summary>
public class MyAPIManager : MonoBehaviour
{
    public static MyAPIManager s_MyAPIManager;

    public string m_ServerURL;          // 例如 "http://127.0.0.1:PORT/"

    [SerializeField]
    private GameObject m_LoadingUI;     // 連線中
    [SerializeField]
    private GameObject m_NatErrorUI;    // 網路錯誤

    void Awake()
    {
        s_MyAPIManager = this;
    }

    public void Call(bool isShowLoading, string api, Action<JSONObject> callback, params object[] args)
    {
        StartCoroutine(ICall(isShowLoading, api, callback, args));
    }

    IEnumerator ICall(bool isShowLoading, string api, Action<JSONObject> callback, object[] args)
    {
        string url = m_ServerURL + api;
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string value = (args[i] == null) ? string.Empty : args[i].ToString();
                url += (i == 0 ? "?" : "&") + "p" + i + "=" + Uri.EscapeDataString(value);
            }
        }

        if (isShowLoading)
        {
            SetLoadingActive(true);
        }

        MyGameTools.ShowLog("API call: " + url);
        WWW www = new WWW(url);
        yield return www;

        if (isShowLoading)
        {
            SetLoadingActive(false);
        }

        JSONObject obj;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("API " + api + " error: " + www.error);
            ShowNatErrorUI();
            obj = new JSONObject();
            obj.AddField("error", www.error);
        }
        else
        {
            MyGameTools.ShowLog("API " + api + " reply: " + www.text);
            obj = new JSONObject(www.text, -2, false, false);
        }

        if (callback != null)
        {
            callback(obj);
        }
    }

    public void SetLoadingActive(bool isActive)
    {
        if (m_LoadingUI != null)
        {
            m_LoadingUI.SetActive(isActive);
        }
    }

    public void ShowNatErrorUI()
    {
        if (m_NatErrorUI != null)
        {
            m_NatErrorUI.SetActive(true);
        }
    }

    public void CloseNatErrorUI()
    {
        if (m_NatErrorUI != null)
        {
            m_NatErrorUI.SetActive(false);
        }
    }
}
