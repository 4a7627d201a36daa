/*
 * Plays story-card dialogue. Awake registers the manager and hides the dialog. OpenTalk picks the
 * first stage it finds with the given chapter and starts a coroutine that walks that stage's drama
 * chain. The coroutine shows each line through SetContent and waits for the time SetContent
 * returns. Only one chain runs at a time, because a new OpenTalk stops the previous coroutine
 * first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 對話管理：中文字型、頭像對話框，播放章節的劇情卡。
/// </summary>
public class MyFungusManager : MonoBehaviour
{
    public Font TraditionalChineseFont;
    public Font SimplifiedChineseFont;
    public HeadPortraitTalkUI m_sayDialog;

    private Coroutine m_TalkCoroutine;

    void Awake()
    {
        MyGameEventManager.s_MyGameEventManager.m_MyFungusManager = this;
        // 對話框只在播放對話時顯示
        if (m_sayDialog != null)
        {
            m_sayDialog.gameObject.SetActive(false);
        }
    }

    public void OpenTalk(TalkType type, int chapter)
    {
        if (type != TalkType.StoryCard)
        {
            return;
        }

        // If no stage has this chapter, nothing starts and any running drama keeps playing.
        foreach (StageStaticData stage in StageStaticData.s_StageMap.Values)
        {
            if (stage.Chapter == chapter)
            {
                if (m_TalkCoroutine != null)
                {
                    StopCoroutine(m_TalkCoroutine);
                }
                m_TalkCoroutine = StartCoroutine(IPlayDrama(stage.Storycard));
                return;
            }
        }
    }

    // 一句一句播放劇情，直到 Next 為 0
    IEnumerator IPlayDrama(int dramaID)
    {
        m_sayDialog.gameObject.SetActive(true);
        // A missing ID ends the chain just as 0 does. For example, 101 pointing to 102, which
        // points to 0, shows two lines.
        while (dramaID != 0 && DramaStaticData.s_DramaMap.ContainsKey(dramaID))
        {
            float time = m_sayDialog.SetContent(dramaID);
            yield return new WaitForSeconds(time);
            dramaID = DramaStaticData.s_DramaMap[dramaID].Next;
        }
        m_sayDialog.gameObject.SetActive(false);
        m_TalkCoroutine = null;
    }
}
