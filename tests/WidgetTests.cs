/*
 * Exercises gameplay widgets through the same calls the game makes and steps simulated time to
 * check their timed effects: cooldown masks, damage numbers, the game-over panel, the loading
 * spinner, the magic scroll, tweens, the FPS readout, delayed triggers and button sounds.
 * Standalone widgets are built inactive, wired field by field, then activated so their startup
 * code sees complete references. Stage-level tests Boot, enter stage 120002 and reach live objects
 * through Hub. Several of them check that a retry replaces Hub.m_GameManagerControl and that the
 * widgets keep working on the new instance.
 */
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WidgetTests : World
{
    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static void Click(GameObject go)
    {
        // Clicks are delivered straight to the first IPointerClickHandler, bypassing raycasts.
        // Handlers that check interactability, as Unity's Button does, still ignore the click when
        // it is off.
        go.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    private static ButtonCD NewButtonCD(string name, Image.Type type)
    {
        GameObject go = Inactive(name);
        ButtonCD cd = go.AddComponent<ButtonCD>();
        // AddComponent<ButtonCD> brings a ButtonHandler with it, since GetComponent finds one. Its
        // Name is the key the cooldown manager looks the button up by.
        go.GetComponent<ButtonHandler>().Name = name;
        cd.m_imageCD = Player.NewImage(go, "CD");
        cd.m_imageCD.type = type;
        go.SetActive(true);
        return cd;
    }

    [Fact]
    public void ButtonCDDrainsFillOrFadesAndEnds()
    {
        // Two buttons share the name "Skill1", and the manager resolves the name to the one
        // created later.
        NewButtonCD("Skill1", Image.Type.Filled);
        ButtonCD filled = NewButtonCD("Skill1", Image.Type.Filled);
        ButtonCD faded = NewButtonCD("Skill2", Image.Type.Simple);
        Host.Tick();
        Assert.Same(filled, ButtonCDManager.s_ButtonCDManager.GetButtonCD("Skill1"));
        Assert.False(filled.m_imageCD.gameObject.activeSelf);

        ButtonCDManager.OnActiveBtnCD("Skill1", 2f);
        ButtonCDManager.OnActiveBtnCD("Skill2", 2f);
        // An unknown name does not throw, and IsBtnCD stays false for it.
        ButtonCDManager.OnActiveBtnCD("Nope", 2f);
        Assert.True(filled.m_imageCD.gameObject.activeSelf && filled.m_imageCD.fillAmount == 1f);
        // Halfway through a 2 s cooldown, a Filled mask is at fillAmount 0.5 and a Simple mask is
        // at alpha 0.5.
        Host.Run(1f);
        Assert.Equal(0.5f, filled.m_imageCD.fillAmount, 2);
        Assert.Equal(0.5f, faded.m_imageCD.color.a, 2);
        // At 1.95 s both cooldowns are still active; at 2.05 s both have ended and their masks are
        // hidden.
        Host.Run(0.95f);
        Assert.True(ButtonCDManager.IsBtnCD("Skill1") && ButtonCDManager.IsBtnCD("Skill2"));
        Host.Run(0.1f);
        Assert.False(ButtonCDManager.IsBtnCD("Skill1") || ButtonCDManager.IsBtnCD("Skill2") || ButtonCDManager.IsBtnCD("Nope"));
        Assert.False(filled.m_imageCD.gameObject.activeSelf || faded.m_imageCD.gameObject.activeSelf);

        // Without a duration a default applies, and that default lasts longer than 1.5 s.
        ButtonCDManager.OnActiveBtnCD("Skill2");
        Assert.Equal(1f, faded.m_imageCD.color.a);
        Host.Run(1.5f);
        Assert.True(ButtonCDManager.IsBtnCD("Skill2"));
        // PositiveCDTime ends the cooldown early and hides the mask; the button can then be cooled
        // down again at once.
        faded.PositiveCDTime();
        Assert.False(ButtonCDManager.IsBtnCD("Skill2") || faded.m_imageCD.gameObject.activeSelf);
        ButtonCDManager.OnActiveBtnCD("Skill2");
        Host.Run(1.5f);
        Assert.True(ButtonCDManager.IsBtnCD("Skill2"));
    }

    [Fact]
    public void SkillCooldownWorksAfterARetry()
    {
        Boot();
        EnterStage(120002);
        GameManagerControl old = Hub.m_GameManagerControl;
        // OnRetry replaces the GameManagerControl, so the wait is for a new instance that is back
        // in game before the skill is used.
        old.OnRetry();
        Assert.True(Host.RunUntil(() => Hub.m_GameManagerControl != old && Save.InGame));
        ButtonCDManager.OnActiveBtnCD("Skill1", 1.5f);
        Image mask = Hub.m_GameManagerControl.m_MainUI.m_SelectSkillUI.transform.Find("Skill1").GetComponent<ButtonCD>().m_imageCD;
        Assert.True(mask.gameObject.activeSelf && ButtonCDManager.IsBtnCD("Skill1"));
        Host.Run(1.6f);
        Assert.False(mask.gameObject.activeSelf || ButtonCDManager.IsBtnCD("Skill1"));
    }

    [Fact]
    public void DamageShowsCriticalOrPlainAndFades()
    {
        GameObject go = Inactive("Damage");
        DamageShowUI damage = go.AddComponent<DamageShowUI>();
        damage.m_ThisTran = go.AddComponent<RectTransform>();
        damage.m_DamageText = Player.NewText(go, "Text");
        damage.m_TextTran = damage.m_DamageText.rectTransform;
        damage.m_anim = go.AddComponent<Animation>();
        damage.m_Default = new Font("Default");
        damage.m_Crit = new Font("Crit");
        go.SetActive(true);

        // A critical hit shows in white at size 26 in the crit font. The y position rises by half
        // the fourth argument: 2 gives 2 + 1 = 3.
        damage.StartDamageShow(new DamageData(120, true), new Vector3(1f, 2f, 3f), Quaternion.identity, 2, true);
        Text text = damage.m_DamageText;
        Assert.Equal(Color.white, text.color);
        Assert.True(text.fontSize == 26 && text.font == damage.m_Crit && text.text == "120");
        Assert.Equal(new Vector3(1f, 3f, 3f), damage.m_ThisTran.anchoredPosition3D);
        Assert.Equal("DamageShowAnim", damage.m_anim.lastPlayed);
        // Alpha stays full at 0.7 s, is about half at 1.25 s and reaches zero at 1.8 s.
        Host.Run(0.7f);
        Assert.Equal(1f, text.color.a);
        Host.Run(0.55f);
        Assert.Equal(0.5f, text.color.a, 1);
        Host.Run(0.55f);
        Assert.Equal(0f, text.color.a);

        // A non-critical DamageData with argument 0 shows red, while the int overload with
        // argument 1 shows green; both use size 20 and the default font. The 1 also lifts y by
        // 0.5.
        damage.StartDamageShow(new DamageData(7, false), Vector3.zero, Quaternion.identity, 0, false);
        Assert.True(text.color == Color.red && text.fontSize == 20 && text.font == damage.m_Default);
        damage.StartDamageShow(9, Vector3.zero, Quaternion.identity, 1);
        Assert.True(text.color == Color.green && text.fontSize == 20 && text.font == damage.m_Default);
        Assert.Equal(0.5f, damage.m_ThisTran.anchoredPosition3D.y);
    }

    private static GameObject Panel()
    {
        // The panel is reached through two fields read by name, first on the manager and then on
        // its GameOverOption.
        return Player.Get<GameObject>(Player.Get<GameOverOption>(Hub.m_GameManagerControl, "m_GameOverOption"), "m_gGameOverOption");
    }

    private static bool Shown(string path) { return Panel().transform.Find(path).gameObject.activeSelf; }

    private static void GameOver()
    {
        Hub.m_GameManagerControl.OnGameOver();
        // After OnGameOver the manager reports game over, is not active, and the panel is showing.
        Assert.True(Hub.m_GameManagerControl.IsGameOver() && !Hub.m_GameManagerControl.IsGameActive() && Panel().activeSelf);
    }

    private static void Retry(string button)
    {
        GameManagerControl old = Hub.m_GameManagerControl;
        // The click hides the panel right away, but the new manager and the InGame flag only
        // appear after some frames.
        Click(Panel().transform.Find(button).gameObject);
        Assert.False(Panel().activeSelf);
        Assert.True(Host.RunUntil(() => Hub.m_GameManagerControl != old && Save.InGame));
        Assert.True(Hub.m_GameManagerControl.IsGameActive());
    }

    [Fact]
    public void GameOverOffersRetryFromStartOrMenu()
    {
        Boot();
        EnterStage(120002);
        Assert.False(Panel().activeSelf);
        GameOver();
        // With no save point and no TV flag, retry-from-start and menu are offered, while
        // retry-from-save and the TV caption are hidden.
        Assert.True(Shown("BtnRetryFromStart") && Shown("BtnToMenu") && !Shown("BtnRetryFromSave"));
        Assert.False(Shown("BtnToMenu/Text_tv_btn"));
        Retry("BtnRetryFromStart");

        GameOver();
        Click(Panel().transform.Find("BtnToMenu").gameObject);
        // Going to the menu is complete once CanvasMenuUI exists and the active scene is "Menu".
        Assert.True(Host.RunUntil(() => GameObject.Find("CanvasMenuUI") != null));
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GameOverWithSavePointRetriesFromItOnTV()
    {
        Boot();
        // With the TV flag and a saved position set, retry-from-save shows with its TV caption,
        // and the menu button is hidden.
        Save.IsTV = true;
        Save.NowChapPositionSaved = new Vector3(20f, 0f, 5f);
        EnterStage(120002);
        GameOver();
        Assert.True(Shown("BtnRetryFromSave") && Shown("BtnRetryFromStart") && !Shown("BtnToMenu"));
        Assert.True(Shown("BtnRetryFromSave/Text_tv_btn"));

        // The player is moved off both expected spots so that each retry's placement can be
        // observed.
        Hub.m_GameManagerControl.m_CharacterManager.player.transform.position = Vector3.one;
        Retry("BtnRetryFromSave");
        Assert.True(Save.IsNowChapterSaved);
        Assert.Equal(new Vector3(20f, 0f, 5f), Hub.m_GameManagerControl.m_CharacterManager.player.transform.position);
        GameOver();
        Retry("BtnRetryFromStart");
        // Retrying from the start clears the saved-chapter flag and puts the player back at the
        // origin.
        Assert.False(Save.IsNowChapterSaved);
        Assert.Equal(Vector3.zero, Hub.m_GameManagerControl.m_CharacterManager.player.transform.position);
    }

    [Fact]
    public void LoadingSpinnerTurnsOnlyWhileShown()
    {
        Boot();
        SceneManagerControl scene = Hub.m_SceneManagerControl;
        Transform spinner = scene.m_CanvasLoadingUI.GetComponentsInChildren<LoadingUI>(true)[0].m_loading;
        scene.FadeinLoadingPage();
        Host.Tick();
        float start = spinner.localRotation.eulerAngles.z;
        // Wraps the angle turned into [-180, 180). For example, z going from 0 to 270 gives (270 +
        // 540) % 360 − 180 = −90.
        System.Func<float> turned = () => (spinner.localRotation.eulerAngles.z - start + 540f) % 360f - 180f;
        Host.Run(0.5f);
        // The spinner turns −90° in 0.5 s; after 2 s in total it has made a whole turn and reads
        // 0.
        Assert.Equal(-90f, turned(), 0);
        Host.Run(1.5f);
        Assert.Equal(0f, turned(), 0);
        // While its canvas is inactive the spinner holds still, and it resumes at the same rate
        // once shown again.
        scene.m_CanvasLoadingUI.gameObject.SetActive(false);
        Host.Run(1f);
        Assert.Equal(0f, turned(), 0);
        scene.FadeinLoadingPage();
        Host.Run(0.5f);
        Assert.Equal(-90f, turned(), 0);
    }

    [Fact]
    public void MagicScrollPausesAndCloseRestores()
    {
        Boot();
        EnterStage(120002);
        GameObject go = Inactive("MagicScroll");
        MagicScrollUIControl scroll = go.AddComponent<MagicScrollUIControl>();
        scroll.Content = Player.NewText(go, "Content");
        scroll.Localize = scroll.Content.gameObject.AddComponent<LocalizeUI>();
        scroll.CloseBut = Player.NewButton(go, "BtnClose", scroll.CloseMagicScroll);
        scroll.CloseBut.interactable = false;
        GameObject hidden = Player.Child(go, "Hidden", false);
        GameManagerControl gm = Hub.m_GameManagerControl;

        // A null entry in the object list is tolerated, and the inactive "Hidden" object is turned
        // on when the scroll closes.
        scroll.OpenMagicScroll(77545, new GameObject[] { null, hidden });
        // Opening pauses the game, sets timeScale to 0 and disables the main UI.
        Assert.True(go.activeSelf && gm.IsGamePause && Time.timeScale == 0f && !gm.m_MainUI.IsUiEnable);
        Assert.NotEmpty(scroll.Content.text);
        Assert.Equal(MyLocalization.Get(77545), scroll.Content.text);
        // Because timeScale is 0, the close button only becomes interactable after between 4.9 and
        // 5.1 s of real time, so the earlier click is ignored.
        Host.Run(4.9f);
        Click(scroll.CloseBut.gameObject);
        Assert.True(go.activeSelf && gm.IsGamePause);
        Host.Run(0.2f);
        Click(scroll.CloseBut.gameObject);
        Assert.True(!go.activeSelf && hidden.activeSelf && !scroll.CloseBut.interactable);
        // Closing makes the button non-interactable again, resumes the game, sets timeScale back
        // to 1 and re-enables the main UI.
        Assert.True(gm.IsGameActive() && Time.timeScale == 1f && gm.m_MainUI.IsUiEnable);
    }

    [Fact]
    public void TweensSwingBetweenEndsAndStopOnce()
    {
        GameObject go = Inactive("Tween");
        MyTweenPosition pos = go.AddComponent<MyTweenPosition>();
        pos.isPingPong = pos.isOnce = true;
        pos.speed = 1f;
        Player.Set(pos, "fromPos", new Vector3(0f, 2f, 0f));
        MyTweenScale scale = go.AddComponent<MyTweenScale>();
        scale.isPingPong = true;
        scale.speed = 1f;
        Player.Set(scale, "fromSize", new Vector3(2f, 2f, 2f));
        go.SetActive(true);
        // Starting from y 0 and scale 1, both tweens reach their from ends at π/2 s. At π s they
        // are back at the midpoints: y 1, scale 1.5.
        Host.Run((float)System.Math.PI / 2f);
        Assert.Equal(2f, go.transform.localPosition.y, 2);
        Assert.Equal(2f, go.transform.localScale.x, 2);
        Host.Run((float)System.Math.PI / 2f);
        Assert.Equal(1f, go.transform.localPosition.y, 1);
        Assert.Equal(1.5f, go.transform.localScale.x, 1);
        // With isOnce the object deactivates itself between 3.94 and 4.04 s, and re-enabling puts
        // the position back at fromPos.
        Host.Run(0.8f);
        Assert.True(go.activeSelf);
        Host.Run(0.1f);
        Assert.False(go.activeSelf);
        go.SetActive(true);
        Assert.Equal(2f, go.transform.localPosition.y);
    }

    [Fact]
    public void TweensMoveToTargetAndStop()
    {
        GameObject go = Inactive("Tween");
        MyTweenPosition pos = go.AddComponent<MyTweenPosition>();
        pos.speed = 1f;
        Player.Set(pos, "toPos", new Vector3(0f, 2f, 0f));
        MyTweenScale scale = go.AddComponent<MyTweenScale>();
        scale.speed = 1f;
        go.transform.localScale = new Vector3(2f, 2f, 2f);
        go.SetActive(true);
        // At speed 1 both move one unit per second: y 0 → 0.5 and scale 2 → 1.5 after 0.5 s.
        Host.Run(0.5f);
        Assert.Equal(0.5f, go.transform.localPosition.y, 2);
        Assert.Equal(1.5f, go.transform.localScale.x, 2);
        Host.Run(1f);
        Assert.True(go.transform.localScale.AlmostEquals(Vector3.one, 0.1f));
        Host.Run(1f);
        Vector3 end = go.transform.localPosition;
        // The position reaches its target within one frame's worth of travel and then stays put.
        Assert.True(end.AlmostEquals(new Vector3(0f, 2f, 0f), Host.FrameTime));
        Host.Run(0.5f);
        Assert.Equal(end, go.transform.localPosition);
    }

    private static ShowFPS NewShowFPS(bool log)
    {
        // The IsShowLog preference is written before the component exists, so the value is in
        // place before it wakes.
        PlayerPrefs.SetInt("IsShowLog", log ? 1 : 0);
        GameObject go = Inactive("FPS");
        ShowFPS fps = go.AddComponent<ShowFPS>();
        fps.m_Text = Player.NewText(go, "Text");
        go.SetActive(true);
        return fps;
    }

    [Fact]
    public void ShowFPSOnlyWithLogOn()
    {
        ShowFPS off = NewShowFPS(false);
        Host.Run(1f);
        Assert.Equal(string.Empty, off.m_Text.text);
        ShowFPS on = NewShowFPS(true);
        Host.Run(1.1f);
        // With logging on, the readout shows "60.00 FPS" after just over a second. Destroying it
        // resets the static currFPS to 0.
        Assert.Equal("60.00 FPS", on.m_Text.text);
        Assert.Equal(60f, ShowFPS.currFPS, 1);
        Object.Destroy(on.gameObject);
        Host.Tick();
        Assert.Equal(0f, ShowFPS.currFPS);
    }

    [Fact]
    public void TriggerDelayCountsActiveGameTimeOnly()
    {
        Boot();
        EnterStage(120002);
        GameObject go = Inactive("Trigger");
        TriggerDelay trigger = go.AddComponent<TriggerDelay>();
        Player.Set(trigger, "fDelay", 1f);
        BoxCollider box = go.GetComponent<BoxCollider>();
        // The collider stays off while the delay runs.
        trigger.OnOpenTriggerDelay(1f);
        Assert.True(go.activeSelf && !box.enabled);
        // Paused time is not counted: 0.5 + 0.4 = 0.9 s is short of the 1 s delay, and 0.5 + 0.4 +
        // 0.2 = 1.1 s passes it.
        Host.Run(0.5f);
        Hub.m_GameManagerControl.OnPauseGame();
        Host.Run(2f);
        Hub.m_GameManagerControl.OnResumeGame();
        Host.Run(0.4f);
        Assert.False(box.enabled);
        Host.Run(0.2f);
        Assert.True(box.enabled);
        // Toggling the object after the delay has run leaves the collider on.
        go.SetActive(false);
        go.SetActive(true);
        Assert.True(box.enabled);
        trigger.OnOpenTriggerDelay(1f);
        // After game over a new delay never finishes, even after 2 s.
        Hub.m_GameManagerControl.OnGameOver();
        Host.Run(2f);
        Assert.False(box.enabled);
    }

    [Fact]
    public void ButtonSoundPlaysItsEffect()
    {
        Boot();
        GameObject go = Inactive("Buttons");
        foreach (string name in new[] { "AudioUI001", "AudioUI002", "Other" })
        {
            UIButtonSound sound = Player.Child(go, name).AddComponent<UIButtonSound>();
            sound.audioName = name;
            Player.NewButton(sound.gameObject, "Btn", sound.OnClickUIButtonSound);
        }
        go.SetActive(true);
        MyPoolSoundManage pool = MyPoolSoundManage.m_MyPoolSoundManage;
        // A button named "Other" plays nothing, while the two AudioUI buttons each add a source to
        // the pool in click order.
        Click(go.transform.Find("Other/Btn").gameObject);
        Assert.Empty(pool.GetComponentsInChildren<AudioSource>());
        Click(go.transform.Find("AudioUI002/Btn").gameObject);
        Click(go.transform.Find("AudioUI001/Btn").gameObject);
        AudioSource[] sources = pool.GetComponentsInChildren<AudioSource>();
        Assert.Equal(new[] { "AudioUI002", "AudioUI001" }, System.Array.ConvertAll(sources, s => s.clip.name));
        Assert.True(sources[0].isPlaying && sources[1].isPlaying);
        // After OnCloseAll a further click neither restarts the stopped sources nor adds a new
        // one.
        pool.OnCloseAll();
        Click(go.transform.Find("AudioUI001/Btn").gameObject);
        Assert.False(sources[0].isPlaying || sources[1].isPlaying);
        Assert.Equal(2, pool.GetComponentsInChildren<AudioSource>().Length);
    }
}
