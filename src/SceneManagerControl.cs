using UnityEngine;
using UnityEngine.UI;
#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine.Events;

// 場景、頁面管理
// Load/fadein/fadeout/
public class SceneManagerControl : MonoBehaviour
{
    public GameManagerControl m_GameManager;
    public MenuUI m_Menu { get; private set; } // 建立MenuUI Object時會註冊元件，若回選單就直接取用該元件
    public bool IsFreeTrialStage { get; private set; }

    public static int characterDetermination;
    private float longPressTime;
    private float m_MsgUIDelay;
    private bool m_IsMsgDelay;
    private float longPressTimeToExit = 1.5f;

    void Awake()
    {
        MyGameEventManager.s_MyGameEventManager.SetManager(this);
        MyGameEventManager.s_MyGameEventManager.m_Reporter = m_reporter;
        MyGameEventManager.s_MyGameEventManager.m_Reporter.SetActive(PlayerPrefs.GetInt("IsShowLog", 0)==1);
    }

    public bool isAskToExit { get; private set; }
    

    void Update()
    {
        if (!isAskToExit && Input.GetKeyDown(KeyCode.Escape) && UILayerControl.m_UILayerController.IsUIEmpty)
        {
            isAskToExit = true;
        }

        if (isAskToExit && !MsgControlUI.s_MsgControlUI.IsActiveInHierarchy) // 這樣有時會2個選單出來
        {
            if (m_GameManager != null)
            {
                if (m_GameManager.m_MenuUI.m_thisCanvasGroup.interactable == false && m_GameManager.m_MenuUI.m_thisCanvasGroup.alpha != 1f)
                { // 地圖
                    OnMsgMap();
                }
                else
                {
                    OnMsgExit();
                }
            } 
            else
            { // 主選單
                OnMsgExit();
            }
        }
    }

    public void OnMsgMap()
    {
        MsgControlUI.s_MsgControlUI.setMsg("77652", true,
        (bool obj) =>
        {
            if (obj)
            {
                MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnLoadMenu();
            }
            isAskToExit = false;
        });
    }

    private void OnMsgExit()
    {
        if (MyLocalization.s_LocalizationMap.ContainsKey(77630))
        {
            MsgControlUI.s_MsgControlUI.setMsg("77630", true,
                       (bool obj) =>
                       {
                           isAskToExit = false;
                           longPressTime = 0f;
                           if (obj)
                           {
                               Application.Quit();
                           }
                       });
        }
        else
        {
            MsgControlUI.s_MsgControlUI.setMsg("Exit?", true,
            (bool obj) =>
            {
                isAskToExit = false;
                longPressTime = 0f;
                if (obj)
                {
                    Application.Quit();
                }
            }, true, false);
        }
    }

    public SceneManagerControl OnSetMenu(MenuUI menu)
    {
        m_Menu = menu;
        return this;
    }



    [SerializeField]
    private GameObject m_gBuySuccessUI;
    private int m_BuyStageID;
    private bool isWaitProcess = false; // 是否需要等待流程而暫時不往下一個關卡
    private bool isShowNameUI = false; // 是否需要輸入名稱
    public void OnBuyStageSuccess(int stage)
    {
        m_BuyStageID = stage;

        isWaitProcess = true;
        m_gBuySuccessUI.SetActive(true);
    }

    public void OnBindFBCallback(bool isDone)
    {
        if (isDone)
        {
            MyGameTools.ShowLog("設定暱稱和綁定FB:FB綁定完成");
        }
        else
        {
            MyGameTools.ShowLog("設定暱稱和綁定FB：FB未綁定");
        }

        isWaitProcess = false;
        OnBtnBuySuccessLoadScene();
    }

