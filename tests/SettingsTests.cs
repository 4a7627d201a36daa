/*
 * Exercises SystemUIControl, the settings panel, against saved preferences and a running game. It
 * covers language options per build, the speed, sound, log, keyboard and test-mode toggles, stage
 * buttons, record reset, quick pass, Facebook binding and the info pages. Panel builds the panel
 * by hand and fills its private fields through Set. Click, Msg and Panel are internal static, so
 * other test classes reuse them. Most asserts read the message box text that Msg waits for, or the
 * Save flags that each button changes.
 */
using System;
using System.Linq;
using Facebook.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Player;

public class SettingsTests : World
{
    // The settings canvas as a scene holds it: built inactive, the Inspector's fields and events set, then activated.
    internal static SystemUIControl Panel(GameManagerControl gm)
    {
        GameObject go = new GameObject("CanvasSystemUI");
        go.SetActive(false);
        go.AddComponent<Canvas>();
        SystemUIControl ui = go.AddComponent<SystemUIControl>();
        // gm is null for panels opened from the menu. In that case the stage buttons change
        // nothing, as ResetRecordInMenuAndStageButtonsDoNothingThere checks.
        ui.m_GameManager = gm;
        GameObject menu = Child(go, "MenuPage");
        Set(ui, "m_MenuPage", menu);
        Set(ui, "MenuButtons", Child(menu, "MenuButtons"));
        Child(Get<GameObject>(ui, "MenuButtons"), "BtnHome");
        foreach (string f in new[] { "IntroButtons", "TestButtons" }) Set(ui, f, Child(menu, f));
        foreach (string f in new[] { "m_SynopsisPage", "m_GamePlayDescriptionPage", "m_ClauseStatementPage", "m_CustomerServicePage", "m_LanguagePage" }) Set(ui, f, Child(go, f));
        foreach (string f in new[] { "m_Title", "m_SynopsisContent", "m_ClauseStatementContent" }) Set(ui, f, NewText(go, f).gameObject.AddComponent<LocalizeUI>());
        ui.SiteButton = Child(go, "SiteButton");
        // handlers[i] pairs with toggles[i] by position. Each toggle calls its handler on any
        // value change, whatever the new value.
        Action[] handlers = { ui.OnFastMode, ui.OnModifyShowLog, ui.OnModifyTestMode, ui.OnModifyKeyboard, ui.OnModifySound };
        string[] toggles = { "m_FastToggle", "m_LogToggle", "m_TestModeToggle", "m_KeyboardToggle", "m_SoundToggle" };
        for (int i = 0; i < 5; i++)
        {
            Toggle t = Child(Child(menu, toggles[i] + "Row"), "Toggle").AddComponent<Toggle>();
            // The handler is copied into a local because the loop variable i is shared across
            // iterations. A lambda reading handlers[i] would run with i equal to 5 and go out of
            // range.
            Action h = handlers[i];
            t.onValueChanged.AddListener(on => h());
            Set(ui, toggles[i], t);
        }
        Set(ui, "m_RankButton", NewButton(Child(menu, "RankRow"), "BtnRank", ui.OnBtnOpenRank));
        Set(ui, "m_RestoreButton", NewButton(Child(menu, "RestoreRow"), "BtnRestore", ui.OnBtnRestorePurchase));
        Set(ui, "m_FBButton", NewButton(menu, "BtnFB", ui.OnBtnFB));
        Set(ui, "m_FBBtnText", NewText(menu, "FBText"));
        GameObject list = Child(Get<GameObject>(ui, "m_LanguagePage"), "List");
        // Twelve language toggles sit under rows Lang0 to Lang11. Shown reads whether each row is
        // active.
        Set(ui, "LangOptions", Enumerable.Range(0, 12).Select(i => Child(Child(list, "Lang" + i), "Toggle").AddComponent<Toggle>()).ToArray());
        Set(ui, "TestOptions", new[] { Child(menu, "TestOption") });
        Set(ui, "DemoOptions", new[] { Child(menu, "DemoOption") });
        go.SetActive(true);
        // The tick after activation lets the panel finish its start-up before callers read it.
        Host.Tick();
        return ui;
    }

