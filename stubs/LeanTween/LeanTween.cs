// Stand-in for the LeanTween package: LeanTween, LTDescr and LeanTweenType, stepped every frame by a hidden "~LeanTween" object.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these three values are defined here; LeanTween's own LeanTweenType has many more, such as
/// the ease curves and pingPong.
/// </summary>
public enum LeanTweenType
{
    linear,
    once,
    clamp
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
    private static LeanTween s_Runner;

    static LeanTween()
    {
        StandIn.Host.OnReset += Clear;
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = Push(gameObject, LTDescr.Kind.Value, time);
        d.m_From = from;
        d.m_To = to;
        return d;
    }

    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        LTDescr d = Push(rectTrans.gameObject, LTDescr.Kind.Color, time);
        d.m_Transform = rectTrans;
        d.m_ToColor = to;
        return d;
    }

    public static LTDescr rotate(RectTransform rectTrans, float to, float time)
    {
        LTDescr d = Push(rectTrans.gameObject, LTDescr.Kind.Rotate, time);
        d.m_Transform = rectTrans;
        d.m_To = to;
        return d;
    }

    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
    {
        LTDescr d = Push(rectTransform.gameObject, LTDescr.Kind.TextAlpha, time);
        d.m_Transform = rectTransform;
        d.m_To = to;
        return d;
    }

    private static LTDescr Push(GameObject target, LTDescr.Kind kind, float time)
    {
        Init();
        LTDescr d = new LTDescr(target, kind, time);
        s_Tweens.Add(d);
        return d;
    }

    // As the real package does: one object, kept across scene loads, whose Update steps the tweens.
    private static void Init()
    {
        if (s_Runner != null) return;
        GameObject go = new GameObject("~LeanTween");
        DontDestroyOnLoad(go);
        s_Runner = go.AddComponent<LeanTween>();
    }

    private static void Clear()
    {
        s_Tweens.Clear();
        s_Runner = null;
    }

    private void Update()
    {
        if (this != s_Runner) return;
        float dt = Time.deltaTime;
        foreach (LTDescr d in s_Tweens.ToArray())
        {
            if (d.m_Removed) continue;
            if (d.m_GameObject == null)
            {
                Remove(d);
                continue;
            }
            if (d.m_Paused) continue;
            if (d.Step(dt))
            {
                Remove(d);
                if (d.m_OnComplete != null) d.m_OnComplete();
            }
        }
    }

    private static void Remove(LTDescr d)
    {
        d.m_Removed = true;
        s_Tweens.Remove(d);
    }
}

public class LTDescr
{
    internal enum Kind { Value, Color, Rotate, TextAlpha }

    // Frame times are floats; a tween this close to its end counts as ended.
    private const float Epsilon = 1e-4f;

    internal readonly GameObject m_GameObject;
    internal readonly Kind m_Kind;
    internal readonly float m_Time;
    internal Transform m_Transform;
    internal float m_From;
    internal float m_To;
    internal Color m_FromColor;
    internal Color m_ToColor;
    internal Vector3 m_FromEuler;
    internal float m_Delay;
    internal float m_Passed;
    internal bool m_Started;
    internal bool m_Paused;
    internal bool m_Removed;
    internal LeanTweenType m_LoopType = LeanTweenType.once;
    internal Action<float> m_OnUpdate;
    internal Action m_OnComplete;

    internal LTDescr(GameObject target, Kind kind, float time)
    {
        m_GameObject = target;
        m_Kind = kind;
        m_Time = time;
    }

    public LTDescr setDelay(float delay)
    {
        m_Delay = delay;
        return this;
    }

    /// <summary>
    /// The argument is not stored in this stub; LeanTween itself keeps the chosen ease and shapes
    /// each step of the tween with it.
    /// </summary>
    public LTDescr setEase(LeanTweenType easeType)
    {
        return this;
    }

    public LTDescr setLoopOnce()
    {
        m_LoopType = LeanTweenType.once;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        m_LoopType = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        m_OnUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_OnComplete = onComplete;
        return this;
    }

    public LTDescr pause()
    {
        m_Paused = true;
        return this;
    }

    public LTDescr resume()
    {
        m_Paused = false;
        return this;
    }

    // Advances by dt seconds; true when a non-looping tween has reached its end.
    internal bool Step(float dt)
    {
        if (m_Delay > 0f)
        {
            m_Delay -= dt;
            if (m_Delay > Epsilon) return false;
            dt = Math.Max(0f, -m_Delay);
            m_Delay = 0f;
        }
        if (!m_Started)
        {
            m_Started = true;
            Begin();
        }
        m_Passed += dt;
        if (m_LoopType == LeanTweenType.clamp)
        {
            if (m_Time <= 0f)
            {
                Apply(1f);
                return false;
            }
            // Each cycle starts again from the start values.
            while (m_Passed >= m_Time) m_Passed -= m_Time;
            Apply(m_Passed / m_Time);
            return false;
        }
        bool done = m_Passed >= m_Time - Epsilon;
        Apply(done ? 1f : m_Passed / m_Time);
        return done;
    }

    // The start values are read when the tween starts, after its delay.
    private void Begin()
    {
        switch (m_Kind)
        {
            case Kind.Color:
                UnityEngine.UI.Graphic g = m_GameObject.GetComponent<UnityEngine.UI.Graphic>();
                if (g != null) m_FromColor = g.color;
                break;
            case Kind.TextAlpha:
                UnityEngine.UI.Text t = m_GameObject.GetComponent<UnityEngine.UI.Text>();
                if (t != null) m_From = t.color.a;
                break;
            case Kind.Rotate:
                m_FromEuler = m_Transform.localRotation.eulerAngles;
                break;
        }
    }

    private void Apply(float ratio)
    {
        // Every ease type is computed as linear.
        float e = ratio;
        switch (m_Kind)
        {
            case Kind.Value:
            {
                float v = m_From + (m_To - m_From) * e;
                if (m_OnUpdate != null) m_OnUpdate(v);
                break;
            }
            case Kind.Color:
            {
                UnityEngine.UI.Graphic g = m_GameObject.GetComponent<UnityEngine.UI.Graphic>();
                if (g != null)
                {
                    g.color = new Color(
                        m_FromColor.r + (m_ToColor.r - m_FromColor.r) * e,
                        m_FromColor.g + (m_ToColor.g - m_FromColor.g) * e,
                        m_FromColor.b + (m_ToColor.b - m_FromColor.b) * e,
                        m_FromColor.a + (m_ToColor.a - m_FromColor.a) * e);
                }
                if (m_OnUpdate != null) m_OnUpdate(e);
                break;
            }
            case Kind.TextAlpha:
            {
                float a = m_From + (m_To - m_From) * e;
                UnityEngine.UI.Text t = m_GameObject.GetComponent<UnityEngine.UI.Text>();
                if (t != null)
                {
                    Color c = t.color;
                    c.a = a;
                    t.color = c;
                }
                if (m_OnUpdate != null) m_OnUpdate(a);
                break;
            }
            case Kind.Rotate:
            {
                float angle = m_To * e;
                if (m_Transform != null)
                {
                    m_Transform.localRotation = Quaternion.Euler(m_FromEuler.x, m_FromEuler.y, m_FromEuler.z + angle);
                }
                if (m_OnUpdate != null) m_OnUpdate(angle);
                break;
            }
        }
    }
}