    // 購買或綁定FB成功的頁面
    public void OnBtnBuySuccessLoadScene()
    {
        if (!m_gBuySuccessUI.activeInHierarchy) return;
        if (isWaitProcess && isShowNameUI) return;

        MyGameTools.ShowLog("購買成功頁=>確認：繼續或載入關卡 >> stageID: " + m_BuyStageID);
        if (IsFreeTrialStage)
        {
            IsFreeTrialStage = false;
            m_GameManager.OnResumeGame();
            m_GameManager.m_MainUI.OnSetActive(true);
        }
        else
        {
            OnLoadScene(m_BuyStageID);
        }
        m_gBuySuccessUI.SetActive(false);
    }

    // 前置作業Preloader
    public AsyncOperation OnLoadMenuAsync(int story)
    {
        MyPoolSoundManage.m_MyPoolSoundManage.OnCloseAll();
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.OnCloseAll();

        Resources.UnloadUnusedAssets(); // 釋放記憶體
        System.GC.Collect();
        var menuAsy = SceneManager.LoadSceneAsync("Menu");
        menuAsy.allowSceneActivation = false;
        // 設定進遊戲歸零
        PlayerSaveData.s_PlayerData.InGame = false;
        MyGameTools.ShowLog("開始載入主選單");
        StartCoroutine(ILoadMenuAsync(story, menuAsy));
        return menuAsy;
    }
    IEnumerator ILoadMenuAsync(int story, AsyncOperation menuAsy)
    {
        while (!menuAsy.isDone)
        {
            yield return null;
        }

        MyPoolSoundManage.m_MyPoolSoundManage.PoolEnabled = true;
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.PoolEnabled = true;

        var menu = GameObject.Find("CanvasMenuUI").GetComponent<MenuUI>();
        if (story != 0 && menu != null)
        {
            menu.OnBtnOpenStroy(story);
        }
        MyInAppPurchaseManager.s_IAP.OnShowRestoreUI();
    }

    public void OnLoadMenu(int story = 0)
    {
        MyPoolSoundManage.m_MyPoolSoundManage.OnCloseAll();
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.OnCloseAll();

        StartCoroutine(ILoadMenu(story));
    }

    AsyncOperation asy;
    IEnumerator ILoadMenu(int story)
    {
        yield return null;

        FadeinLoadingPage();
        yield return Yielders.GetWaitForSeconds(1f);
        Resources.UnloadUnusedAssets(); // 釋放記憶體
        System.GC.Collect();
        asy = SceneManager.LoadSceneAsync("Menu");

        // 設定進遊戲歸零
        PlayerSaveData.s_PlayerData.InGame = false;
        MyGameTools.ShowLog("開始載入主選單");
        float timer = 0f;
        while (timer < 1f)
        {
            yield return null;
            timer = Mathf.Lerp(timer, asy.progress, asy.progress);
            m_LoadingPageText.text = (timer * 100).ToString("#0") + "%";
        }

        MyPoolSoundManage.m_MyPoolSoundManage.PoolEnabled = true;
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.PoolEnabled = true;

        var menu = GameObject.Find("CanvasMenuUI").GetComponent<MenuUI>();
        if (story != 0 && menu != null)
        {
            menu.OnBtnOpenStroy(story);
        }

        yield return Yielders.GetWaitForSeconds(0.5f);

        FadeOutLoadingPage();
    }

    public void ReloadSection()
    {
        OnLoadScene(true);
    }

    public List<IMyGameObject> m_listMonster = new List<IMyGameObject>();
    // 關卡內
    public void OnLoadScene(bool isRe = false)
    {
        MyPoolSoundManage.m_MyPoolSoundManage.OnCloseAll();
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.OnCloseAll();

        var stageID = PlayerSaveData.s_PlayerData.NowChapterID;
        
        // 每次載入關卡 重新記錄章節
        m_NowChapter = StageStaticData.s_StageMap[stageID].Chapter;

        IsFreeTrialStage = false;
        StartCoroutine(ILoadScene(stageID, isRe));
    }

