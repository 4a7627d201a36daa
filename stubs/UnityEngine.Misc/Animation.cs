// Stand-in for the Unity engine (UnityEngine): Animator and Animation (nothing is animated; Play is recorded).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        // The clip name the last Play call asked for (not in Unity; kept for the host and tests).
        public string lastPlayed { get; private set; }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            return true;
        }
    }
}
