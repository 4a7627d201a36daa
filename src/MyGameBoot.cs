/*
 * Runs the boot as one coroutine. It shows the start page and fetches the txt bundle when the
 * build downloads resources. It then loads localization, static data and purchases, in that order.
 * Last, it waits for menu scene 0 to reach 0.9 progress, fades the start page out and lets the
 * scene activate.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 遊戲啟動：起始頁、下載資源(下載版)、讀取語系與資料表、內購初始化，然後載入主選單。
/// </summary>
public class MyGameBoot : MonoBehaviour
{
    public SceneManagerControl m_SceneManagerControl;
    public MyStaticDataManager m_StaticDataManager;
    public MyInAppPurchaseManager m_IAP;

    void Start()
    {
        StartCoroutine(IBoot());
    }

    IEnumerator IBoot()
    {
        // 啟動用的物件在換場景時保留
        DontDestroyOnLoad(transform.root.gameObject);

        m_SceneManagerControl.FadeinStartPage();

        if (PlayerSaveData.s_PlayerData.IsDownload)
        {
            string[] bundles = new string[] { "txt" };
            // Each yield return StartCoroutine waits for that coroutine to finish, so the progress
            // step and the download step run one after the other.
            yield return StartCoroutine(m_SceneManagerControl.DownloadAssetBundleProgress(bundles));
            yield return StartCoroutine(m_SceneManagerControl.DownloadAssetBundle(bundles));
        }

        m_StaticDataManager.InitLocalization();
        m_StaticDataManager.InitAllStaticData();
        m_IAP.Init();

        AsyncOperation op = m_SceneManagerControl.OnLoadMenuAsync(0);
        // 0.9 is the point where Unity stops an async load that is not yet allowed to activate, so
        // this loop waits for loading to finish before activation.
        while (op.progress < 0.9f)
        {
            yield return null;
        }
        m_SceneManagerControl.FadeOutStartPage();
        op.allowSceneActivation = true;
    }
}
