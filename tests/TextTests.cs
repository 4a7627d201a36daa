/*
 * Drives the localisation stack through its public entry points and checks what labels, speech
 * bubbles and the portrait dialog show. Each test boots the shared world, builds or reaches its UI
 * and advances simulated frames through Host. It then compares texts against rows read straight
 * from MyLocalization.s_LocalizationMap. Right-to-left expectations come from reversing characters
 * with Rev. Typewriter expectations show how many characters are visible, with the rest wrapped in
 * the transparent Hide…End colour tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class TextTests : World
{
    /// <summary>
    /// Hide is a fully transparent colour tag; typed-out text keeps its unrevealed tail inside
    /// Hide…End rather than dropping it.
    /// </summary>
    const string Hide = "<color=#FFFFFF00>", End = "</color>";
    static readonly string NL = Environment.NewLine;

    static MyLocalization Row(int key) { return MyLocalization.s_LocalizationMap[key]; }

    static string Rev(string s) { char[] c = s.ToCharArray(); Array.Reverse(c); return new string(c); }

    /// <summary>
    /// Each label starts with "as set" so a test can tell whether localisation overwrote it; the
    /// LocalizeUI key is assigned right after the component is added.
    /// </summary>
    static Text Label(GameObject root, int key, float width, TextAnchor anchor)
    {
        Text text = NewText(root, "Label" + key, width);
        text.text = "as set";
        text.alignment = anchor;
        text.gameObject.AddComponent<LocalizeUI>().key = key;
        return text;
    }

    [Fact]
    public void LanguageSwitchRelabelsLtrAndRtl()
    {
        Boot();
        SystemUIControl ui = SettingsTests.Panel(null);
        GameObject root = new GameObject("Labels");
        // The root stays inactive while labels are built, so the Awake/OnEnable calls Unity makes
        // on AddComponent wait until every LocalizeUI key is in place.
        root.SetActive(false);
        Text a = Label(root, 77630, 300f, TextAnchor.MiddleLeft);
        Text b = Label(root, 77652, 70f, TextAnchor.UpperLeft);
        b.gameObject.AddComponent<ContentSizeFitter>();
        Text c = Label(root, 12345, 300f, TextAnchor.MiddleCenter);
        Text d = Label(root, 0, 300f, TextAnchor.MiddleLeft);
        d.gameObject.AddComponent<ContentSizeFitter>();
        Font font = a.font;
        root.SetActive(true);
        Host.Tick();
        // Key 12345 shows its own digits, while key 0 leaves the "as set" text untouched even with
        // a ContentSizeFitter.
        Assert.Equal(new[] { "Exit the game?", Row(77652).English, "12345", "as set" }, new[] { a.text, b.text, c.text, d.text });

        ui.OnSetLangauge(1);
        Assert.Equal(Row(77630).TraditionalChinese, a.text);
        // Traditional Chinese swaps the font on every localised label at once.
        Assert.True(a.font == Hub.m_MyFungusManager.TraditionalChineseFont && b.font == a.font && c.font == a.font);
        Assert.Equal("TraditionalChinese", Save.Language);
        Assert.Equal("TraditionalChinese", MyLocalization.m_FungusLocalization.ActiveLanguage);

        ui.OnSetLangauge(8);
        string s = Row(77630).Arabic;
        Assert.Equal(WriterMode.RTL, MyLocalization.NowWriteMode);
        // At width 300 the Arabic row fits one line, so the label shows the whole string reversed.
        Assert.Equal(Rev(s), a.text);
        // Left anchors mirror to their right-hand counterparts under RTL; a centred anchor stays
        // centred.
        Assert.Equal((TextAnchor.MiddleRight, TextAnchor.UpperRight, TextAnchor.MiddleCenter), (a.alignment, b.alignment, c.alignment));
        // Each line reads right to left, the sentence's beginning on the top line.
        string[] lines = b.text.Split(NL);
        Assert.True(lines.Length > 2);
        // Un-reversing each wrapped line and joining them in order rebuilds the source row, which
        // shows that line order was kept while characters were flipped.
        Assert.Equal(Row(77652).Arabic, string.Concat(lines.Select(Rev)));
        Assert.True(a.font == font);
        // Widening the rect re-wraps at once: the 1000-wide label holds the whole reversed row on
        // a single line.
        b.rectTransform.sizeDelta = new Vector2(1000f, 60f);
        Assert.Equal(Rev(Row(77652).Arabic), b.text);
        // Narrower than one character: one character a line.
        b.rectTransform.sizeDelta = new Vector2(5f, 60f);
        Assert.Equal(Row(77652).Arabic.Length, b.text.Split(NL).Length);
        d.rectTransform.sizeDelta = new Vector2(200f, 60f);
        Assert.Equal("as set", d.text);

        // Returning to slot 0 clears ActiveLanguage to an empty string, restores the first font
        // and unmirrors the anchors.
        ui.OnSetLangauge(0);
        Assert.Equal(("Exit the game?", "12345", "as set"), (a.text, c.text, d.text));
        Assert.Equal("", MyLocalization.m_FungusLocalization.ActiveLanguage);
        Assert.Equal(WriterMode.LTR, MyLocalization.NowWriteMode);
        Assert.True(a.font == font);
        Assert.Equal((TextAnchor.MiddleLeft, TextAnchor.UpperLeft), (a.alignment, b.alignment));
    }

    [Fact]
    public void FrenchThenEnglishShowOnLabelsAndInTheExitPrompt()
    {
        Boot();
        SystemUIControl ui = SettingsTests.Panel(null);
        GameObject root = new GameObject("Labels");
        root.SetActive(false);
        int[] keys = { 77569, 77630, 77652 };
        Text[] labels = keys.Select(k => Label(root, k, 300f, TextAnchor.MiddleLeft)).ToArray();
        root.SetActive(true);
        Host.Tick();
        // Slot 5 is checked first and slot 0 second, so English is verified after a language
        // switch rather than from the initial state.
        foreach (int slot in new[] { 5, 0 })
        {
            ui.OnSetLangauge(slot);
            Func<int, string> text = k => slot == 5 ? Row(k).French : Row(k).English;
            Assert.Equal(keys.Select(text), labels.Select(l => l.text));
            Assert.All(labels, l => Assert.NotEmpty(l.text));
            // A press-tick-release of Escape opens the exit prompt, whose message must match key
            // 77630 in the current language; OnBtnNo closes it before the next slot.
            Host.PressKey(KeyCode.Escape);
            Host.Tick();
            Host.ReleaseKey(KeyCode.Escape);
            Assert.Equal(text(77630), SettingsTests.Msg());
            MsgControlUI.s_MsgControlUI.OnBtnNo();
        }
    }

    static BubbleTalkUI Bubble(float width)
    {
        GameObject go = new GameObject("Bubble");
        go.SetActive(false);
        BubbleTalkUI bubble = go.AddComponent<BubbleTalkUI>();
        bubble.m_TalkContent = NewText(go, "Content", width);
        // The Writer sits on the content Text so that it types into that label.
        bubble.TalkWriter = bubble.m_TalkContent.gameObject.AddComponent<Writer>();
        bubble.m_Head = NewImage(go, "Head");
        go.SetActive(true);
        Host.Tick();
        return bubble;
    }

    // Every text the label shows until it stops changing, and the seconds from its first change to its last.
    static List<string> Reveal(Text text, out float took)
    {
        List<string> seen = new List<string>();
        List<float> at = new List<float>();
        Host.RunUntil(() =>
        {
            // A repeated text ends the wait only once it has held for more than 0.2 s; each new
            // text is recorded with its time.
            if (seen.Count > 0 && seen[seen.Count - 1] == text.text) return Time.time - at[at.Count - 1] > 0.2f;
            seen.Add(text.text);
            at.Add(Time.time);
            return false;
        }, 5f);
        took = at[at.Count - 1] - at[Math.Min(1, at.Count - 1)];
        return seen;
    }

    [Fact]
    public void BubbleTalkTimesHeadsAndTypesLtr()
    {
        Boot();
        BubbleTalkUI bubble = Bubble(300f);
        // The returned duration is 0.5 + 1 + 20 × (0.01 + 0.05) = 2.7 s for the 20-character line
        // "Follow me, quickly!!".
        Assert.Equal(0.5 + 1 + 20 * (1 / 100.0 + 0.05), bubble.SetContent(600001), 4);
        Assert.Equal("com_121", bubble.m_Head.sprite.name);
        bubble.SetContent(600002);
        Assert.Null(bubble.m_Head.sprite);
        bubble.SetContent(600001);
        bubble.StartWriter();
        float took;
        List<string> seen = Reveal(bubble.m_TalkContent, out took);
        string line = "Follow me, quickly!!";
        Assert.Equal(20, seen.Count);
        // Samples 1 to 19 span 18 steps of 0.02 s, so took must lie within 0.36 ± 0.017 s.
        Assert.InRange(took, 18 * 0.02f - 0.017f, 18 * 0.02f + 0.017f);
        // Sample k shows the first k+1 characters in clear and keeps the rest inside the
        // transparent tag.
        for (int k = 1; k < 20; k++) Assert.Equal(line.Substring(0, k + 1) + Hide + line.Substring(k + 1) + End, seen[k]);
    }

    [Fact]
    public void BubbleTalkWritesRtlLineByLine()
    {
        Boot();
        MyLocalization.SetLanguage(MyLanguage.Arabic);
        BubbleTalkUI bubble = Bubble(80f);
        string s = Row(90101).Arabic;
        // Under Arabic the duration uses the localised row's length: 0.5 + 1 + length × 0.06.
        Assert.Equal(0.5 + 1 + s.Length * 0.06, bubble.SetContent(600001), 4);
        bubble.StartWriter();
        float took;
        List<string> seen = Reveal(bubble.m_TalkContent, out took);
        // The sentence's beginning is the top line, each line typed from its right end.
        string first = Rev(s.Substring(0, 8)), second = Rev(s.Substring(8));
        Assert.Equal(TextAnchor.UpperRight, bubble.m_TalkContent.alignment);
        // At width 80 the first line holds 8 characters; typing reveals the rightmost one first,
        // which is s[0] after reversal.
        Assert.Equal(Hide + first.Substring(0, first.Length - 1) + End + first.Substring(first.Length - 1), seen[1]);
        Assert.Contains(Hide + End + first, seen);
        // Once the top line is fully shown, the next sample hides all of the second line.
        Assert.Equal(first + NL + Hide + second + End, seen[first.Length + 1]);
        Assert.Equal(first + NL + Hide + End + second, seen.Last());

        bubble = Bubble(5f);
        bubble.SetContent(600001);
        bubble.StartWriter();
        // At width 5 every character but the last sits on its own line above, and the final sample
        // reveals the last one alone.
        string upper = string.Join(NL, s.Take(s.Length - 1).Select(ch => ch.ToString()));
        Assert.Equal(upper + NL + Hide + End + s.Last(), Reveal(bubble.m_TalkContent, out took).Last());
    }

    [Fact]
    public void StoryCardPlaysPortraitTalk()
    {
        Boot();
        HeadPortraitTalkUI talk = Hub.m_MyFungusManager.m_sayDialog;
        Hub.m_SceneManagerControl.OnLoadScene(120002);
        Host.RunUntil(() => talk.gameObject.activeSelf);
        float start = Time.time;
        Assert.Equal("por_saltoo", talk.m_LeftCharacterImage.sprite.name);
        Assert.Null(talk.m_rightCharacterImage.sprite);
        Host.RunUntil(() => talk.m_TalkContent.text != "");
        string line = "Moon, stay close. Something is watching us.";
        // The first sample has one character visible and the second has two, each with the rest of
        // the line hidden.
        Assert.Equal("M" + Hide + line.Substring(1) + End, talk.m_TalkContent.text);
        Host.RunUntil(() => !talk.m_TalkContent.text.StartsWith("M<"));
        Assert.Equal("Mo" + Hide + line.Substring(2) + End, talk.m_TalkContent.text);
        Assert.True(Host.RunUntil(() => talk.m_TalkContent.text == line + Hide + End, 1f));
        Host.RunUntil(() => talk.m_LastCharacter == "2");
        // Time from the dialog appearing until m_LastCharacter becomes "2" should be 0.5 + 1 + 43
        // × 0.06 s, with 0.01 s early and 0.04 s late slack.
        Assert.InRange(Time.time - start, 0.49f + 1 + line.Length * 0.06f, 0.5f + 1 + line.Length * 0.06f + 0.04f);
        Assert.Null(talk.m_rightCharacterImage.sprite);
        start = Time.time;
        Host.RunUntil(() => talk.m_rightCharacterImage.sprite != null);
        // The right portrait appears 0.28–0.34 s later, and the speaker on the left is greyed out.
        Assert.InRange(Time.time - start, 0.28f, 0.34f);
        Assert.True(talk.m_LeftCharacterImage.color == Color.gray);
        Assert.Equal("por_moon", talk.m_rightCharacterImage.sprite.name);
        Assert.Equal("por_saltoo", talk.m_LeftCharacterImage.sprite.name);
        Assert.True(Host.RunUntil(() => !talk.gameObject.activeSelf, 15f));
    }
}
