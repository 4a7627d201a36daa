using UnityEngine;

/// <summary>
/// 主選單 (CanvasMenuUI) 與關卡內的地圖選單。醒來時向 SceneManagerControl 註冊。
/// </summary>
public class MenuUI : MonoBehaviour
{
    public CanvasGroup m_thisCanvasGroup;

    [SerializeField]
    private GameObject m_gStoryIPage;   // 第一部曲
    [SerializeField]
    private GameObject m_gStoryIIPage;  // 第二部曲

    void Awake()
    {
        if (MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl != null)
        {
            MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnSetMenu(this);
        }
    }

    // 開啟部曲頁面 1: I, 2: II
    public void OnBtnOpenStroy(int story)
    {
        m_gStoryIPage.SetActive(story == 1);
        m_gStoryIIPage.SetActive(story == 2);
    }
}
