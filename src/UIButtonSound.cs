/*
 * Plays a pooled UI sound effect chosen by the audioName string set on the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonSound : MonoBehaviour
{

    public string audioName;

    public void OnClickUIButtonSound()
    {
        // Names must match exactly, case included. Any name other than the two listed plays
        // MyEffectSound.None.
        switch (audioName)
        {
            case "AudioUI001":
                MyPoolSoundManage.m_MyPoolSoundManage.OnPlayEffectSound(MyEffectSound.AudioUI001);
                break;
            case "AudioUI002":
                MyPoolSoundManage.m_MyPoolSoundManage.OnPlayEffectSound(MyEffectSound.AudioUI002);
                break;
            default:
                MyPoolSoundManage.m_MyPoolSoundManage.OnPlayEffectSound(MyEffectSound.None);
                break;
        }
    }
}