    /// <summary>
    /// Calling the pointer-click handler directly flips a toggle or fires a button as a tap would,
    /// without hit testing.
    /// </summary>
    internal static void Click(Selectable s)
    {
        ((IPointerClickHandler)s).OnPointerClick(new PointerEventData(EventSystem.current));
    }

    // The message box's text once it shows (null when it does not within 5 s).
    internal static string Msg()
    {
        // The message box may open only after asynchronous work, so this polls for up to 5 s.
        bool shown = Host.RunUntil(() => MsgControlUI.s_MsgControlUI.IsActiveInHierarchy, 5f);
        return shown ? Get<Text>(MsgControlUI.s_MsgControlUI, "m_MsgText").text : null;
    }

    static bool On(SystemUIControl ui, string field) { return Get<GameObject>(ui, field).activeSelf; }

    public override void Dispose()
    {
        // The Facebook user id is reset so a later test does not start already logged in.
        FB.StandInUserId = null;
        base.Dispose();
    }

    [Fact]
    public void OpensOnMainPageWithSavedState()
    {
        // Opening the synopsis and then reactivating the panel returns it to the main menu page.
        // The title shows the saved account, mute turns the sound toggle off and the saved log
        // preference turns the log toggle on.
        Save.UserAccount = "Ann";
        Save.IsMute = true;
        PlayerPrefs.SetInt("IsShowLog", 1);
        Boot();
        SystemUIControl ui = Panel(null);
        ui.OnOpenSynopsisPage();
        ui.SetActive(false);
        ui.SetActive(true);
        Assert.Equal("Ann", Get<LocalizeUI>(ui, "m_Title").theText.text);
        Assert.True(On(ui, "m_MenuPage") && On(ui, "MenuButtons") && !On(ui, "m_SynopsisPage"));
        Assert.False(Get<Toggle>(ui, "m_SoundToggle").isOn);
        Assert.True(Get<Toggle>(ui, "m_LogToggle").isOn);
        Assert.Equal(97, ui.GetComponent<Canvas>().sortingOrder);
        // In the menu, the first menu button (BtnHome) is hidden, the restore row is hidden and
        // the test options are off. The Facebook button is usable and shows text 77569.
        Assert.False(Get<GameObject>(ui, "MenuButtons").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Get<Button>(ui, "m_FBButton").interactable);
        Assert.Equal(MyLocalization.Get(77569), Get<Text>(ui, "m_FBBtnText").text);
        Assert.False(Get<Button>(ui, "m_RestoreButton").transform.parent.gameObject.activeSelf);
        Assert.False(Get<GameObject[]>(ui, "TestOptions")[0].activeSelf);
    }

    static int[] Shown(Toggle[] t) { return Enumerable.Range(0, 12).Where(i => t[i].transform.parent.gameObject.activeSelf).ToArray(); }

    /// <summary>
    /// An IsChineseVer build shows options 0 to 2, selects 1 for an unrecognised language and moves
    /// option 0's row to last (sibling 11). An IsMiddleEastVer build shows 0 and 8 and selects 8.
    /// Otherwise, all options except 1, 2 and 8 show, French selects 5, and option 0's row is
    /// first.
    /// </summary>
    [Fact]
    public void LanguageOptionsFollowTheBuild()
    {
        Boot();
        Save.Language = "Klingon";
        Save.IsChineseVer = true;
        Toggle[] t = Get<Toggle[]>(Panel(null), "LangOptions");
        Assert.Equal(new[] { 0, 1, 2 }, Shown(t));
        Assert.True(t[1].isOn && !t[0].isOn);
        Assert.Equal(11, t[0].transform.parent.GetSiblingIndex());
        Save.IsChineseVer = false;
        Save.IsMiddleEastVer = true;
        t = Get<Toggle[]>(Panel(null), "LangOptions");
        Assert.Equal(new[] { 0, 8 }, Shown(t));
        Assert.True(t[8].isOn);
        Save.IsMiddleEastVer = false;
        Save.Language = "French";
        t = Get<Toggle[]>(Panel(null), "LangOptions");
        Assert.Equal(new[] { 0, 3, 4, 5, 6, 7, 9, 10, 11 }, Shown(t));
        Assert.True(t[5].isOn && !t[0].isOn);
        Assert.Equal(0, t[0].transform.parent.GetSiblingIndex());
    }

