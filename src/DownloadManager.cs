using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 下載 AssetBundle：每個檔案只下載一次，m_BaseURL 是放檔案的資料夾網址(file://)
/// </summary>
public class DownloadManager : MonoBehaviour
{
    public static DownloadManager Instance;

    public string m_BaseURL;

    private Dictionary<string, WWW> m_WWWMap = new Dictionary<string, WWW>();

    void Awake()
    {
        Instance = this;
    }

    public void StartDownload(string file)
    {
        if (m_WWWMap.ContainsKey(file))
            return;

        // 沒設定網址時 WWW 會失敗(顯示網路錯誤)，不會在這裡出錯
        string baseURL = m_BaseURL ?? string.Empty;
        string url = baseURL.EndsWith("/") ? baseURL + file : baseURL + "/" + file;
        m_WWWMap.Add(file, new WWW(url));
    }

    /// <summary>
    /// 下載完成的 WWW；未開始或未完成回傳 null
    /// </summary>
    public WWW GetWWW(string file)
    {
        WWW www;
        if (m_WWWMap.TryGetValue(file, out www) && www.isDone)
            return www;
        return null;
    }

    /// <summary>
    /// 平均進度（未開始的算 0）；沒有檔案時為 1
    /// </summary>
    public float ProgressOfBundles(string[] files)
    {
        if (files == null || files.Length == 0)
            return 1f;

        float total = 0f;
        foreach (string file in files)
        {
            WWW www;
            if (m_WWWMap.TryGetValue(file, out www))
            {
                total += www.isDone ? 1f : www.progress;
            }
        }
        return total / files.Length;
    }
}
