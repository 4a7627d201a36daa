/*
 * Serves as a static registry of manager references. Components register themselves here, several
 * of them from Awake, and other code reads them through s_MyGameEventManager. Each such field
 * stays null until its owner has registered.
 */
using UnityEngine;

/// <summary>
/// 遊戲事件中心：各管理器在 Awake 時把自己登記到這裡，其他元件經由這裡取用。
/// </summary>
public class MyGameEventManager
{
    public static MyGameEventManager s_MyGameEventManager = new MyGameEventManager();

    public GameManagerControl m_GameManagerControl;     // 關卡內才有
    public SceneManagerControl m_SceneManagerControl;
    /// <summary>
    /// The item bag is created together with the registry instead of being registered.
    /// </summary>
    public MyGameItemManager m_MyGameItemManager = new MyGameItemManager();
    public MyCharacterShowcaseManager m_MyCharacterShowcaseManager;
    public MyFungusManager m_MyFungusManager;
    public MyInputSetup m_MyInputManager;
    public MyTaskManagerControl m_MyTaskManagerControl;
    public MyRankManager m_MyRankManager;
    public GameObject m_Reporter;

    public void SetManager(SceneManagerControl sceneManager)
    {
        m_SceneManagerControl = sceneManager;
    }
}
