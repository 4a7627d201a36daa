// Stand-in for the Unity engine (UnityEngine): coroutine handles and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_LastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }
    }

    // Scaled time, as Unity's.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // A scene load: progress stops at 0.9 until allowSceneActivation, as Unity's does.
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        internal float m_Progress;
        internal bool m_IsDone;

        public bool allowSceneActivation = true;

        public float progress { get { return m_Progress; } }

        public bool isDone { get { return m_IsDone; } }
    }
}