    // 購買
    public void OnLoadScene(int stageID, bool isTrial = false)
    {
        PlayerSaveData.s_PlayerData.NowChapterID = stageID;

        MyPoolSoundManage.m_MyPoolSoundManage.OnCloseAll();
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.OnCloseAll();

        if (isTrial)
        {
            PlayerSaveData.s_PlayerData.OnAddStageTrialCount(stageID);
        }
        IsFreeTrialStage = isTrial;
        StartCoroutine(ILoadScene(stageID, false));
    }

    public IEnumerator ILoadScene(int stageID, bool isRe)
    {
        OnFadeOutSound(0.5f);
        FadeinLoadingPage();
        yield return Yielders.GetWaitForSeconds(1f);

        // 轉換關卡清單的場景
        var SceneName = StageStaticData.s_StageMap[stageID].Scene;
        Resources.UnloadUnusedAssets(); // 釋放記憶體
        System.GC.Collect();
        asy = SceneManager.LoadSceneAsync(SceneName);

        // 設定進遊戲歸零
        PlayerSaveData.s_PlayerData.InGame = false;
        MyGameTools.ShowLog("開始載入場景:" + SceneName);
        m_LoadingPageText.text = "0%";
        float timer = 0f;
        while (timer < 1f)
        {
            yield return null;
            timer = Mathf.Lerp(timer, asy.progress, asy.progress);
            m_LoadingPageText.text = (timer * 50).ToString("#0") + "%";
        }

        MyPoolSoundManage.m_MyPoolSoundManage.PoolEnabled = true;
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.PoolEnabled = true;

        yield return StartCoroutine(MyGameTools.GetAssetAsync(SceneName+"_GameManager", SceneName, true, InstantiateGameManager));
        yield return null;
        yield return StartCoroutine(LoadStage(SceneName, 1));
        yield return null;

        SetSection(stageID);
        yield return null;

        var emitters = m_GameManager.GetComponentsInChildren<MonsterEmitter>();
        float emitterProgress = 50f / emitters.Length;
        for (int i = 0; i < emitters.Length; i++)
        {
            emitters[i].Init();
            yield return Yielders.GetWaitForSeconds(0.075f);
            m_LoadingPageText.text = (((i + 1) * emitterProgress) + 50f).ToString("#0") + "%";
        }
        yield return null;

        m_LoadingPageText.text = 100f.ToString("#0") + "%";
        if (m_GameManager != null)
        {
            m_GameManager.OnInit();
        }

        if (!isRe)
        {
            MyGameEventManager.s_MyGameEventManager.m_MyFungusManager.OpenTalk(TalkType.StoryCard, StageStaticData.s_StageMap[stageID].Chapter);
        }

        yield return Yielders.GetWaitForSeconds(2f);
        m_GameManager.m_StageManager.AreaTirgger.SetActive(true);

        MyGameTools.UnLoadAsset();

        OnFadeInSound(0.5f);
        FadeOutLoadingPage();
        yield return Yielders.GetWaitForSeconds(0.7f);

        PlayerSaveData.s_PlayerData.InGame = true;
    }

    public void SetSection(int stageID)
    {
        m_listSection.Clear();

        List<int> listQuestMonsterType = new List<int>();
        string[] str = StageStaticData.s_StageMap[stageID].Quest.Split('#');
        for (int i = 0; i < str.Length; i++)
        {
            listQuestMonsterType.Add(int.Parse(str[i]));
        }

        MyGameEventManager.s_MyGameEventManager.m_MyTaskManagerControl.OnResetTask(listQuestMonsterType);

        var GoSections = GameObject.FindGameObjectsWithTag("Section");
        foreach (var go in GoSections)
        {
            var section = go.GetComponent<SectionControl>();
            if (section.m_number != 1)
            {
                section.SetActive(false);
            }
            m_listSection.Add(section);
        }
    }
    public List<SectionControl> m_listSection = new List<SectionControl>();

    public void OpenSection(int number)
    {
        if (number == 0) return;

        for (int i = 0; i < m_listSection.Count; i++)
        {
            if (m_listSection[i].m_number == number + 1)
            {
                m_listSection[i].SetActive(true);
            }
            else
            {
                m_listSection[i].SetActive(false);
            }
        }
    }

