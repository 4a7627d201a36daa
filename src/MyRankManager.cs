/*
 * Registers the ranking manager with MyGameEventManager in Awake and shows the ranking UI when its
 * button handler runs.
 */
using UnityEngine;

/// <summary>
/// 排行榜。
/// </summary>
public class MyRankManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_gRankUI;

    void Awake()
    {
        MyGameEventManager.s_MyGameEventManager.m_MyRankManager = this;
    }

    public void OnBtnOpenRankUI()
    {
        m_gRankUI.SetActive(true);
    }
}
