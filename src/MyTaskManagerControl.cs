/*
 * Tracks the current level's task completion, registering itself in Awake; OnResetTask refills the
 * map and CompleteTask updates it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任務管理：此關的任務與完成狀態。
/// </summary>
public class MyTaskManagerControl : MonoBehaviour
{
    // 任務ID -> 是否完成
    public Dictionary<int, bool> m_TaskStates = new Dictionary<int, bool>();

    void Awake()
    {
        MyGameEventManager.s_MyGameEventManager.m_MyTaskManagerControl = this;
    }

    // 載入關卡時：此關的任務成為目前任務，都未完成
    public void OnResetTask(List<int> taskIDs)
    {
        m_TaskStates.Clear();
        foreach (int id in taskIDs)
        {
            // Indexer assignment folds duplicate IDs in the list into one entry.
            m_TaskStates[id] = false;
        }
    }

    public void CompleteTask(int id, bool isDone)
    {
        // An ID that OnResetTask never received is added here instead of being rejected.
        m_TaskStates[id] = isDone;
        MyGameTools.ShowLog("任務 " + id + " 完成: " + isDone);
    }
}
