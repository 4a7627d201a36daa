/*
 * Turns a loading indicator through +360 or -360 degrees every 2 time units, depending on
 * isClockDir, looping without end.
 */
using UnityEngine;

public class LoadingUI : MonoBehaviour
{
    public RectTransform m_loading;
    private LTDescr m_LTDescr;

    [SerializeField]
    private bool isClockDir;   // true 順 false 逆    

    // Use this for initialization
    void Start()
    {
        m_LTDescr = LeanTween.rotate(m_loading, isClockDir == false ? -360 : 360, 2).setEase(LeanTweenType.linear).setLoopClamp();
    }

    /// <summary>
    /// On the first activation OnEnable runs before Start, so the tween does not exist yet and the
    /// null check skips the resume.
    /// </summary>
    void OnEnable()
    {
        if (m_LTDescr != null)
        {
            m_LTDescr.resume();
        }
    }
    /// <summary>
    /// Pausing, rather than cancelling, keeps the same tween so that OnEnable can resume it.
    /// </summary>
    void OnDisable()
    {
        if (m_LTDescr != null)
        {
            m_LTDescr.pause();
        }
    }


}
