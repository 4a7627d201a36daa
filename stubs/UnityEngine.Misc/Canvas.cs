// Stand-in for the Unity engine (UnityEngine): Canvas, CanvasGroup, Font, BoxCollider, GUILayout.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    // In Unity a Collider is a Component (not a Behaviour) with its own enabled flag.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    // Nothing is drawn; the last label's text is kept (not in Unity; for the host and tests).
    public static class GUILayout
    {
        public static string lastLabel { get; private set; }

        static GUILayout()
        {
            StandIn.Host.OnReset += () => lastLabel = null;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            lastLabel = text;
        }
    }
}