    [Fact]
    public void TogglesSetSpeedSoundLogKeyboardAndTestMode()
    {
        // The editor platform together with IsTestVersion makes the test options visible. The FPS
        // object is built by hand so the log toggle has a ShowFPS to switch.
        Host.Platform = RuntimePlatform.WindowsEditor;
        Save.IsTestVersion = true;
        Boot();
        EnterStage(120002);
        MainUI main = Hub.m_GameManagerControl.m_MainUI;
        ShowFPS fps = Child(new GameObject("CanvesTestUse"), "FPS").AddComponent<ShowFPS>();
        fps.m_Text = NewText(fps.gameObject, "Text");
        SystemUIControl ui = Panel(Hub.m_GameManagerControl);
        Assert.True(Get<GameObject[]>(ui, "TestOptions")[0].activeSelf);
        Assert.True(main.IsUseKeyboard);
        Click(Get<Toggle>(ui, "m_KeyboardToggle"));
        Assert.False(main.IsUseKeyboard);
        Click(Get<Toggle>(ui, "m_SoundToggle"));
        Assert.True(Save.IsMute && AudioListener.volume == 0f);
        Click(Get<Toggle>(ui, "m_SoundToggle"));
        Assert.True(!Save.IsMute && AudioListener.volume == 1f);
        // Turning the log on sets the preference to 1, shows the Reporter and after 1 s the FPS
        // text ends in " FPS". Turning it off sets the preference to 0, hides both and empties the
        // text.
        Click(Get<Toggle>(ui, "m_LogToggle"));
        Host.Run(1f);
        Assert.True(PlayerPrefs.GetInt("IsShowLog") == 1 && Hub.m_Reporter.activeSelf);
        Assert.EndsWith(" FPS", fps.m_Text.text);
        Click(Get<Toggle>(ui, "m_LogToggle"));
        Assert.True(PlayerPrefs.GetInt("IsShowLog") == 0 && !Hub.m_Reporter.activeSelf && !fps.isOpen);
        Assert.Empty(fps.m_Text.text);
        Click(Get<Toggle>(ui, "m_TestModeToggle"));
        Assert.True(Save.IsTestMode);
        // Fast mode is checked after the panel closes. It stays at 2.5 even when the game was
        // paused while the panel was open, and a second click restores 1.
        ui.SetActive(true);
        Click(Get<Toggle>(ui, "m_FastToggle"));
        ui.SetActive(false);
        Assert.Equal(2.5f, Time.timeScale);
        ui.SetActive(true);
        Hub.m_GameManagerControl.OnPauseGame();
        ui.SetActive(false);
        Assert.Equal(2.5f, Time.timeScale);
        ui.SetActive(true);
        Click(Get<Toggle>(ui, "m_FastToggle"));
        ui.SetActive(false);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StageButtonsAddLifeRetryRankAndOpenMenu()
    {
        Boot();
        EnterStage(120002);
        GameManagerControl gm = Hub.m_GameManagerControl;
        SystemUIControl ui = Panel(gm);
        ui.OnOpenTestButtons();
        Assert.True(On(ui, "TestButtons") && !On(ui, "MenuButtons"));
        // Two AddLife calls with GameLifeLimit at 4 leave GameLife at 4. Reactivating the panel
        // pauses the game, and the rank button closes the panel, unpauses and shows RankUI.
        gm.GameLifeLimit = 4;
        ui.OnBtnAddLife();
        ui.OnBtnAddLife();
        Assert.Equal(4, gm.GameLife);
        ui.SetActive(true);
        Assert.True(gm.IsGamePause);
        ui.OnBtnOpenRank();
        Assert.True(!ui.gameObject.activeSelf && !gm.IsGamePause && GameObject.Find("RankUI") != null);
        Save.NowChapPositionSaved = new Vector3(1f, 2f, 3f);
        // Retry drops the saved point and reloads the stage under a new game manager, so a fresh
        // Panel is built for it.
        ui.OnBtnRetry();
        Assert.False(Save.IsNowChapterSaved);
        Assert.True(Host.RunUntil(() => !Save.InGame) && Host.RunUntil(() => Save.InGame));
        Assert.NotSame(gm, Hub.m_GameManagerControl);
        ui = Panel(Hub.m_GameManagerControl);
        // Open menu asks 77652. No keeps the Forest scene, and Yes loads Menu.
        ui.OnBtnOpenMenu();
        Assert.Equal(MyLocalization.Get(77652), Msg());
        MsgControlUI.s_MsgControlUI.OnBtnNo();
        Host.Run(3f);
        Assert.Equal("Forest", SceneManager.GetActiveScene().name);
        ui.OnBtnOpenMenu();
        Msg();
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu"));
    }

    [Fact]
    public void ResetRecordInMenuAndStageButtonsDoNothingThere()
    {
        Boot();
        Save.ProgressChapterID = Save.NowChapterID = 120004;
        Save.NowChapPositionSaved = Vector3.one;
        SystemUIControl ui = Panel(null);
        // With no game manager, AddLife, Retry and QuickPass leave the panel open, the saved point
        // kept and the chapter at 120004.
        ui.OnBtnAddLife();
        ui.OnBtnRetry();
        ui.OnBtnQuickPass();
        Host.Run(2f);
        Assert.True(ui.gameObject.activeSelf && Save.IsNowChapterSaved && Save.NowChapterID == 120004);
        // Reset record sets both progress and current chapter to 120003, clears the saved
        // positions and grants one item 3003. It then shows 77652 without logging any exception.
        ui.OnBtnResetRecord();
        Assert.True(Save.ProgressChapterID == 120003 && Save.NowChapterID == 120003 && Save.m_ChapPositionSaved.Count == 0);
        Assert.Equal(1, Hub.m_MyGameItemManager.MyGameItemBag[3003].itemNumber);
        Assert.Equal(MyLocalization.Get(77652), Msg());
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void QuickPassSkipsChapterTwoOnce()
    {
        Boot();
        EnterStage(120003);
        GameManagerControl gm = Hub.m_GameManagerControl;
        SystemUIControl ui = Panel(gm);
        ui.SetActive(true);
        // In 120003, quick pass switches the player to Airi, completes four tasks, grants item
        // 3002, shows the anger button and hides the direction control. It moves the player to
        // (20, 0, 5), saves that position with a rotation of about (0, 90, 0), closes the panel
        // and unpauses.
        ui.OnBtnQuickPass();
        Assert.Equal(CharacterManagerControl.CharacterTag.Airi, gm.m_CharacterManager.player.m_chTag);
        Assert.True(new[] { 100004, 100006, 100023, 100032 }.All(id => Hub.m_MyTaskManagerControl.m_TaskStates[id]));
        Assert.True(Hub.m_MyGameItemManager.MyGameItemBag.ContainsKey(3002));
        Assert.True(gm.m_MainUI.m_gAngerButton.activeSelf && !Get<GameObject>(gm.m_MainUI, "m_gDirection").activeSelf);
        Transform player = gm.m_CharacterManager.player.transform;
        Assert.Equal(new Vector3(20f, 0f, 5f), player.position);
        Assert.Equal(player.position, Save.NowChapPositionSaved);
        Assert.True(Save.NowChapRotationSaved.AlmostEquals(new Vector3(0f, 90f, 0f), 0.01f));
        Assert.True(!ui.gameObject.activeSelf && !gm.IsGamePause);
        // The player is moved to zero before the second quick pass, so an unchanged zero position
        // proves the second call did nothing.
        player.position = Vector3.zero;
        ui.SetActive(true);
        ui.OnBtnQuickPass();
        Assert.True(player.position == Vector3.zero && gm.m_CharacterManager.player.transform == player && !ui.gameObject.activeSelf);
    }

    [Fact]
    public void FacebookBindsAndUnbindsAnIdAlreadyBound()
    {
        FB.StandInUserId = "fb42";
        PlayerPrefs.SetInt("IsShowLog", 1);
        Boot();
        EnterStage(120002);
        GameManagerControl gm = Hub.m_GameManagerControl;
        SystemUIControl ui = Panel(gm);
        // Tapping the Facebook button pauses the game, disables the UI, binds fb42 and shows
        // 75031. Yes resumes play, and a new panel's Facebook button is no longer usable.
        Click(Get<Button>(ui, "m_FBButton"));
        Assert.True(gm.IsGamePause && !gm.m_MainUI.IsUiEnable);
        Assert.Equal(MyLocalization.Get(75031), Msg());
        Assert.True(Save.IsBindFB && Save.FBUserID == "fb42");
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.True(!gm.IsGamePause && gm.m_MainUI.IsUiEnable);
        Assert.Contains("設定暱稱和綁定FB:FB綁定完成", Host.Logs);
        Assert.False(Get<Button>(Panel(gm), "m_FBButton").interactable);
        // With IsBindFB cleared, the server still holds fb42, so the button asks 75030 first. Yes
        // binds again and shows 75031.
        Save.IsBindFB = false;
        ui.OnBtnFB();
        Assert.Equal(MyLocalization.Get(75030), Msg());
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.Equal(MyLocalization.Get(75031), Msg());
        Assert.True(Save.IsBindFB && FB.IsLoggedIn);
    }

    [Fact]
    public void FacebookRefusalsLogOut()
    {
        FB.StandInUserId = "fb42";
        Boot();
        EnterStage(120002);
        GameManagerControl gm = Hub.m_GameManagerControl;
        SystemUIControl ui = Panel(gm);
        // fb42 is saved through the API first, so the next binding finds the id already there and
        // asks 75030. No logs out and clears the id and bound flag.
        MyAPIManager.s_MyAPIManager.Call(false, "save_fb_user_id", null, "fb42");
        ui.OnBtnFB();
        Assert.Equal(MyLocalization.Get(75030), Msg());
        MsgControlUI.s_MsgControlUI.OnBtnNo();
        Assert.True(!FB.IsLoggedIn && Save.FBUserID == string.Empty && !Save.IsBindFB);
        Assert.True(!gm.IsGamePause && gm.m_MainUI.IsUiEnable);
        ui.OnBtnFB();
        Assert.Equal(MyLocalization.Get(75030), Msg());
        // The server id is unbound before Yes, so the answer is 75032 and the account ends up
        // neither logged in nor bound.
        MyAPIManager.s_MyAPIManager.Call(false, "Unbind_fb_user_id", null, "fb42");
        Host.Tick();
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.Equal(MyLocalization.Get(75032), Msg());
        Assert.False(FB.IsLoggedIn || Save.IsBindFB);
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.False(gm.IsGamePause);
        // A null user id shows 77632, and so does a stopped server, which also leaves the account
        // logged out and unbound. After each, Yes unpauses the game and re-enables the UI.
        FB.StandInUserId = null;
        ui.OnBtnFB();
        Assert.Equal(MyLocalization.Get(77632), Msg());
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.True(!gm.IsGamePause && gm.m_MainUI.IsUiEnable);
        FB.StandInUserId = "fb42";
        m_Server.Stop();
        ui.OnBtnFB();
        Assert.Equal(MyLocalization.Get(77632), Msg());
        Assert.False(FB.IsLoggedIn || Save.IsBindFB);
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        Assert.True(!gm.IsGamePause && gm.m_MainUI.IsUiEnable);
    }

    [Fact]
    public void PagesOpenAndReturnAndLinksFollowTheIdentifier()
    {
        Host.Identifier = "com.studio.veltevik";
        Boot();
        SystemUIControl ui = Panel(null);
        LocalizeUI synopsis = Get<LocalizeUI>(ui, "m_SynopsisContent"), clause = Get<LocalizeUI>(ui, "m_ClauseStatementContent");
        ui.OnOpenIntroButtons();
        // The intro buttons use title key 77578. Synopsis index 3 shows 77594 and index 1 shows
        // 77584, and returning goes back to the intro buttons.
        Assert.True(Get<LocalizeUI>(ui, "m_Title").key == 77578 && On(ui, "IntroButtons") && !On(ui, "MenuButtons"));
        ui.OnOpenSynopsisPage();
        ui.OnSetSynopsis(2);
        ui.OnSetSynopsis(3);
        Assert.True(On(ui, "m_SynopsisPage") && !On(ui, "m_MenuPage"));
        Assert.Equal(MyLocalization.Get(77594), synopsis.theText.text);
        ui.OnSetSynopsis(1);
        Assert.Equal(MyLocalization.Get(77584), synopsis.theText.text);
        ui.OnBtnReturnIntroButtons();
        Assert.True(!On(ui, "m_SynopsisPage") && On(ui, "m_MenuPage") && On(ui, "IntroButtons"));
        ui.OnOpenClauseStatementPage();
        // The terms link depends on both Host.Identifier and the clause index. The four opens
        // record only three URLs, so one of those pairs opens nothing. Clause 3 uses key 77591 and
        // hides the site button.
        Assert.True(clause.key == 77589 && ui.SiteButton.activeSelf);
        ui.OnOpenTermsOfServicePage();
        Host.Identifier = "com.studio.zalnonia";
        ui.OnSetClauseStatement(2);
        ui.OnOpenTermsOfServicePage();
        Host.Identifier = "com.studio.other";
        ui.OnOpenTermsOfServicePage();
        ui.OnSetClauseStatement(3);
        ui.OnOpenTermsOfServicePage();
        Assert.Equal(new[] { "https://terms.veltevik.example/", "https://policy.zalnonia.example/", "https://policy.galrorix.example/" }, Host.OpenedUrls);
        Assert.True(clause.key == 77591 && !ui.SiteButton.activeSelf);
        ui.OnBtnReturnIntroButtons();
        ui.OnOpenCustomerServicePage();
        Assert.True(On(ui, "m_CustomerServicePage"));
        ui.OnOpenLanguagePage();
        // While the message box is open, return-or-close does nothing. After No, it goes back to
        // the menu buttons with the title Guest, and a further call closes the panel.
        MsgControlUI.s_MsgControlUI.setMsg("77652", true, null);
        ui.OnBtnReturnOrClose();
        Assert.True(On(ui, "m_LanguagePage"));
        MsgControlUI.s_MsgControlUI.OnBtnNo();
        ui.OnBtnReturnOrClose();
        Assert.True(!On(ui, "m_LanguagePage") && On(ui, "MenuButtons") && Get<LocalizeUI>(ui, "m_Title").theText.text == "Guest");
        ui.OnBtnReturnOrClose();
        Assert.False(ui.gameObject.activeSelf);
        // Offline, clause 1 hides the site button, the rank row is hidden and the Facebook button
        // is not usable.
        Save.IsLinkInternet = false;
        ui = Panel(null);
        ui.OnSetClauseStatement(1);
        Assert.False(ui.SiteButton.activeSelf || Get<Button>(ui, "m_RankButton").transform.parent.gameObject.activeSelf || Get<Button>(ui, "m_FBButton").interactable);
    }
}
