/*
 * Game-over panel that starts hidden and offers a retry from the start, a retry from the save, or
 * a return to the menu. Start caches the game manager and each button's "Text_tv_btn" child, and
 * shows those children only when the player's IsTV flag is set. OnDisplayGameOverOption shows the
 * panel with exactly one of the save-retry and menu buttons, chosen by whether the current chapter
 * is saved. Each button handler hides the panel before it hands control to the game manager.
 */
using UnityEngine;

public class GameOverOption : MonoBehaviour
{
    private GameManagerControl m_GameManager;
    [SerializeField]
    private GameObject m_gGameOverOption;
    [SerializeField]
    private GameObject m_gBtnRetryFromStart;
    [SerializeField]
    private GameObject m_gBtnRetryFromSave;
    [SerializeField]
    private GameObject m_gBtnToMenu;

    private GameObject m_textBtnRestart;
    private GameObject m_textBtnContinue;
    private GameObject m_textBtnToMap;

    // Use this for initialization
    void Start()
    {
        // This reads the singleton during Start, so s_MyGameEventManager must already be set when
        // this component starts.
        m_GameManager = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl;

        m_gGameOverOption.SetActive(false);
        m_textBtnRestart = m_gBtnRetryFromStart.transform.Find("Text_tv_btn").gameObject;
        m_textBtnContinue = m_gBtnRetryFromSave.transform.Find("Text_tv_btn").gameObject;
        m_textBtnToMap = m_gBtnToMenu.transform.Find("Text_tv_btn").gameObject;

        m_textBtnRestart.SetActive(PlayerSaveData.s_PlayerData.IsTV);
        m_textBtnContinue.SetActive(PlayerSaveData.s_PlayerData.IsTV);
        m_textBtnToMap.SetActive(PlayerSaveData.s_PlayerData.IsTV);



    }

    /// <summary>
    /// 顯示遊戲失敗後的功能
    /// </summary>
    public void OnDisplayGameOverOption()
    {
        m_gGameOverOption.SetActive(true);

        //據點選單按鈕
        m_gBtnToMenu.SetActive(!PlayerSaveData.s_PlayerData.IsNowChapterSaved);
        // These two buttons always take opposite states: a saved chapter shows the retry-from-save
        // button, and an unsaved one shows the menu button.
        m_gBtnRetryFromSave.SetActive(PlayerSaveData.s_PlayerData.IsNowChapterSaved);
    }

    public void OnBtnRetryFromStart()
    {
        m_gGameOverOption.SetActive(false);

        // The argument true here, against false in OnBtnRetryFromSave, is the only difference
        // between the two retry paths.
        m_GameManager.OnRetry(true);
    }

    public void OnBtnRetryFromSave()
    {
        m_gGameOverOption.SetActive(false);
        m_GameManager.OnRetry(false);
    }

    public void OnBtnToMenu()
    {
        m_gGameOverOption.SetActive(false);
        m_GameManager.m_SceneManager.OnLoadOtherScene("Menu");
    }
}
