/*
 * Follows SceneManagerControl through stage loading, section switching, retries, the boss area,
 * moves to the menu and opening scenes, Escape prompts, the buy-success page and tables loaded
 * from a downloaded txt bundle. Helpers read the active sections by tag, press Escape for one
 * update each way, and answer the message box by invoking its yes or no button followed by a tick.
 * BundleFolder writes a temporary bundle folder and points BUNDLE_URL at it. Dispose clears that
 * variable and deletes the folder so neither carries into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : World
{
    private static SceneManagerControl Scenes { get { return Hub.m_SceneManagerControl; } }
    private static GameObject Talk { get { return Hub.m_MyFungusManager.m_sayDialog.gameObject; } }
    private static string Scene { get { return SceneManager.GetActiveScene().name; } }
    private static MsgControlUI Msg { get { return MsgControlUI.s_MsgControlUI; } }

    private static int[] ActiveSections()
    {
        // FindGameObjectsWithTag returns only active objects, so this lists the numbers of the
        // sections currently open.
        return GameObject.FindGameObjectsWithTag("Section").Select(s => s.GetComponent<SectionControl>().m_number).ToArray();
    }

    private static void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Tick();
        Host.ReleaseKey(KeyCode.Escape);
        Host.Tick();
    }

    private static string MsgText() { return Player.Get<Text>(Msg, "m_MsgText").text; }

    private static void Answer(bool yes)
    {
        Player.Get<Button>(Msg, yes ? "m_BtnYes" : "m_BtnNo").onClick.Invoke();
        Host.Tick();
    }

    private static void ClickBuySuccess()
    {
        Player.Get<GameObject>(Scenes, "m_gBuySuccessUI").transform.Find("BtnBuySuccess").GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void EnteringAStageOpensSectionOneAndPlaysItsStoryCard()
    {
        Boot();
        Scenes.OnLoadScene(120002);
        List<string> loading = new List<string>(), lines = new List<string>();
        // watch runs on every update. It records each new dialog line with rich-text tags removed,
        // and each change of the loading text, skipping repeats of the last entry. It ends when
        // Save.InGame turns true.
        Func<bool> watch = () =>
        {
            string line = Regex.Replace(Hub.m_MyFungusManager.m_sayDialog.m_TalkContent.text, "<[^>]+>", "");
            if (Talk.activeInHierarchy && line.Length > 0 && (lines.Count == 0 || lines.Last() != line)) lines.Add(line);
            if (loading.Count == 0 || loading.Last() != Scenes.m_LoadingPageText.text) loading.Add(Scenes.m_LoadingPageText.text);
            return Save.InGame;
        };
        Assert.True(Host.RunUntil(watch));

        // Only loading texts that end in "%" are parsed; for example "35%" becomes 35. The
        // percentages must never go down and must end at 100.
        int[] percents = loading.Where(t => t.EndsWith("%")).Select(t => int.Parse(t.TrimEnd('%'))).ToArray();
        Assert.Equal(percents.OrderBy(p => p), percents);
        Assert.Equal(100, percents.Last());
        Assert.Equal(new[] { 1 }, ActiveSections());
        Assert.All(Scenes.m_GameManager.GetComponentsInChildren<MonsterEmitter>(), e => Assert.True(e.IsInit));
        Assert.Equal(new[] { 100001, 100002, 100003 }, Hub.m_MyTaskManagerControl.m_TaskStates.Keys.OrderBy(k => k));
        Assert.DoesNotContain(true, Hub.m_MyTaskManagerControl.m_TaskStates.Values);
        Assert.True(Scenes.m_GameManager.m_StageManager.AreaTirgger.activeSelf);
        Assert.True(Hub.m_GameManagerControl.IsGameActive());

        // Sampling goes on until the dialog closes. The lines seen must be the localized texts
        // 90001, 90002 and 90003, in that order.
        Assert.True(Host.RunUntil(() => { watch(); return !Talk.activeInHierarchy; }));
        Assert.Equal(new[] { 90001, 90002, 90003 }.Select(id => MyLocalization.Get(id)), lines);

        // OpenSection(0) leaves section 1 as it is, and OpenSection(1) replaces it with section 2.
        // The argument is one less than the section number, and only one section stays active.
        Scenes.OpenSection(0);
        Assert.Equal(new[] { 1 }, ActiveSections());
        Scenes.OpenSection(1);
        Assert.Equal(new[] { 2 }, ActiveSections());
    }

    [Fact]
    public void RetryReloadsWithoutStoryCardAndFromStartDropsTheSavePoint()
    {
        Boot();
        EnterStage(120002);
        Host.RunUntil(() => !Talk.activeInHierarchy);
        Save.NowChapPositionSaved = new Vector3(1f, 2f, 3f);
        GameManagerControl old = Scenes.m_GameManager;
        Scenes.OpenSection(1);

        // talked is OR-ed across the whole reload and one more second, so a dialog that opens only
        // briefly is still caught.
        bool talked = false;
        // OnRetry(false) reloads without the story card, returns to section 1 and puts the player
        // at the saved position.
        old.OnRetry(false);
        Host.RunUntil(() => !Save.InGame);
        Host.RunUntil(() => { talked |= Talk.activeInHierarchy; return Save.InGame; });
        Host.Run(1f);
        Assert.False(talked || Talk.activeInHierarchy);
        // Unity's overloaded == reports a destroyed object as null, so this shows the old game
        // manager was destroyed by the reload.
        Assert.True(old == null);
        Assert.Equal(new[] { 1 }, ActiveSections());
        Assert.Equal(new Vector3(1f, 2f, 3f), Scenes.m_GameManager.m_CharacterManager.player.transform.position);

        // OnRetry(true) drops the saved point, so the player starts at the origin.
        Scenes.m_GameManager.OnRetry(true);
        Host.RunUntil(() => !Save.InGame);
        Host.RunUntil(() => { talked |= Talk.activeInHierarchy; return Save.InGame; });
        Assert.False(talked);
        Assert.False(Save.IsNowChapterSaved);
        Assert.Equal(Vector3.zero, Scenes.m_GameManager.m_CharacterManager.player.transform.position);
        Assert.True(Hub.m_GameManagerControl.IsGameActive());
    }

    [Fact]
    public void BossAreaReplacesStageOneAndMoonJoinsOnlyWhenAsked()
    {
        Boot();
        EnterStage(120002);
        CharacterManagerControl team = Scenes.m_GameManager.m_CharacterManager;
        // To2ndPoint(true) hides the area trigger at once. After 3 s, Forest_Stage02 has replaced
        // Forest_Stage01, the player stands at the boss position, Moon is in the team and the
        // trigger shows again. To2ndPoint(false) leaves Moon inactive.
        Scenes.To2ndPoint(true);
        Host.Tick();
        Assert.False(Scenes.m_GameManager.m_StageManager.AreaTirgger.activeSelf);
        Host.Run(3f);
        Assert.NotNull(GameObject.Find("Forest_Stage02(Clone)"));
        Assert.Null(GameObject.Find("Forest_Stage01(Clone)"));
        Assert.Equal(Scenes.m_GameManager.m_StageManager.m_trBossPos.position, team.player.transform.position);
        Assert.True(team.Moon.m_IsInTeam && team.Moon.gameObject.activeSelf);
        Assert.True(Scenes.m_GameManager.m_StageManager.AreaTirgger.activeSelf);

        Scenes.To2ndPoint(false);
        Host.Run(3f);
        Assert.False(team.Moon.gameObject.activeSelf);
    }

    [Fact]
    public void OtherScenesMenuAndOpeningLoad()
    {
        Boot();
        EnterStage(120002);
        // Leaving the stage for Menu removes the game manager, and SceneManagerControl picks up
        // the new scene's MenuUI.
        Scenes.OnLoadOtherScene("Menu");
        Assert.True(Host.RunUntil(() => Scene == "Menu" && !Scenes.m_CanvasLoadingUI.gameObject.activeSelf, 5f));
        Assert.True(Hub.m_GameManagerControl == null);
        Assert.Equal(GameObject.Find("CanvasMenuUI").GetComponent<MenuUI>(), Scenes.m_Menu);

        EnterStage(120002);
        Scenes.OnLoadMenu(1);
        Assert.True(Host.RunUntil(() => Scene == "Menu" && !Scenes.m_CanvasLoadingUI.gameObject.activeSelf, 5f));
        Assert.False(Save.InGame);
        MenuUI menu = GameObject.Find("CanvasMenuUI").GetComponent<MenuUI>();
        Assert.True(Player.Get<GameObject>(menu, "m_gStoryIPage").activeSelf);
        Assert.False(Player.Get<GameObject>(menu, "m_gStoryIIPage").activeSelf);

        // Unity keeps an async load at 0.9 progress while allowSceneActivation is false. The
        // opening scene therefore stays unshown until the flag is set and an update runs.
        AsyncOperation opening = Scenes.OnLoadOpeningSceneAsync();
        Host.Run(1f);
        Assert.Equal("Menu", Scene);
        Assert.Equal(0.9f, opening.progress);
        opening.allowSceneActivation = true;
        Host.Tick();
        Assert.Equal("OPMV", Scene);
    }

    [Fact]
    public void EscapeAsksToExitUnlessALayerIsOpen()
    {
        Boot();
        // An active object with UILayerEvent makes Escape do nothing. Without one, Escape asks
        // 77630.
        GameObject layer = Player.Child(GameObject.Find("CanvasMenuUI"), "Layer", false);
        layer.AddComponent<UILayerEvent>();
        layer.SetActive(true);
        Escape();
        Assert.False(Msg.IsActiveInHierarchy || Scenes.isAskToExit);
        layer.SetActive(false);

        Escape();
        Assert.True(Msg.IsActiveInHierarchy);
        Assert.Equal(MyLocalization.Get(77630), MsgText());
        // After No, the prompt does not come back within 1 s.
        Answer(false);
        Assert.False(Msg.IsActiveInHierarchy || Host.QuitRequested);
        Host.Run(1f);
        Assert.False(Msg.IsActiveInHierarchy);

        // With the localization map empty, the prompt falls back to the literal "Exit?", and Yes
        // requests quit.
        MyLocalization.s_LocalizationMap.Clear();
        Escape();
        Assert.Equal("Exit?", MsgText());
        Answer(true);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EscapeInAStageWithItsMapHiddenAsksToGoBackToTheMenu()
    {
        Boot();
        EnterStage(120002);
        // In a stage, Escape pauses and asks 77652, and No resumes. Yes loads Menu, resets
        // timeScale to 1 and does not quit.
        Escape();
        Assert.Equal(MyLocalization.Get(77652), MsgText());
        Assert.True(Hub.m_GameManagerControl.IsGamePause);
        Answer(false);
        Assert.False(Hub.m_GameManagerControl.IsGamePause);

        Escape();
        Answer(true);
        Assert.True(Host.RunUntil(() => Scene == "Menu", 5f));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Host.QuitRequested);
    }

    [Fact]
    public void BuySuccessPageLoadsTheStageOrResumesTheTrial()
    {
        Boot();
        GameObject page = Player.Get<GameObject>(Scenes, "m_gBuySuccessUI");
        // From the menu, the buy-success page's button loads the bought stage.
        Scenes.OnBuyStageSuccess(120003);
        Assert.True(page.activeSelf);
        ClickBuySuccess();
        Assert.False(page.activeSelf);
        Assert.True(Host.RunUntil(() => Save.InGame));
        Assert.Equal(120003, Save.NowChapterID);

        // OnLoadScene with true starts 120004 as a free trial. Buying that same stage and clicking
        // the page resumes the same game manager, unpaused with its UI enabled and the trial flag
        // off, instead of reloading.
        Scenes.OnLoadScene(120004, true);
        Host.RunUntil(() => !Save.InGame);
        Host.RunUntil(() => Save.InGame);
        Assert.True(Scenes.IsFreeTrialStage);
        GameManagerControl gm = Scenes.m_GameManager;
        gm.OnPauseGame();
        gm.m_MainUI.OnSetActive(false, true);
        Scenes.OnBuyStageSuccess(120004);
        ClickBuySuccess();
        Host.Run(2f);
        Assert.False(page.activeSelf || gm.IsGamePause || Scenes.IsFreeTrialStage);
        Assert.True(gm.m_MainUI.IsUiEnable);
        Assert.True(gm == Scenes.m_GameManager && Save.InGame);
    }

    private string m_BundleDir;

    private void BundleFolder(bool withTxt)
    {
        // Each call makes a folder with a unique name under the temp path. Its path is kept in
        // m_BundleDir for Dispose.
        string dir = m_BundleDir = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (withTxt)
        {
            string txt = Path.Combine(AppContext.BaseDirectory, "Resources", "AssetBundle", "txt");
            using (ZipArchive zip = ZipFile.Open(Path.Combine(dir, "txt.assetBundle"), ZipArchiveMode.Create))
            {
                // The bundle is a zip holding every txt resource except stagetable. stagetable.csv
                // is replaced by its first two lines, which the next test expects to yield only
                // stage 120002.
                foreach (string f in Directory.GetFiles(txt).Where(f => !f.Contains("stagetable"))) zip.CreateEntryFromFile(f, Path.GetFileName(f));
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("stagetable.csv").Open()))
                    w.Write(string.Join("\n", File.ReadAllLines(Path.Combine(txt, "stagetable.csv")).Take(2)));
            }
        }
        // The folder is given as an absolute file URI, and Save.IsDownload switches boot to
        // loading tables from the bundle.
        Environment.SetEnvironmentVariable("BUNDLE_URL", new Uri(dir).AbsoluteUri);
        Save.IsDownload = true;
    }

    [Fact]
    public void DownloadBuildLoadsTablesFromTheTxtBundle()
    {
        BundleFolder(true);
        Boot();
        Assert.Equal("Menu", Scene);
        Assert.Equal("100%", Scenes.m_StartPageText.text);
        Assert.Equal(new[] { 120002 }, StageStaticData.s_StageMap.Keys);
        Assert.False(Player.Get<GameObject>(MyAPIManager.s_MyAPIManager, "m_NatErrorUI").activeSelf);
    }

    [Fact]
    public void DownloadBuildWithAMissingBundleShowsTheNetworkError()
    {
        // With no txt bundle, BuildBoot is called directly and the network error shows within 1 s.
        // After another 0.5 s the scene is still Boot and no stages are loaded.
        BundleFolder(false);
        Player.RegisterScenes();
        Player.BuildBoot(null);
        Assert.True(Host.RunUntil(() => Player.Get<GameObject>(MyAPIManager.s_MyAPIManager, "m_NatErrorUI").activeSelf, 1f));
        Host.Run(0.5f);
        Assert.Equal("Boot", Scene);
        Assert.Empty(StageStaticData.s_StageMap);
    }

    public override void Dispose()
    {
        Environment.SetEnvironmentVariable("BUNDLE_URL", null);
        if (m_BundleDir != null) Directory.Delete(m_BundleDir, true);
        base.Dispose();
    }
}
