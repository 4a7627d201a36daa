/*
 * Runs the system menu panel: toggles for speed, log, test mode, keyboard and sound, a language
 * picker, info pages, Facebook binding and test shortcuts. Start looks up the FBSociety component
 * and calls OnInit, which copies PlayerSaveData and PlayerPrefs values into the controls. OnEnable
 * resets which page and button group shows each time the panel opens. Public handlers write
 * changes back to PlayerSaveData or call the game manager and the global MyGameEventManager. When
 * m_GameManager is null the panel runs outside a game, so pause, resume and game-only actions are
 * skipped.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;





public class SystemUIControl : MonoBehaviour {

    public GameManagerControl m_GameManager;
    private FBSociety m_FB;           //Link to FBSociety.cs component.

    [SerializeField]
    private Toggle m_FastToggle;
    [SerializeField]
    private Toggle m_LogToggle;
    [SerializeField]
    private Toggle m_TestModeToggle;
    [SerializeField]
    private Toggle m_KeyboardToggle;
    [SerializeField]
    private Toggle m_SoundToggle;
    [SerializeField]
    private Button m_RankButton;
    [SerializeField]
    private Button m_FBButton;
    [SerializeField]
    private Text m_FBBtnText;
    [SerializeField]
    private LocalizeUI m_Title;
    [SerializeField]
    private GameObject m_MenuPage;
    [SerializeField]
    private GameObject m_SynopsisPage;
    [SerializeField]
    private GameObject m_GamePlayDescriptionPage;
    [SerializeField]
    private GameObject m_ClauseStatementPage;
    [SerializeField]
    private GameObject m_CustomerServicePage;
    [SerializeField]
    private LocalizeUI m_SynopsisContent;
    [SerializeField]
    private LocalizeUI m_ClauseStatementContent;
    [SerializeField]
    private GameObject m_LanguagePage;

    [Header("語系選項")]
    [SerializeField]
    private Toggle[] LangOptions;

    [Header("測試選項")]
    [SerializeField]
    private GameObject[] TestOptions;

    [Header("DEMO選項")]
    [SerializeField]
    private GameObject[] DemoOptions;

    [SerializeField]
    private GameObject MenuButtons;
    [SerializeField]
    private GameObject IntroButtons;
    [SerializeField]
    private GameObject TestButtons;

    /// <summary>
    /// When set, OnEnable opens straight onto the language page instead of the main menu page.
    /// </summary>
    [SerializeField]
    private bool m_isUseForLanguage;

    public GameObject SiteButton;
    /// <summary>
    /// Chooses which external link the site button opens: written by OnOpenClauseStatementPage and
    /// OnSetClauseStatement, read by OnOpenTermsOfServicePage, and reset to 0 in Start.
    /// </summary>
    public int SiteDiscrimination;

    private int iDefaultMoveRange = 70;

    [SerializeField]
    private Button m_RestoreButton;

    private int jumplevel = 0;

    /// <summary>
    /// Set by the first OnBtnQuickPass; after that, later calls only close the panel for the life
    /// of this component.
    /// </summary>
    private bool isJumped = false;

    /// <summary>
    /// Current language choice, first loaded in OnInit and then replaced by OnSetLangauge.
    /// </summary>
    private MyLanguage m_lang;

    void Start() {
        // FBSociety is fetched from the API manager's GameObject, so MyAPIManager.s_MyAPIManager
        // must already exist when this Start runs.
        m_FB = MyAPIManager.s_MyAPIManager.GetComponent<FBSociety>();
        OnInit();

        if (SiteButton != null) {
            SiteButton.SetActive(false);
        }
        SiteDiscrimination = 0;

        if (m_RestoreButton != null) {
            // The parent row of the restore button shows only on the iPhone player or the macOS
            // editor.
            m_RestoreButton.transform.parent.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor);
        }

        // This needs MenuButtons to have at least one child, and it runs only when the active
        // scene is named exactly "Menu".
        if (SceneManager.GetActiveScene().name == "Menu") {
            //隱藏首頁按鈕
            MenuButtons.transform.GetChild(0).gameObject.SetActive(false);
            //入口畫面在menu之下
            GetComponent<Canvas>().sortingOrder = 97;
        }
    }

    private void OnEnable() {
        // init page
        m_MenuPage.SetActive(true);
        MenuButtons.SetActive(true);
        TestButtons.SetActive(false);
        IntroButtons.SetActive(false);
        if (m_Title.theText != null) {
            m_Title.theText.text = PlayerSaveData.s_PlayerData.UserAccount;
        }

        m_SynopsisPage.SetActive(false);
        m_GamePlayDescriptionPage.SetActive(false);
        m_ClauseStatementPage.SetActive(false);
        m_CustomerServicePage.SetActive(false);
        m_LanguagePage.SetActive(false);

        if (m_isUseForLanguage) {
            m_MenuPage.SetActive(false);
            m_LanguagePage.SetActive(true);
        }

        // check if restore purchased
        if (m_RestoreButton != null) {
            // The restore button stays disabled once the saved data marks transactions as
            // restored.
            m_RestoreButton.interactable = !PlayerSaveData.s_PlayerData.IsTransactionRestored;
        }
        // check if facebook account is bind
        // done inside OnInit()
    }

    void OnInit() {
        // Setting Toggle.isOn raises onValueChanged when the value changes, so any handler bound
        // to a toggle also runs during this method. Fast mode always starts off here.
        m_FastToggle.isOn = false;

        // The keyboard toggle starts on only when running inside the editor.
        bool isKeyboard = Application.isEditor;
        m_KeyboardToggle.isOn = isKeyboard;

        m_TestModeToggle.isOn = PlayerSaveData.s_PlayerData.IsTestMode;

        // The log flag lives in PlayerPrefs as 1 or 0 under "IsShowLog", the same key
        // OnModifyShowLog writes, so it lasts between sessions.
        bool isShowLog = PlayerPrefs.GetInt("IsShowLog", 0) == 1;
        m_LogToggle.isOn = isShowLog;

        // The sound toggle is the inverse of the saved mute flag.
        m_SoundToggle.isOn = !PlayerSaveData.s_PlayerData.IsMute;

        // The rank button is enabled and its row shown only when IsLinkInternet is true.
        m_RankButton.interactable = PlayerSaveData.s_PlayerData.IsLinkInternet;
        m_RankButton.transform.parent.gameObject.SetActive(PlayerSaveData.s_PlayerData.IsLinkInternet);

        m_FBButton.interactable = PlayerSaveData.s_PlayerData.IsLinkFacebook;
        bool isBind = PlayerSaveData.s_PlayerData.IsBindFB;
        // This assignment sets the final state: the button works only when no account is bound,
        // the player is online and Facebook is linked.
        m_FBButton.interactable = !isBind && PlayerSaveData.s_PlayerData.IsLinkInternet && PlayerSaveData.s_PlayerData.IsLinkFacebook;
        m_FBBtnText.text = isBind ? "Facebook Connected" : MyLocalization.Get(77569);

        foreach (GameObject obj in TestOptions) {
            obj.SetActive(PlayerSaveData.s_PlayerData.IsTestVersion);
        }
        foreach (GameObject obj in DemoOptions) {
            obj.SetActive(PlayerSaveData.s_PlayerData.IsDemo);
        }

        bool isEnableInput = Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor;
        // The keyboard row appears only in the Windows or macOS editor, and only in a test
        // version.
        m_KeyboardToggle.transform.parent.gameObject.SetActive(isEnableInput && PlayerSaveData.s_PlayerData.IsTestVersion);

        bool isChineseVer = PlayerSaveData.s_PlayerData.IsChineseVer;
        bool isArabic = PlayerSaveData.s_PlayerData.IsMiddleEastVer;

        // Default language: Traditional Chinese for Chinese builds, Arabic for Middle East builds,
        // English otherwise. If both flags are set, the Chinese branch wins.
        MyLanguage defLng = MyLanguage.English;
        if (isChineseVer) { defLng = MyLanguage.TraditionalChinese; }
        else if (isArabic) { defLng = MyLanguage.Arabic; }

        // The saved language string is parsed to MyLanguage, with defLng passed as the fallback
        // argument.
        m_lang = PlayerSaveData.s_PlayerData.Language.ToEnum<MyLanguage>(defLng);
        // The toggle order must match OnSetLangauge and the selection chain below. Slots 1 and 2
        // show only in Chinese builds and slot 8 only in Middle East builds. Slot 0 shows in every
        // build, at the end of the list in those builds and first in the rest, and the other slots
        // show only in the remaining builds.
        for (int i = 0; i < LangOptions.Length; i++) {
            if (i == 1 || i == 2) { LangOptions[i].transform.parent.gameObject.SetActive(isChineseVer); }
            else if (i == 8) { LangOptions[i].transform.parent.gameObject.SetActive(isArabic); }
            else if (i == 0) {
                LangOptions[i].transform.parent.gameObject.SetActive(true);
                if (isArabic || isChineseVer) {
                    LangOptions[i].transform.parent.SetAsLastSibling();
                } else {
                    LangOptions[i].transform.parent.SetAsFirstSibling();
                }
            } else { LangOptions[i].transform.parent.gameObject.SetActive(!isChineseVer && !isArabic); }
        }
        // Turns on the toggle for the loaded language, using the same index order as
        // OnSetLangauge. A language outside these twelve leaves every toggle as it was.
        if (m_lang == MyLanguage.English) { LangOptions[0].isOn = true; }
        else if (m_lang == MyLanguage.TraditionalChinese) { LangOptions[1].isOn = true; }
        else if (m_lang == MyLanguage.SimplifiedChinese) { LangOptions[2].isOn = true; }
        else if (m_lang == MyLanguage.Portuguese) { LangOptions[3].isOn = true; }
        else if (m_lang == MyLanguage.Spanish) { LangOptions[4].isOn = true; }
        else if (m_lang == MyLanguage.French) { LangOptions[5].isOn = true; }
        else if (m_lang == MyLanguage.Italian) { LangOptions[6].isOn = true; }
        else if (m_lang == MyLanguage.German) { LangOptions[7].isOn = true; }
        else if (m_lang == MyLanguage.Arabic) { LangOptions[8].isOn = true; }
        else if (m_lang == MyLanguage.Persian) { LangOptions[9].isOn = true; }
        else if (m_lang == MyLanguage.Turkish) { LangOptions[10].isOn = true; }
        else if (m_lang == MyLanguage.MENA) { LangOptions[11].isOn = true; }
    }

    /// <summary>
    /// The panel's own GameObject is switched first, so even with no game manager the panel still
    /// opens or closes.
    /// </summary>
    public void SetActive(bool isOpen) {
        this.gameObject.SetActive(isOpen);

        // if in intro menu, no pause needed
        if (m_GameManager == null)
            return;

        if (isOpen) {
            m_GameManager.OnPauseGame();
        } else {
            m_GameManager.OnResumeGame();
        }
    }

    /// <summary>
    /// Shows only the test button group, hiding the menu and intro groups.
    /// </summary>
    public void OnOpenTestButtons() {
        MenuButtons.SetActive(false);
        TestButtons.SetActive(true);
        IntroButtons.SetActive(false);
    }

    public void OnModifyJoyStick() {
        return;
    }

    public void OnModifyShowEnemyInfo() {
        //考慮這功能只能給測試人員使用，一般版本不要開放，以免被抱怨遊戲難易度
        return;
    }

    public void OnFastMode() {
        bool isOn = m_FastToggle.isOn;
        // Scales all scaled time. At 2.5, a 2-second timer on scaled time ends after 0.8 real
        // seconds. Turning the toggle off restores 1.
        Time.timeScale = (isOn ? 2.5f : 1f);
    }

    public void OnModifyTestMode() {
        PlayerSaveData.s_PlayerData.IsTestMode = m_TestModeToggle.isOn;
    }

    public void OnModifyShowLog() {
        bool isOn = m_LogToggle.isOn;
        PlayerPrefs.SetInt("IsShowLog", isOn ? 1 : 0);
        // Writes the flag to PlayerPrefs first, so it is kept even if the code below fails, then
        // shows or hides the reporter.
        MyGameEventManager.s_MyGameEventManager.m_Reporter.SetActive(isOn);

        // The FPS display is found by object name, and its first child must carry ShowFPS. When
        // logging is turned off, the displayed text is also cleared.
        GameObject fpsobj = GameObject.Find("CanvesTestUse");
        if (fpsobj != null) {
            ShowFPS showFPS = fpsobj.transform.GetChild(0).GetComponent<ShowFPS>();
            showFPS.isOpen = isOn;
            if (!isOn) {
                showFPS.m_Text.text = null;
            }
        }
    }

    public void OnModifySound() {
        bool isMute = !m_SoundToggle.isOn;
        PlayerSaveData.s_PlayerData.IsMute = isMute;
        // Saves the mute flag and also applies it at once through the global listener volume.
        AudioListener.volume = isMute ? 0f : 1f;
    }

    public void OnModifyKeyboard() {
        bool isOn = m_KeyboardToggle.isOn;

        if (m_GameManager == null)
            return;

        // The keyboard setting goes only to a running game's main UI; outside a game the toggle
        // changes nothing.
        m_GameManager.m_MainUI.IsUseKeyboard = isOn;
    }

    public void OnOpenInputTestPage() {
        // The input test page opens only on TV builds.
        if (!PlayerSaveData.s_PlayerData.IsTV)
            return;

        MyGameEventManager.s_MyGameEventManager.m_MyInputManager.OnOpenInputTest();
    }

    public void OnBtnAddLife() {
        if (m_GameManager == null)
            return;

        m_GameManager.OnAddGameLife();
    }

    public void OnBtnRetry() {
        if (m_GameManager == null)
            return;

        m_GameManager.OnRetry();
    }

    public void OnBtnOpenRank() {
        // Closing first also resumes the game through SetActive before the rank UI opens.
        SetActive(false);
        MyGameEventManager.s_MyGameEventManager.m_MyRankManager.OnBtnOpenRankUI();
    }

    public void OnBtnOpenMenu() {
        // Shows a confirmation message; the menu scene loads only if the callback receives true.
        MsgControlUI.s_MsgControlUI.setMsg("77652", true, (obj) => {
            if (obj)
                MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnLoadMenu();
        });
    }

    /// <summary>
    /// Resets saved progress to fixed chapter IDs, clears every saved chapter and both story flags,
    /// and grants one key item of stage 120004 if the item table knows that ID. It then asks to
    /// return to the menu, where the player may still decline.
    /// </summary>
    public void OnBtnResetRecord() {
        PlayerSaveData.s_PlayerData.ProgressChapterID = 120003;
        PlayerSaveData.s_PlayerData.NowChapterID = 120003;
        PlayerSaveData.s_PlayerData.OnClearAllChapterSaved();

        PlayerSaveData.s_PlayerData.IsCompleteStoryI = false;
        PlayerSaveData.s_PlayerData.IsEndingI = false;

        int itemID = StageStaticData.s_StageMap[120004].KeyItemID;
        if (GameItemStaticDate.s_GameItemMap.ContainsKey(itemID)) {
            MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager.AddGameItem(itemID, 1);
        }

        OnBtnOpenMenu();
    }

    public void OnBtnQuickPass() {
        if (m_GameManager == null)
            return;

        List<int> taskIDs = new List<int>();
        // The chapter comes from the stage entry for the current chapter ID. A chapter outside 1
        // to 6 adds no tasks, but the steps after the region still run.
        int chapter = StageStaticData.s_StageMap[PlayerSaveData.s_PlayerData.NowChapterID].Chapter;
        if (!isJumped) {
            #region Switch task to complete prepare to jump
            if (chapter == 1) {
                taskIDs.AddRange(new int[] {
                    100001, 
                    100002, 
                    100003, 
                    100020, 
                    100021,
                    100022,
                    100026,
                    100027,
                });
            }
            else if (chapter == 2) {
                // In chapter 2, if the player character's tag is Saltoo,
                // OnChangeMainCharacter(true) is called before the tasks complete.
                if (m_GameManager.m_CharacterManager.player.m_chTag == CharacterManagerControl.CharacterTag.Saltoo) {
                    m_GameManager.m_CharacterManager.OnChangeMainCharacter(true);
                }
                taskIDs.AddRange(new int[] { 
                    100004, 
                    100005,
                    100006,
                    100023,
                    100029,
                    100030,
                    100031,
                    100032,
                });
            }
            else if (chapter == 3) {
                taskIDs.AddRange(new int[] { 
                    100007,
                    100008,
                    100009,
                    100010,
                    100034,
                    100035,
                    100036,
                });
            }
            else if (chapter == 4) {
                taskIDs.AddRange(new int[] { 
                    100011,
                    100012,
                    100013,
                    100024,
                    100039,
                    100040,
                    100041,
                });
                // Calls OnAddGameLife(true) once per GameLifeLimit, so a limit of 3 makes three
                // calls.
                for (int i = 0; i < m_GameManager.GameLifeLimit; i++) {
                    m_GameManager.OnAddGameLife(true);
                }
            }
            else if (chapter == 5) {
                taskIDs.AddRange(new int[] { 
                    100014,
                    100015,
                    100016,
                    100044,
                    100045,
                    100046,
                    100047,
                });
            }
            else if (chapter == 6) {
                taskIDs.AddRange(new int[] { 
                    100017,
                    100018,
                    100019,
                    100025,
                    100050,
                    100051,
                    100052,
                });
            }
            #endregion

            // Key items are added before the chapter's tasks are marked complete.
            m_GameManager.m_StageManager.TestAddKeyItem();

            foreach (int id in taskIDs) {
                MyGameEventManager.s_MyGameEventManager.m_MyTaskManagerControl.CompleteTask(id, true);
            }
            MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnDisableDirection();

            m_GameManager.m_StageManager.OnShowAngerButton();

            // The save point's position and rotation are stored before the move to it, so the
            // saved data matches the new spot.
            PlayerSaveData.s_PlayerData.NowChapPositionSaved = m_GameManager.m_StageManager.m_trSavePointPos.position;
            PlayerSaveData.s_PlayerData.NowChapRotationSaved = m_GameManager.m_StageManager.m_trSavePointPos.rotation.eulerAngles;

            m_GameManager.m_StageManager.OnToSavePoint();

            isJumped = true;
        }
        // The panel closes whether or not the jump ran.
        SetActive(false);
    }

    public void OnBtnFB() {
        // OnBindFBAccount is passed as the login callback. The pause and UI hiding below run right
        // after Login is called, and OnBindingFinished later undoes them.
        m_FB.Login(OnBindFBAccount);
        if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl != null) {
            MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnPauseGame();
            MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnSetActive(false, true);
        }
    }

    /// <summary>
    /// Sends the Facebook user ID to the server. ERROR_0011 means the ID is already bound, and the
    /// player is asked whether to unbind it; declining logs out of Facebook and ends the binding as
    /// failed. Any other failure also logs out.
    /// </summary>
    private void OnBindFBAccount() {
        MyAPIManager.s_MyAPIManager.Call(true, "save_fb_user_id", (obj) => {
            if (obj.HasField("error") && obj.GetField("error").str == "ERROR_0011") {   // repeated, ask to unbind
                MsgControlUI.s_MsgControlUI.setMsg("75030", true, (b) => {
                    if (b) {
                        OnUnbindFB();
                    }
                    else {
                        m_FB.Logout();
                        OnBindingFinished(false);
                    }
                });
            }
            else if (obj.b) {
                PlayerSaveData.s_PlayerData.IsBindFB = true;
                MsgControlUI.s_MsgControlUI.setMsg("75031", false, (b) => {
                    OnBindingFinished(true);
                });
            }
            else {
                MsgControlUI.s_MsgControlUI.setMsg("77632", false, (b) => {
                    OnBindingFinished(false);
                });
                m_FB.Logout();
            }
        }, PlayerSaveData.s_PlayerData.FBUserID);
    }

    /// <summary>
    /// Sends the same FBUserID to the unbind call. ERROR_0013 or any other failure shows a message
    /// and logs out of Facebook; success sets IsBindFB to true and reports the binding as done.
    /// </summary>
    private void OnUnbindFB() {
        MyAPIManager.s_MyAPIManager.Call(true, "Unbind_fb_user_id", (obj) => {
            if (obj.HasField("error") && obj.GetField("error").str == "ERROR_0013") {       // no such record, should not exist
                MsgControlUI.s_MsgControlUI.setMsg("75032", false, (b) => {
                    OnBindingFinished(false);
                });
                m_FB.Logout();
            }
            else if (obj.b) {
                PlayerSaveData.s_PlayerData.IsBindFB = true;
                MsgControlUI.s_MsgControlUI.setMsg("75031", false, (b) => {
                    OnBindingFinished(true);
                });
            }
            else {      // failed
                MsgControlUI.s_MsgControlUI.setMsg("77632", false, (b) => {
                    OnBindingFinished(false);
                });
                m_FB.Logout();
            }
        }, PlayerSaveData.s_PlayerData.FBUserID);
    }

    /// <summary>
    /// Resumes and re-shows the main UI only inside a game, but always reports the result to the
    /// scene manager.
    /// </summary>
    private void OnBindingFinished(bool isDone = false) {
        if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl != null) {
            MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnResumeGame();
            MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnSetActive(true, true);
        }
        MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnBindFBCallback(isDone);
    }

    public void OnBtnRestorePurchase() {
        MyInAppPurchaseManager.s_IAP.OnBtnAppleRestore();
    }

    #region Sub UI
    public void OnOpenIntroButtons() {
        this.MenuButtons.SetActive(false);
        this.TestButtons.SetActive(false);
        this.IntroButtons.SetActive(true);
        // Sets the title text through a localization key, replacing the account name shown by
        // OnEnable.
        this.m_Title.SetKey(77578);
    }
    public void OnOpenSynopsisPage() {
        m_MenuPage.SetActive(false);
        m_SynopsisPage.SetActive(true);
    }
    public void OnOpenGamePlayDescriptionPage() {
        m_MenuPage.SetActive(false);
        m_GamePlayDescriptionPage.SetActive(true);
    }
    /// <summary>
    /// Opening the page works like OnSetClauseStatement(1): first clause content, and the site
    /// button is shown only when online.
    /// </summary>
    public void OnOpenClauseStatementPage() {
        m_MenuPage.SetActive(false);
        m_ClauseStatementPage.SetActive(true);
        this.m_ClauseStatementContent.SetKey(77589);
        SiteButton.SetActive(PlayerSaveData.s_PlayerData.IsLinkInternet);
        SiteDiscrimination = 1;
    }
    public void OnOpenCustomerServicePage() {
        m_MenuPage.SetActive(false);
        m_CustomerServicePage.SetActive(true);
    }
    public void OnOpenLanguagePage() {
        m_MenuPage.SetActive(false);
        m_LanguagePage.SetActive(true);
    }
    public void OnOpenTermsOfServicePage() {
        // SiteDiscrimination is set by OnSetClauseStatement and to 1 when the page opens: 1 opens
        // the terms link and 2 opens the policy link. Any other value does nothing.
        if(SiteDiscrimination == 1) {
            Application.OpenURL(GetURLTerms);
        }
        else if (SiteDiscrimination == 2) {
            Application.OpenURL(GetURLPolicy);
        }
    }
    private string GetURLTerms {
        get {
            // The URL row is chosen by matching a substring of the app identifier, falling back to
            // galrorix_url. value01 holds the terms link and value02 holds the policy link.
            if (Application.identifier.Contains("zalnonia")) {
                return ValueStaticData.s_valueMap["zalnonia_url"].value01;
            }
            if (Application.identifier.Contains("veltevik")) {
                return ValueStaticData.s_valueMap["veltevik_url"].value01;
            }
            return ValueStaticData.s_valueMap["galrorix_url"].value01;
        }
    }
    /// <summary>
    /// Uses the same app identifier matching as GetURLTerms but reads value02.
    /// </summary>
    private string GetURLPolicy {
        get {
            if (Application.identifier.Contains("zalnonia")) {
                return ValueStaticData.s_valueMap["zalnonia_url"].value02;
            }
            if (Application.identifier.Contains("veltevik")) {
                return ValueStaticData.s_valueMap["veltevik_url"].value02;
            }
            return ValueStaticData.s_valueMap["galrorix_url"].value02;
        }
    }
    public void OnOpenFacebookPage() {}
    public void OnBtnReturnIntroButtons() {
        m_MenuPage.SetActive(true);

        // Moves the EventSystem selection to this panel so that no button on a hidden page stays
        // selected.
        EventSystem.current.SetSelectedGameObject(this.gameObject);
        OnOpenIntroButtons();
        SiteButton.SetActive(false);
        m_SynopsisPage.SetActive(false);
        m_GamePlayDescriptionPage.SetActive(false);
        m_ClauseStatementPage.SetActive(false);
        m_CustomerServicePage.SetActive(false);
    }

    public void OnBtnReturnOrClose() {

        // Back does nothing while a message dialog is visible, so that dialog is answered first.
        if(MsgControlUI.s_MsgControlUI.IsActiveInHierarchy)
        {   
            return;
        }

        // From the intro group or the language page, back returns to the main menu and shows the
        // account name again. Anywhere else it closes the panel, which also resumes the game.
        if (IntroButtons.activeInHierarchy || m_LanguagePage.activeInHierarchy)
        {
            this.m_MenuPage.SetActive(true);
            this.MenuButtons.SetActive(true);
            this.TestButtons.SetActive(false);
            this.IntroButtons.SetActive(false);
            this.m_LanguagePage.SetActive(false);

            if (m_Title.theText != null) {
                m_Title.theText.text = PlayerSaveData.s_PlayerData.UserAccount;
            }
        }
        else
        {
            SetActive(false);
        }
    }

    /// <summary>
    /// Only indices 1 to 3 change the content; any other index leaves it as it was.
    /// </summary>
    public void OnSetSynopsis(int index) {
        if (index == 1) {
            this.m_SynopsisContent.SetKey(77584);
        } else if (index == 2) {
            this.m_SynopsisContent.SetKey(77594);
        } else if (index == 3) {
            //留一個return空頁，會壞
            this.m_SynopsisContent.SetKey(0);
        }
    }
    /// <summary>
    /// Index 3 and unknown indices hide the site button. Only index 3 resets SiteDiscrimination, so
    /// an unknown index keeps the previous link choice.
    /// </summary>
    public void OnSetClauseStatement(int index) {
        if (index == 1) {
            this.m_ClauseStatementContent.SetKey(77589);
            SiteButton.SetActive(PlayerSaveData.s_PlayerData.IsLinkInternet);
            SiteDiscrimination = 1;
        } else if (index == 2) {
            this.m_ClauseStatementContent.SetKey(77590);
            SiteButton.SetActive(PlayerSaveData.s_PlayerData.IsLinkInternet);
            SiteDiscrimination = 2;
        } else if (index == 3) {
            //留一個return空頁，會壞
            this.m_ClauseStatementContent.SetKey(77591);
            SiteButton.SetActive(false);
            SiteDiscrimination = 0;
        }
        else {
            SiteButton.SetActive(false);
        }
    }

    /// <summary>
    /// Selects the parent's first option for controller or keyboard navigation, and does nothing if
    /// the parent has no FirstOptionTool.
    /// </summary>
    private void OnEventSysSelectOption(GameObject parent) {
        FirstOptionTool firstOptionTool = parent.GetComponent<FirstOptionTool>();
        if (firstOptionTool == null) {
            return;
        }
        EventSystem.current.SetSelectedGameObject(firstOptionTool.firstOption);
    }

    /// <summary>
    /// The index order matches the LangOptions toggles. An index outside 0 to 11 leaves m_lang
    /// unchanged, but SetLanguage is still called with it.
    /// </summary>
    public void OnSetLangauge(int index) {
        if(index == 0) {
            m_lang = MyLanguage.English;
        }else if (index == 1) {
            m_lang = MyLanguage.TraditionalChinese;
        }else if (index == 2) {
            m_lang = MyLanguage.SimplifiedChinese;
        }else if (index == 3) {
            m_lang = MyLanguage.Portuguese;
        }else if (index == 4) {
            m_lang = MyLanguage.Spanish;
        }else if (index == 5) {
            m_lang = MyLanguage.French;
        }else if (index == 6) {
            m_lang = MyLanguage.Italian;
        }else if (index == 7) {
            m_lang = MyLanguage.German;
        }else if (index == 8) {
            m_lang = MyLanguage.Arabic;
        }else if (index == 9) {
            m_lang = MyLanguage.Persian;
        }else if (index == 10) {
            m_lang = MyLanguage.Turkish;
        }else if (index == 11) {
            m_lang = MyLanguage.MENA;
        }
        Debug.Log(index + "index");
        MyLocalization.SetLanguage(m_lang);
    }
    #endregion
}
