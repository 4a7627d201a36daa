using UnityEngine;

/// <summary>
/// 關卡內的主介面（搖桿、技能按鈕、方向指引、極限突破按鈕）。
/// </summary>
public class MainUI : MonoBehaviour
{
    public SelectSkillUI m_SelectSkillUI;
    public GameObject m_gAngerButton;   // 極限突破(怒氣)按鈕

    [SerializeField]
    private CanvasGroup m_CanvasGroup;
    [SerializeField]
    private GameObject m_gDirection;    // 方向指引

    public bool IsUiEnable { get; private set; } = true;
    public bool IsUseKeyboard { get; set; }

    private int m_FadeID;   // 新的切換讓舊的淡入淡出失效

    /// <summary>
    /// 顯示或隱藏介面。isImmediately 為 true 時立即切換（暫停中淡入淡出不會跑），否則 0.25 秒淡入淡出。
    /// </summary>
    public void OnSetActive(bool isOn, bool isImmediately = false)
    {
        IsUiEnable = isOn;
        m_CanvasGroup.interactable = isOn;
        m_CanvasGroup.blocksRaycasts = isOn;

        m_FadeID++;
        float to = isOn ? 1f : 0f;
        if (isImmediately)
        {
            m_CanvasGroup.alpha = to;
            return;
        }

        int id = m_FadeID;
        LeanTween.value(gameObject, m_CanvasGroup.alpha, to, 0.25f).setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            if (id == m_FadeID)
            {
                m_CanvasGroup.alpha = obj;
            }
        });
    }

    public void OnDisableDirection()
    {
        m_gDirection.SetActive(false);
    }
}
