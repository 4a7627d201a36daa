// Stand-in for the Unity engine (UnityEngine): AudioListener, AudioClip, AudioSource (no sound is made).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;

        static AudioListener()
        {
            StandIn.Host.OnReset += () => s_Volume = 1f;
        }

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = value; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private float m_Volume = 1f;

        public AudioClip clip;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying { get; private set; }

        // As in Unity, a disabled source or one without a clip does not play.
        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
