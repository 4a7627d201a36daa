/*
 * Groups the scene objects and dialog ID for one stage as a serializable class, so they can be set
 * in the Unity inspector. Each tooltip gives a field's role in that stage's events.
 */
using UnityEngine;

[System.Serializable]
public class MyStageParameter
{
    [Tooltip("關卡ID")]
    public MyStageType m_StageType;

    [Tooltip("動畫或演武時要隱藏")]
    public GameObject m_gMonsters;

    [Tooltip("非編關的Boss")]
    public GameObject m_gFakeBoss;

    [Tooltip("Boss場景特效")]
    public GameObject m_gEffect;

    [Tooltip("含Collider, 特效")]
    public GameObject m_gObstacle;
    
    [Tooltip("使用關鍵道具對應地點Trigger")]
    public GameObject m_gKeyItemTrigger;

    [Tooltip("觸動頌雅點燃祭壇火的動畫trigger")]
    public GameObject m_gAnimTrigger;

    [Tooltip("動畫結束後開啟的事件Trigger")]
    public GameObject m_EventTrigger;

    [Tooltip("Shiya出場動畫")]
    public GameObject shiyaAnimation;

    [Tooltip("關卡完成後要跑的對話ID")]
    public int m_GameCompleteTalkID;

    [Tooltip("假的薩爾圖(死掉動作)")]
    public GameObject m_gDeadSaltoo;

    public GameObject m_gDeadShiya;
}
