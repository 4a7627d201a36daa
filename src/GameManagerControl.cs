using UnityEngine;

/// <summary>
/// 關卡的遊戲流程：開始、暫停、生命數、重來、結束。
/// 放在 "場景名_GameManager" 的 prefab 上，Awake 時登記到 MyGameEventManager。
/// </summary>
public class GameManagerControl : MonoBehaviour
{
    public SceneManagerControl m_SceneManager;
    public MainUI m_MainUI;
    public MenuUI m_MenuUI;     // 關卡內的地圖選單
    public StageManagerControl m_StageManager;
    public CharacterManagerControl m_CharacterManager;

    [SerializeField]
    private GameOverOption m_GameOverOption;

    public int GameLifeLimit = 3;
    public int GameLife { get; private set; }

    public bool IsGameStart { get; private set; }
    public bool IsGamePause { get; private set; }
    private bool m_IsGameOver;

    void Awake()
    {
        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl = this;
        m_SceneManager = MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl;
    }

    public bool IsGameOver()
    {
        return m_IsGameOver;
    }

    // 已開始、沒暫停、沒結束
    public bool IsGameActive()
    {
        return IsGameStart && !IsGamePause && !m_IsGameOver;
    }

    /// <summary>
    /// 關卡載入完成後：生命補滿，開始遊戲；此關有存檔點就把主角放到存檔點。
    /// </summary>
    public void OnInit()
    {
        GameLife = GameLifeLimit;
        m_IsGameOver = false;
        IsGamePause = false;
        IsGameStart = true;

        if (PlayerSaveData.s_PlayerData.IsNowChapterSaved && m_CharacterManager != null && m_CharacterManager.player != null)
        {
            Transform tr = m_CharacterManager.player.transform;
            tr.position = PlayerSaveData.s_PlayerData.NowChapPositionSaved;
            tr.eulerAngles = PlayerSaveData.s_PlayerData.NowChapRotationSaved;
        }
    }

    // 暫停前的遊戲速度（快速模式 2.5），恢復時還原；暫停中切換快速模式時以切換後的速度為準
    private float m_RunTimeScale = 1f;

    public void OnPauseGame()
    {
        if (Time.timeScale > 0f)
        {
            m_RunTimeScale = Time.timeScale;
        }
        IsGamePause = true;
        Time.timeScale = 0f;
    }

    public void OnResumeGame()
    {
        IsGamePause = false;
        if (Time.timeScale == 0f)
        {
            Time.timeScale = m_RunTimeScale;
        }
    }

    // 加一條命，不超過上限（ignoreLimit 為 true 時不受上限限制）
    public void OnAddGameLife(bool ignoreLimit = false)
    {
        if (ignoreLimit || GameLife < GameLifeLimit)
        {
            GameLife++;
        }
    }

    /// <summary>
    /// 重來：true 從關卡開頭（丟掉此關存檔點），false 從存檔點。都重新載入關卡，不再播劇情卡。
    /// </summary>
    public void OnRetry(bool fromStart = true)
    {
        if (fromStart)
        {
            PlayerSaveData.s_PlayerData.OnClearChapterSaved(PlayerSaveData.s_PlayerData.NowChapterID);
        }
        IsGameStart = false;
        OnResumeGame();
        m_SceneManager.OnLoadScene(true);
    }

    // 關卡內購買道具成功
    public void OnBuySuccess(int itemID, int count)
    {
        MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager.AddGameItem(itemID, count);
        OnResumeGame();
    }

    // 主角死亡：遊戲結束，顯示失敗選項
    public void OnGameOver()
    {
        m_IsGameOver = true;
        m_GameOverOption.OnDisplayGameOverOption();
    }
}
