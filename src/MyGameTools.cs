/*
 * Groups static helpers used across the game. They load sprites and prefabs from Resources or a
 * downloaded asset bundle, create and clear UI children, and gate logging on a PlayerPrefs key.
 * They also delay a callback by unscaled time and unload unused assets. GetAssetAsync and IDelay
 * are coroutines and do nothing until a MonoBehaviour starts them.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 共用小工具
/// </summary>
public static class MyGameTools
{
    public static Sprite GetSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// 在 parent 底下建立 prefab 的複製，isActive 決定建好後是否啟用，回傳它的 RectTransform
    /// </summary>
    public static RectTransform AddChild(GameObject prefab, RectTransform parent, bool isActive)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        // Passing false keeps the prefab's local position, rotation and scale instead of its world
        // values, which suits UI layout under a RectTransform.
        go.transform.SetParent(parent, false);
        go.transform.localScale = Vector3.one;
        go.SetActive(isActive);
        // The as cast gives null when the prefab's root has a plain Transform.
        return go.transform as RectTransform;
    }

    /// <summary>
    /// 刪除所有子物件
    /// </summary>
    public static void RemoveAllChildObject(RectTransform parent)
    {
        // Counting down keeps the indices valid. Destroy only takes effect at the end of the
        // frame, so childCount does not change during this loop.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 只在開啟 Log (PlayerPrefs "IsShowLog" = 1) 時輸出
    /// </summary>
    public static void ShowLog(string msg)
    {
        // Logging stays off unless the key holds exactly 1, and a missing key reads as 0.
        if (PlayerPrefs.GetInt("IsShowLog", 0) == 1)
        {
            Debug.Log(msg);
        }
    }

    /// <summary>
    /// 等 seconds 秒後執行 callback。用不受 timeScale 影響的時間，遊戲暫停時也會到時（如魔法卷軸暫停遊戲後 5 秒開放關閉）
    /// </summary>
    public static IEnumerator IDelay(float seconds, Action callback)
    {
        float timer = 0f;
        while (timer < seconds)
        {
            // Yielding before adding means at least one frame passes even for 0 seconds. The
            // callback runs in the first frame whose summed unscaled time reaches seconds.
            yield return null;
            timer += Time.unscaledDeltaTime;
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 載入 GameObject 資源交給 callback：下載版從已下載的 "bundle.assetBundle" 取，否則從 Resources 取。
    /// isWaitDownload：下載版的 bundle 還沒下載完時，開始(若尚未開始)下載並等它完成；否則直接交出 null。
    /// </summary>
    public static IEnumerator GetAssetAsync(string asset, string bundle, bool isWaitDownload, Action<GameObject> callback)
    {
        GameObject go = null;
        if (PlayerSaveData.s_PlayerData.IsDownload)
        {
            string file = bundle + ".assetBundle";
            WWW www = DownloadManager.Instance.GetWWW(file);
            // When not waiting, a bundle that is not downloaded yet leaves www null, so the asset
            // comes out null.
            if (www == null && isWaitDownload)
            {
                DownloadManager.Instance.StartDownload(file);
                // This loop ends only once GetWWW returns a value for the file.
                while ((www = DownloadManager.Instance.GetWWW(file)) == null)
                {
                    yield return null;
                }
            }

            // A failed download, or one with no bundle, is treated as a missing asset rather than
            // thrown.
            if (www != null && string.IsNullOrEmpty(www.error) && www.assetBundle != null)
            {
                go = www.assetBundle.LoadAsset(asset) as GameObject;
            }
        }
        else
        {
            go = Resources.Load(asset) as GameObject;
        }

        // The callback is still called with null after the error is logged, so callers have to
        // handle a missing asset.
        if (go == null)
        {
            Debug.LogError("GetAssetAsync: 找不到資源 " + asset + " (" + bundle + ")");
        }

        if (callback != null)
        {
            callback(go);
        }
    }

    /// <summary>
    /// 釋放沒用到的資源
    /// </summary>
    public static void UnLoadAsset()
    {
        Resources.UnloadUnusedAssets();
    }
}
