/*
 * Shows one line of dialogue with a speaker portrait on the left or the right, and reveals the
 * text one character at a time. SetContent looks up the drama entry. When the speaker changes it
 * swaps the portrait with LeanTween colour tweens, then it prepares the masked text and returns
 * how long the line should stay on screen. FixedUpdate then calls Writer on each fixed step, and
 * Writer reveals one more character until its index reaches -1. Calling SetContent again restarts
 * the reveal with the new text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadPortraitTalkUI : MonoBehaviour
{
    public Text m_TalkContent;
    public Image m_LeftCharacterImage;
    public Image m_rightCharacterImage;

    string m_Text;
    int m_TextLength;
    int m_WriterIndex;

    public float m_TweenTime = 0.3f;
    /// <summary>
    /// A white colour with zero alpha: rich text inside this tag is invisible but still takes its
    /// layout space, so the characters already shown do not move as more appear.
    /// </summary>
    private string m_WriterMaskStart = "<color=#FFFFFF00>";
    private string m_WriterMaskEnd = "</color>";

    private float m_NextDefaultTime = 0.5f;
    private float m_NextWordTime = 0.06f;

    bool m_isWizard = false;
    public int m_LastType;
    public string m_LastCharacter = string.Empty;

    public float SetContent(int talkid)
    {
        m_TalkContent.text = string.Empty;
        SetFontSize(PlayerSaveData.s_PlayerData.Language);

        var text = MyLocalization.Get(DramaStaticData.s_DramaMap[talkid].Content);

        // The display time is 0.5, plus the entry's AddTime, plus 0.06 for each character. For
        // example, a 20-character line with an AddTime of 1 gives 0.5 + 1 + 1.2 = 2.7.
        var nexttime = m_NextDefaultTime + DramaStaticData.s_DramaMap[talkid].AddTime + text.Length * m_NextWordTime;
        var type = DramaStaticData.s_DramaMap[talkid].Type;
        var character = DramaStaticData.s_DramaMap[talkid].Character;
        // Portraits change only when the speaker differs from the previous line. Type 1 puts the
        // new portrait on the left and type 2 on the right; other types leave both images alone.
        if (character != m_LastCharacter)
        {
            if (type == 1)
            {
                if (m_rightCharacterImage.sprite != null)
                {
                    // The opposite portrait is first tweened to gray. Only when that tween
                    // completes is the new portrait loaded and tweened to white, so the previous
                    // speaker dims before the new one lights up.
                    LeanTween.color(m_rightCharacterImage.rectTransform, Color.gray, m_TweenTime).setLoopOnce().setEase(LeanTweenType.linear).
                        setOnComplete(() =>
                        {
                            m_LeftCharacterImage.sprite = MyGameTools.GetSprite("Sprite/" + DramaStaticData.s_DramaMap[talkid].Picture);
                            if (m_LeftCharacterImage.sprite != null)
                            {
                                m_LeftCharacterImage.SetNativeSize();
                                LeanTween.color(m_LeftCharacterImage.rectTransform, Color.white, m_TweenTime).setLoopOnce().setEase(LeanTweenType.linear);
                            }
                        });
                }
                else
                {
                    // When there is no portrait on the other side, the new one is loaded at once
                    // with no dimming step.
                    m_LeftCharacterImage.sprite = MyGameTools.GetSprite("Sprite/" + DramaStaticData.s_DramaMap[talkid].Picture);
                    m_LeftCharacterImage.SetNativeSize();
                    if (m_LeftCharacterImage.sprite != null)
                    {
                        m_LeftCharacterImage.SetNativeSize();
                        LeanTween.color(m_LeftCharacterImage.rectTransform, Color.white, m_TweenTime).setLoopOnce().setEase(LeanTweenType.linear);
                    }
                }

            }
            else if (type == 2)
            {
                if (m_LeftCharacterImage.sprite != null)
                {
                    LeanTween.color(m_LeftCharacterImage.rectTransform, Color.gray, m_TweenTime).setLoopOnce().setEase(LeanTweenType.linear).
                        setOnComplete(() =>
                        {
                            m_rightCharacterImage.sprite = MyGameTools.GetSprite("Sprite/" + DramaStaticData.s_DramaMap[talkid].Picture);
                            if (m_rightCharacterImage.sprite != null)
                            {
                                m_rightCharacterImage.SetNativeSize();
                                LeanTween.color(m_rightCharacterImage.rectTransform, Color.white, m_TweenTime).setLoopOnce().setEase(LeanTweenType.linear);
                            }
                        });
                }
                else
                {
                    m_rightCharacterImage.sprite = MyGameTools.GetSprite("Sprite/" + DramaStaticData.s_DramaMap[talkid].Picture);
                    if (m_rightCharacterImage.sprite != null)
                    {
                        m_rightCharacterImage.SetNativeSize();
                        LeanTween.color(m_rightCharacterImage.rectTransform, Color.white, m_TweenTime).setLoopOnce().setEase(LeanTweenType.linear);
                    }
                }

            }
        }
        m_LastType = type;
        m_LastCharacter = character;

        m_Text = text;
        m_TextLength = text.Length;
        // This appends the closing tag for the mask that Writer inserts later. The text field
        // stays empty until the next Writer call.
        m_Text = m_Text.Insert(m_TextLength, m_WriterMaskEnd);
        // The index counts the characters still hidden. For "abc" (length 3), successive Writer
        // calls show "a", "ab" and "abc", and the next call moves the index to -1 and stops.
        m_WriterIndex = m_TextLength;
        return nexttime;
    }

    private void SetFontSize(string language)
    {
        // IndexOf must be greater than 0, so "Chinese" has to appear after the first character.
        // "TraditionalChinese" and "SimplifiedChinese" get size 34, while a name beginning with
        // "Chinese" would get 30.
        if (language.IndexOf("Chinese") > 0)
        {
            m_TalkContent.fontSize = 34;
        }
        else
        {
            m_TalkContent.fontSize = 30;
        }

    }

    void FixedUpdate()
    {
        Writer();
    }

    void Writer()
    {
        // -1 means the reveal is finished. Before any SetContent the index is 0, so the first call
        // only moves it to -1 and writes nothing.
        if (m_WriterIndex == -1)
        {
            return;
        }
        m_WriterIndex--;

        if (m_WriterIndex == -1)
        {
            return;
        }
        // The mask opens after the first (length - index) characters. At index 0 it sits just
        // before the closing tag, so the whole line is visible.
        m_TalkContent.text = m_Text.Insert(m_TextLength - m_WriterIndex, m_WriterMaskStart);

    }

}
