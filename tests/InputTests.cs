/*
 * Checks how pad buttons, triggers, the d-pad, stick axes and Escape turn into the virtual buttons
 * and axes that CrossPlatformInputManager reports, and how game state changes that mapping. The
 * states covered are TV mode, the talk dialog, pause, hidden UI, game over and the exit prompt.
 * Most tests reach play through TvStage, which sets Save.IsTV before Boot and waits until the
 * stage's opening talk dialog closes. The Press, Release and Axis helpers each change one input on
 * Host and then call Host.Tick, so every assert reads state after that update. The last test also
 * drives the input test page and answers its confirmation through the message box buttons.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class InputTests : World
{
    /// <summary>
    /// Down is true only on the update in which the button went down, while Held stays true as long
    /// as it is pressed, so release checks use Held.
    /// </summary>
    private static bool Down(string name) { return CrossPlatformInputManager.GetButtonDown(name); }
    private static bool Held(string name) { return CrossPlatformInputManager.GetButton(name); }
    private static GameObject Talk { get { return Hub.m_MyFungusManager.m_sayDialog.gameObject; } }

    private static void Press(string button) { Host.PressButton(button); Host.Tick(); }
    private static void Release(string button) { Host.ReleaseButton(button); Host.Tick(); }
    private static void Axis(string axis, float value) { Host.SetAxis(axis, value); Host.Tick(); }

    /// <summary>
    /// Save.IsTV is set before Boot so the pad mapping is in TV mode from the start. The wait for
    /// the talk dialog matters because combat buttons give nothing while it shows.
    /// </summary>
    private GameManagerControl TvStage()
    {
        Save.IsTV = true;
        Boot();
        EnterStage(120002);
        Host.RunUntil(() => !Talk.activeInHierarchy);
        return Hub.m_GameManagerControl;
    }

    [Fact]
    public void PadDrivesCombatButtonsAndMovementInAStage()
    {
        TvStage();
        Press("A");
        Assert.True(Down("NmlAttack"));
        Release("A");
        Assert.False(Held("NmlAttack"));
        Press("X");
        Assert.True(Down("Skill1"));
        Release("X");

        // RT works as a button through a threshold: 0.8 holds LimitBreak and 0 releases it.
        // Falling from 0.8 to 0.3 also releases it, so the threshold lies above 0.3.
        Axis("RT", 0.8f);
        Assert.True(Held("LimitBreak"));
        Axis("RT", 0f);
        Assert.False(Held("LimitBreak"));
        Axis("RT", 0.8f);
        Axis("RT", 0.3f);
        Assert.False(Held("LimitBreak"));
        Axis("LT", 0.8f);
        Assert.True(Held("ChangeRole"));
        // One d-pad axis feeds two buttons: +1 gives KeyItem alone and -1 gives OpenMenu alone.
        Axis("DPAD_U2D", 1f);
        Assert.True(Held("KeyItem") && !Held("OpenMenu"));
        Axis("DPAD_U2D", -1f);
        Assert.True(Held("OpenMenu") && !Held("KeyItem"));

        // AxisY is set without a tick so both stick values land in the single update that Axis on
        // AxisX runs. Horizontal and Vertical pass the raw values through, while AxisRight and
        // AxisLeft act as buttons with a threshold between 0.3 and 0.8 on each side.
        Host.SetAxis("AxisY", -0.4f);
        Axis("AxisX", 0.8f);
        Assert.Equal(0.8f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal(-0.4f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.True(Held("AxisRight") && !Held("AxisLeft"));
        Axis("AxisX", 0.3f);
        Assert.False(Held("AxisRight"));
        Axis("AxisX", -0.8f);
        Assert.True(Held("AxisLeft"));
        Axis("AxisX", 0f);
        Assert.False(Held("AxisLeft"));
    }

    [Fact]
    public void EmptySkillSlotIgnoresItsButton()
    {
        // Deactivating the Skill1 slot object makes X produce no Skill1, while B still gives
        // Cancel. Slot 3 has no handler, so its handler name comes back as an empty string.
        GameManagerControl gm = TvStage();
        GameObject slot1 = gm.m_MainUI.m_SelectSkillUI.transform.Find("Skill1").gameObject;
        slot1.SetActive(false);
        Press("X");
        Assert.False(Held("Skill1"));
        Press("B");
        Assert.True(Down("Cancel"));
        Assert.Equal(string.Empty, gm.m_MainUI.m_SelectSkillUI.GetSkillBtnHandlerName(3));
    }

    [Fact]
    public void MenuButtonsComeFromAAndBOnlyOnTv()
    {
        // Without TV mode, A does not give OK. In TV mode, a single A press in the menu gives all
        // four menu buttons in the same update but no NmlAttack, and releasing A clears them.
        Boot();
        Press("A");
        Assert.False(Held("OK"));
        Release("A");

        Save.IsTV = true;
        Press("A");
        Assert.True(new[] { "OK", "Select", "EnterStage", "StartRole" }.All(Down));
        Assert.False(Held("NmlAttack"));
        Release("A");
        Assert.False(Held("OK") || Held("StartRole"));
        Press("B");
        Assert.True(new[] { "Cancel", "Return", "Close" }.All(Down));
    }

    [Fact]
    public void GameOverRemapsXAndYAndStopsMovement()
    {
        // AxisX is pushed first so the game-over check can show that movement is forced to 0 even
        // though the stick is still at 0.8. After OnGameOver, X gives Restart instead of Skill1,
        // and Y gives both Continue and ToMap.
        GameManagerControl gm = TvStage();
        Axis("AxisX", 0.8f);
        Assert.Equal(0.8f, CrossPlatformInputManager.GetAxis("Horizontal"));
        gm.OnGameOver();
        Press("X");
        Assert.True(Down("Restart"));
        Assert.False(Held("Skill1"));
        Press("Y");
        Assert.True(Down("Continue") && Down("ToMap"));
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Vertical"));
    }

    [Fact]
    public void NoCombatButtonWhilePausedUiHiddenOrTalking()
    {
        // While the talk dialog shows, A gives neither NmlAttack nor OK. While the game is paused,
        // A gives OK but no NmlAttack. With the main UI hidden through OnSetActive(false, true), A
        // gives no NmlAttack.
        Save.IsTV = true;
        Boot();
        EnterStage(120002);
        Assert.True(Talk.activeInHierarchy);
        Press("A");
        Assert.False(Held("NmlAttack") || Held("OK"));
        Release("A");
        Host.RunUntil(() => !Talk.activeInHierarchy);

        GameManagerControl gm = Hub.m_GameManagerControl;
        gm.OnPauseGame();
        Press("A");
        Assert.True(Down("OK"));
        Assert.False(Held("NmlAttack"));
        Release("A");
        gm.OnResumeGame();
        gm.m_MainUI.OnSetActive(false, true);
        Press("A");
        Assert.False(Held("NmlAttack"));
    }

    [Fact]
    public void EscapeReleaseWaitsQuarterSecondWhileTheExitPromptShows()
    {
        // This runs outside TV mode. The first Escape gives Cancel, Return and Close, opens the
        // message box and sets timeScale to 0.
        Boot();
        EnterStage(120002);
        Host.RunUntil(() => !Talk.activeInHierarchy);
        Host.PressKey(KeyCode.Escape);
        Host.Tick();
        Assert.True(new[] { "Cancel", "Return", "Close" }.All(Down));
        Assert.True(MsgControlUI.s_MsgControlUI.IsActiveInHierarchy);
        Assert.Equal(0f, Time.timeScale);
        Host.ReleaseKey(KeyCode.Escape);
        Host.Tick();
        // A second press and release only 0.1 s after the first release leaves the three buttons
        // held. After another 0.25 s, a press and release yields button-up on all three.
        Host.Run(0.1f);
        Host.PressKey(KeyCode.Escape);
        Host.Tick();
        Host.ReleaseKey(KeyCode.Escape);
        Host.Tick();
        Assert.True(Held("Cancel") && Held("Return") && Held("Close"));
        Host.Run(0.25f);
        Host.PressKey(KeyCode.Escape);
        Host.Tick();
        Host.ReleaseKey(KeyCode.Escape);
        Host.Tick();
        Assert.True(new[] { "Cancel", "Return", "Close" }.All(CrossPlatformInputManager.GetButtonUp));
    }

    [Fact]
    public void InputTestPageShowsLiveValuesAndClosesOnlyOnYes()
    {
        GameManagerControl gm = TvStage();
        // The SystemUI object is created inactive and is used only to call OnOpenInputTestPage.
        // The page being checked is the one that MyInputManager keeps in m_TestPage.
        GameObject settings = new GameObject("SystemUI");
        settings.SetActive(false);
        SystemUIControl system = settings.AddComponent<SystemUIControl>();
        MyInputTester page = Player.Get<MyInputTester>(Hub.m_MyInputManager, "m_TestPage");
        // Outside TV mode, opening the page does nothing. In TV mode, it pauses the game and
        // disables the main UI.
        Save.IsTV = false;
        system.OnOpenInputTestPage();
        Assert.False(page.gameObject.activeSelf);

        Save.IsTV = true;
        system.OnOpenInputTestPage();
        Assert.True(gm.IsGamePause && !gm.m_MainUI.IsUiEnable);
        Host.SetAxis("AxisX", 0.5f);
        Press("A");
        // The grid's Text children show live values by position: index 0 is the left stick
        // horizontal, 4 is ButtonA and 13 is LB. Each is updated on the tick after the input
        // changes.
        Text[] texts = page.Grid.GetComponentsInChildren<Text>();
        Assert.Equal("horizontal_L: 0.5", texts[0].text);
        Assert.Equal("ButtonA: True", texts[4].text);
        Assert.Equal("LB: False", texts[13].text);
        Release("A");
        Assert.Equal("ButtonA: False", texts[4].text);

        // Closing asks for confirmation with the BackToGame text. No keeps the page open and the
        // game paused. Calling BtnClose directly asks again, and Yes hides the page, unpauses the
        // game and re-enables the main UI.
        page.transform.Find("BtnClose").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("BackToGame", Player.Get<Text>(MsgControlUI.s_MsgControlUI, "m_MsgText").text);
        Player.Get<Button>(MsgControlUI.s_MsgControlUI, "m_BtnNo").onClick.Invoke();
        Assert.True(page.gameObject.activeSelf && gm.IsGamePause);
        page.BtnClose();
        Player.Get<Button>(MsgControlUI.s_MsgControlUI, "m_BtnYes").onClick.Invoke();
        Assert.False(page.gameObject.activeSelf || gm.IsGamePause);
        Assert.True(gm.m_MainUI.IsUiEnable);
    }
}