    #region Boss關 處理

    private GameObject m_NowStageScene;
    private GameObject m_NowBossScene;
    public int m_NowChapter;

    public void To2ndPoint(bool MoonIsTo2nd)
    {
        var stageID = PlayerSaveData.s_PlayerData.NowChapterID;
        StartCoroutine(ITo2ndPoint(stageID, MoonIsTo2nd));
    }

    public IEnumerator ITo2ndPoint(int stageID, bool MoonIsTo2nd)
    {
        m_GameManager.m_StageManager.AreaTirgger.SetActive(false);
        FadeinLoadingPage();
        yield return Yielders.GetWaitForSeconds(1f);

        var SceneName = StageStaticData.s_StageMap[stageID].Scene;
        yield return StartCoroutine(LoadStage(SceneName, 2));
        yield return Yielders.GetWaitForSeconds(0.5f);

        // 切換到第二個據點
        m_GameManager.m_CharacterManager.player.transform.position = m_GameManager.m_StageManager.m_trBossPos.position;
        m_GameManager.m_CharacterManager.player.transform.rotation = m_GameManager.m_StageManager.m_trBossPos.rotation;

        if (m_GameManager.m_CharacterManager.Moon != null)
        {
            if (MoonIsTo2nd)
            {
                m_GameManager.m_CharacterManager.Moon.gameObject.SetActive(false);
                m_GameManager.m_CharacterManager.Moon.OnJoinTeam();
                m_GameManager.m_CharacterManager.Moon.gameObject.SetActive(true);
            }
            else
            {
                m_GameManager.m_CharacterManager.Moon.gameObject.SetActive(false);
            }
        }

        m_GameManager.m_StageManager.AreaTirgger.SetActive(true);
        yield return Yielders.GetWaitForSeconds(1f);

        FadeOutLoadingPage();
    }

    public IEnumerator LoadStage(string SceneName, int stageNumber)
    {
        if (stageNumber == 1)
        {
            yield return StartCoroutine(MyGameTools.GetAssetAsync(SceneName + "_Stage01", SceneName, true, InstantiateStage));
        }
        else if (stageNumber == 2)
        {
            if (m_NowStageScene != null)
            {
                Destroy(m_NowStageScene);
            }
            yield return StartCoroutine(MyGameTools.GetAssetAsync(SceneName + "_Stage02", SceneName, true, InstantiateBoss));

        }
        yield return null;
    }

    private void InstantiateStage(GameObject AssetGo)
    {
        m_NowStageScene = (GameObject)Instantiate(AssetGo, Vector3.zero, Quaternion.identity);
    }
    // 處理Boss場
    private void InstantiateBoss(GameObject AssetGo)
    {
        m_NowBossScene = (GameObject)Instantiate(AssetGo, Vector3.zero, Quaternion.identity);
    }
    private void InstantiateGameManager(GameObject AssetGo)
    {
        GameObject go = (GameObject)Instantiate(AssetGo);
        m_GameManager = go.GetComponent<GameManagerControl>();
    }




    #endregion
    // 載入劇情 場景
    public void OnLoadOtherScene(string scene)
    {
        MyPoolSoundManage.m_MyPoolSoundManage.OnCloseAll();
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.OnCloseAll();

        StartCoroutine(ILoadOtherScene(scene));
    }

    public IEnumerator ILoadOtherScene(string scene)
    {
        FadeinLoadingPage();
        yield return Yielders.GetWaitForSeconds(1f);

        Resources.UnloadUnusedAssets(); // 釋放記憶體
        System.GC.Collect();
        asy = SceneManager.LoadSceneAsync(scene);

        // 設定進遊戲歸零
        PlayerSaveData.s_PlayerData.InGame = false;
        Debug.Log("開始載入場景");
        float timer = 0f;
        while (timer < 0.9f)
        {
            yield return null;
            timer = Mathf.Lerp(timer, asy.progress-0.09f, asy.progress);
        }

        MyPoolSoundManage.m_MyPoolSoundManage.PoolEnabled = true;
        MyPoolGameObjectManage.s_MyPoolGameObjectManage.PoolEnabled = true;

        float TimerFinish = 0f;
        while (timer < 1f)
        {
            if (m_LoadingDelay != 0f)
            {
                TimerFinish += Time.deltaTime / m_LoadingDelay;
            }
            else
            {
                TimerFinish = 1f;
            }
            timer = Mathf.Lerp(0.9f, 1f, TimerFinish);
            yield return null;
        }

        yield return null;
        FadeOutLoadingPage();
    }

