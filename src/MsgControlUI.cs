using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 訊息框（放在一直啟用的物件上）：一個或兩個按鈕，回答交給 callback（是 true、否 false）
/// </summary>
public class MsgControlUI : MonoBehaviour
{
    public static MsgControlUI s_MsgControlUI;

    [SerializeField]
    private GameObject m_Box;       // 對話框，開始時隱藏
    [SerializeField]
    private Text m_MsgText;
    [SerializeField]
    private Button m_BtnYes;
    [SerializeField]
    private Button m_BtnNo;

    private Action<bool> m_Callback;
    private bool m_IsPausedByMsg;   // 遊戲是不是被這個訊息框暫停的

    void Awake()
    {
        s_MsgControlUI = this;
        m_BtnYes.onClick.AddListener(OnBtnYes);
        m_BtnNo.onClick.AddListener(OnBtnNo);
        m_Box.SetActive(false);
    }

    public bool IsActiveInHierarchy
    {
        get { return m_Box.activeInHierarchy; }
    }

    /// <summary>
    /// 顯示訊息。isKey：msg 是多語系的 key，否則照原文顯示。
    /// isPauseGame：顯示時暫停進行中的遊戲，回答後只恢復自己暫停的（自己暫停/恢復遊戲的呼叫者傳 false）。
    /// </summary>
    public void setMsg(string msg, bool isTwoButton, Action<bool> callback, bool isPauseGame = true, bool isKey = true)
    {
        m_MsgText.text = isKey ? MyLocalization.Get(int.Parse(msg)) : msg;
        m_BtnNo.gameObject.SetActive(isTwoButton);
        m_Callback = callback;

        if (isPauseGame && !m_IsPausedByMsg)
        {
            GameManagerControl gm = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl;
            if (gm != null && !gm.IsGamePause)
            {
                gm.OnPauseGame();
                m_IsPausedByMsg = true;
            }
        }

        m_Box.SetActive(true);
    }

    public void OnBtnYes()
    {
        OnAnswer(true);
    }

    public void OnBtnNo()
    {
        OnAnswer(false);
    }

    // 先關閉、恢復遊戲，再回呼（回呼裡可以再開新的訊息）
    private void OnAnswer(bool isYes)
    {
        Action<bool> callback = m_Callback;
        m_Callback = null;
        m_Box.SetActive(false);

        if (m_IsPausedByMsg)
        {
            m_IsPausedByMsg = false;
            GameManagerControl gm = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl;
            if (gm != null)
            {
                gm.OnResumeGame();
            }
        }

        if (callback != null)
        {
            callback(isYes);
        }
    }
}
