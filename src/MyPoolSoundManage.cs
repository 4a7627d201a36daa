/*
 * Plays one-shot UI effect sounds, taking the clip at the index equal to the MyEffectSound value.
 * GetFreeAudioSource reuses an idle AudioSource or adds one to this object. The number of sources
 * therefore grows to the most sounds ever playing at once. OnCloseAll stops them all and blocks
 * playback until PoolEnabled is set again.
 */
using System.Collections.Generic;
using UnityEngine;

public enum MyEffectSound
{
    None,
    AudioUI001,
    AudioUI002,
}

/// <summary>
/// 音效池：音效在空閒的 AudioSource 上播放，不夠時在這個物件上加一個
/// </summary>
public class MyPoolSoundManage : MonoBehaviour
{
    public static MyPoolSoundManage m_MyPoolSoundManage;

    public bool PoolEnabled = true;

    [SerializeField, Header("音效，依 MyEffectSound 的值排列（0 = None 不用）")]
    private AudioClip[] m_EffectClips;

    private List<AudioSource> m_AudioSources = new List<AudioSource>();

    void Awake()
    {
        m_MyPoolSoundManage = this;
    }

    /// <summary>
    /// 停止所有音效並關閉音效池（載入完成後再開啟）
    /// </summary>
    public void OnCloseAll()
    {
        foreach (AudioSource source in m_AudioSources)
        {
            if (source != null)
            {
                source.Stop();
            }
        }
        PoolEnabled = false;
    }

    public void OnPlayEffectSound(MyEffectSound sound)
    {
        if (sound == MyEffectSound.None || !PoolEnabled)
            return;

        // For example, AudioUI002 reads slot 2, and a value past the end of the array plays
        // nothing.
        int index = (int)sound;
        if (m_EffectClips == null || index >= m_EffectClips.Length || m_EffectClips[index] == null)
            return;

        AudioSource audioSource = GetFreeAudioSource();
        audioSource.clip = m_EffectClips[index];
        audioSource.Play();
    }

    private AudioSource GetFreeAudioSource()
    {
        foreach (AudioSource source in m_AudioSources)
        {
            // A source counts as free whenever it is not playing, including one stopped by
            // OnCloseAll.
            if (source != null && !source.isPlaying)
            {
                return source;
            }
        }

        // Sources are only ever added to this list, and the null check above skips any that were
        // destroyed.
        AudioSource newSource = gameObject.AddComponent<AudioSource>();
        m_AudioSources.Add(newSource);
        return newSource;
    }
}
