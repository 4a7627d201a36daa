/*
 * Holds the player's in-memory state in one static instance: build flags, settings and progress.
 * Progress includes per-stage save points, purchased stages and trial counts, all keyed by stage
 * ID. The Now* properties read and write the entry for whichever stage NowChapterID names, so
 * change NowChapterID first to switch entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家存檔資料（記憶體內）。預設值為一般商店版。
/// </summary>
public class PlayerSaveData
{
    public static PlayerSaveData s_PlayerData = new PlayerSaveData();

    #region 版本設定
    public bool IsPayment = true;
    public bool IsPassPayment = false;      // 提審版才會開，這裡不開
    public bool IsLinkInternet = true;
    public bool IsLinkFacebook = true;
    public bool IsTV = false;
    public bool IsDownload = false;
    public bool IsChineseVer = false;
    public bool IsMiddleEastVer = false;
    public bool IsTestVersion = false;
    public bool IsDemo = false;
    #endregion

    #region 玩家設定
    public string Language = "English";
    public string UserAccount = "Guest";
    public string FBUserID = string.Empty;
    public bool IsBindFB = false;
    public bool IsTestMode = false;
    public bool IsMute = false;
    public bool IsTransactionRestored = false;
    #endregion

    #region 進度
    public bool InGame = false;
    /// <summary>
    /// Selects which stage entry the Now* save-point properties read and write.
    /// </summary>
    public int NowChapterID = 120002;
    public int ProgressChapterID = 120002;
    public bool IsCompleteStoryI = false;
    public bool IsEndingI = false;

    // 各關卡的存檔點 (stage ID -> 位置/角度)
    public Dictionary<int, Vector3> m_ChapPositionSaved = new Dictionary<int, Vector3>();
    public Dictionary<int, Vector3> m_ChapRotationSaved = new Dictionary<int, Vector3>();
    // 已解鎖(購買)的關卡
    public HashSet<int> m_PatchRecord = new HashSet<int>();
    // 各關卡的試玩次數
    public Dictionary<int, int> m_StageTrialCount = new Dictionary<int, int>();
    #endregion

    /// <summary>
    /// 目前關卡的存檔點位置；設定即存下目前關卡的存檔點。
    /// </summary>
    public Vector3 NowChapPositionSaved
    {
        get
        {
            Vector3 pos;
            // A stage without a save point reads as the origin. Use IsNowChapterSaved to tell that
            // apart from a real save at (0,0,0).
            return m_ChapPositionSaved.TryGetValue(NowChapterID, out pos) ? pos : Vector3.zero;
        }
        set
        {
            // Position and rotation are stored in separate maps and set separately.
            // IsNowChapterSaved looks only at the position map.
            m_ChapPositionSaved[NowChapterID] = value;
        }
    }

    public Vector3 NowChapRotationSaved
    {
        get
        {
            Vector3 rot;
            return m_ChapRotationSaved.TryGetValue(NowChapterID, out rot) ? rot : Vector3.zero;
        }
        set
        {
            m_ChapRotationSaved[NowChapterID] = value;
        }
    }

    public bool IsNowChapterSaved
    {
        get { return m_ChapPositionSaved.ContainsKey(NowChapterID); }
    }

    public void OnClearChapterSaved(int stage)
    {
        // Remove on a missing key just returns false, so clearing a stage that has no save does
        // nothing.
        m_ChapPositionSaved.Remove(stage);
        m_ChapRotationSaved.Remove(stage);
    }

    public void OnClearAllChapterSaved()
    {
        m_ChapPositionSaved.Clear();
        m_ChapRotationSaved.Clear();
    }

    public void OnPatchRecord(int stage, bool isPatch)
    {
        if (isPatch)
        {
            // Because this is a HashSet, repeating Add or Remove for the same stage changes
            // nothing further.
            m_PatchRecord.Add(stage);
        }
        else
        {
            m_PatchRecord.Remove(stage);
        }
    }

    public void OnAddStageTrialCount(int stage)
    {
        int count;
        // TryGetValue leaves count at 0 for a stage never tried, so the first call stores 1 and
        // the next stores 2.
        m_StageTrialCount.TryGetValue(stage, out count);
        m_StageTrialCount[stage] = count + 1;
    }
}