    // 開場動畫場景
    public AsyncOperation OnLoadOpeningSceneAsync()
    {
        Resources.UnloadUnusedAssets(); // 釋放記憶體
        System.GC.Collect();
        var openingAsy = SceneManager.LoadSceneAsync("OPMV");
        openingAsy.allowSceneActivation = false;
        // 設定進遊戲歸零
        PlayerSaveData.s_PlayerData.InGame = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        return openingAsy;
    }

    public float themeBGMFadeSpeed = 3f;
    public AudioSource themeBGM;
    private void OnFadeOutSound(float time = 0.5f)
    {
        if (PlayerSaveData.s_PlayerData.IsMute) return;

        LeanTween.value(gameObject, 1f, 0f, time).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            AudioListener.volume = obj;
        }
        );
        MyGameTools.ShowLog("LoadScene: Sound FadeOut");
    }
    private void OnFadeInSound(float time = 0.5f)
    {
        if (PlayerSaveData.s_PlayerData.IsMute) return;

        LeanTween.value(gameObject, 0f, 1f, time).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            AudioListener.volume = obj;
        }
        );
        MyGameTools.ShowLog("LoadScene: Sound FadeIn");
    }

    public void FadeinStartPage()
    {
        m_StartPageText.text = "0%";
        m_CanvasStartPageUI.gameObject.SetActive(true);

        themeBGM.volume = 0f;
        LeanTween.value(gameObject, 0f, 1f, 1f / themeBGMFadeSpeed).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            themeBGM.volume = obj;
        }
        );

        LeanTween.value(gameObject, 0f, 1f, 0.7f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasStartPageUI.alpha = obj;
        }
        ).setOnComplete(
        () =>
        {
            m_StartPageAnim.enabled = true;
        }
        );
    }

    public void FadeOutStartPage()
    {
        LeanTween.value(gameObject, 1f, 0f, 0.7f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasStartPageUI.alpha = obj;
        }
        ).setOnComplete(
        () =>
        {
            m_StartPageAnim.enabled = false;
        }
        );
    }

    public void FadeinBlackPage()
    {
        m_CanvasBlackUI.gameObject.SetActive(true);

        LeanTween.value(gameObject, 0f, 1f, 0.25f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasBlackUI.alpha = obj;
        }
        );
    }
    public void FadeOutBlackPage()
    {
        LeanTween.value(gameObject, 1f, 0f, 0.25f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasBlackUI.alpha = obj;
        }
        ).setOnComplete(
        () =>
        {
            m_CanvasBlackUI.gameObject.SetActive(false);
        }
        );
    }

    public void FadeinLoadingPage()
    {
        m_CanvasLoadingUI.blocksRaycasts = true;
        m_CanvasLoadingUI.gameObject.SetActive(true);

        LeanTween.value(gameObject, 0f, 1f, 0.7f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasLoadingUI.alpha = obj;
        }
        ).setOnComplete(
        () =>
        {
            m_LoadingAnim.enabled = true;
        }
        );
    }

    public void FadeOutLoadingPage()
    {
        LeanTween.value(gameObject, 1f, 0f, 0.7f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasLoadingUI.alpha = obj;
        }
        ).setOnComplete(
        () =>
        {
            m_LoadingAnim.enabled = false;
            m_CanvasLoadingUI.blocksRaycasts = false;
            m_CanvasLoadingUI.gameObject.SetActive(false);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        );
    }

    public void FadeInOutStoryEndPage(bool isFadeIn)
    {
        // 開啟部曲通關畫面
        m_CanvasStoryEndUI.gameObject.SetActive(true);

        float from = (isFadeIn == false) ? 1f : 0f;
        float to = (isFadeIn == false) ? 0f : 1f;

        LeanTween.value(gameObject, from, to, 0.25f).setLoopOnce().setEase(LeanTweenType.linear).setOnUpdate(
        (float obj) =>
        {
            m_CanvasStoryEndUI.alpha = obj;
        }
        ).setOnComplete(
        () =>
        {
            if (isFadeIn == false)
            {
                m_CanvasStoryEndUI.gameObject.SetActive(false);
            }
        }
        );
    }

    #region 起始頁面
    public Text m_StartPageText;
    public GameObject m_StartPageStoryI;
    public GameObject m_StartPageStoryII;
    public Animator m_StartPageAnim;
    #endregion

    #region Loading頁
    public Text m_LoadingPageText;
    // 強制抑制Loading時間
    public Animator m_LoadingAnim;
    public float m_LoadingDelay;
    #endregion

    [Header("起始頁")]
    public CanvasGroup m_CanvasStartPageUI;

    [Header("Loading畫面")]
    public CanvasGroup m_CanvasLoadingUI;

    [Header("單純黑畫面")]
    public CanvasGroup m_CanvasBlackUI;

    [Header("部曲通關畫面")]
    public CanvasGroup m_CanvasStoryEndUI;

    [SerializeField]
    private GameObject m_reporter;

    #region Download
    //DownloadManager
    public IEnumerator DownloadAssetBundleProgress(string[] AssetBundleNameList)
    {
        yield return null;

        List<string> assetBundles = new List<string>();
        foreach (var assetBundleName in AssetBundleNameList)
        {
            DownloadManager.Instance.StartDownload(assetBundleName + ".assetBundle");
            assetBundles.Add(assetBundleName + ".assetBundle");
        }

        bool assetBundleSucceed = false;
        float timer = 0f;

        do
        {
            assetBundleSucceed = true;

            foreach (var assetBundleName in AssetBundleNameList)
            {
                if (DownloadManager.Instance.GetWWW(assetBundleName + ".assetBundle") == null)
                {
                    assetBundleSucceed = false;
                }
            }

            float progressOfScenes = DownloadManager.Instance.ProgressOfBundles(assetBundles.ToArray());
            timer = Mathf.Lerp(timer, progressOfScenes, progressOfScenes);
            m_StartPageText.text = (timer * 100).ToString("#0") + "%";
            yield return null;

        } while (!assetBundleSucceed);

        Debug.Log("DownloadAsset 完成");
    }

    public IEnumerator DownloadAssetBundle(string[] AssetBundleNameList)
    {
        yield return null;

        List<string> assetBundles = new List<string>();
        foreach (var assetBundleName in AssetBundleNameList)
        {
            DownloadManager.Instance.StartDownload(assetBundleName + ".assetBundle");
            assetBundles.Add(assetBundleName + ".assetBundle");
        }

        bool assetBundleSucceed = false;

        do
        {
            assetBundleSucceed = true;

            foreach (var assetBundleName in assetBundles)
            {
                if (DownloadManager.Instance.GetWWW(assetBundleName) == null)
                {
                    assetBundleSucceed = false;
                }
                else if (!string.IsNullOrEmpty(DownloadManager.Instance.GetWWW(assetBundleName).error))
                {
                    Debug.LogError(DownloadManager.Instance.GetWWW(assetBundleName).error);
                    assetBundleSucceed = false;
                    MyAPIManager.s_MyAPIManager.ShowNatErrorUI();
                }
            }
            yield return null;
        } while (!assetBundleSucceed);

        yield return null;

        Debug.Log("DownloadAsset 完成");
        MyAPIManager.s_MyAPIManager.CloseNatErrorUI();
    }

    #endregion
}
