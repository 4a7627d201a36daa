/*
 * Loads every static CSV table into its class's shared dictionary. Text comes either from a
 * downloaded asset bundle or from Resources, depending on the player's IsDownload setting.
 * InitAllStaticData opens the bundle if needed, clears only the localization map so it reloads,
 * passes each table's text to its InitStaticData, and finally unloads the bundle. InitLocalization
 * loads just the localization table from Resources.
 */
using System;
using UnityEngine;

public class MyStaticDataManager : MonoBehaviour
{
    /// <summary>
    /// Because of the guard in MyLocalization.InitStaticData, this re-applies the language but does
    /// not reload a table that is already filled.
    /// </summary>
    public void InitLocalization()
    {
        TextAsset TextLocalization = Resources.Load("txt/Localization") as TextAsset;
        MyLocalization.InitStaticData(TextLocalization.text);
    }

    /// <summary>
    /// Set only when IsDownload is true, and unloaded at the end of InitAllStaticData.
    /// </summary>
    AssetBundle m_bundle;

    /// <summary>
    /// The callback runs at once, so each table is parsed before the next one loads.
    /// </summary>
    void OnLoadAssetsText(string InName, Action<string> InCallback)
    {
        InCallback(OnLoadResources(InName));
    }

    string OnLoadResources(string InName)
    {
        TextAsset ta;
        if (PlayerSaveData.s_PlayerData.IsDownload)
        {
            ta = m_bundle.LoadAsset(InName) as TextAsset;
        }
        else
        {
            ta = Resources.Load("AssetBundle/txt/" + InName) as TextAsset;
        }
        // A missing asset gives an empty string, and each callback then skips that table.
        return (ta != null)? ta.text:string.Empty;
    }

    public void InitAllStaticData()
    {
        if (PlayerSaveData.s_PlayerData.IsDownload)
        {
            // The bundle must already have been downloaded under this name, since its assetBundle
            // is read here directly.
            var www = DownloadManager.Instance.GetWWW("txt.assetBundle");
            m_bundle = www.assetBundle;
        }

        // Only this map is cleared. The other tables keep their first-loaded data because of their
        // own Count guards.
        MyLocalization.s_LocalizationMap.Clear();

        OnLoadAssetsText("Localization", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    MyLocalization.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("Itemsheet", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    GameItemStaticDate.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("questtable", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    TaskStaticDate.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("skilltable", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    SkillStaticData.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("abilitytable", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    AbilityStaticData.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("stagetable", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    StageStaticData.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("drama", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    DramaStaticData.InitStaticData(str);
                }
            }
        );

        OnLoadAssetsText("valuetable", (string str) =>
            {
                if (!string.IsNullOrEmpty(str))
                {
                    ValueStaticData.InitStaticData(str);
                }
            }
        );
        Debug.Log("初始化所有靜態資料");

        if (PlayerSaveData.s_PlayerData.IsDownload)
        {
            // Unload(true) also frees the loaded TextAssets. Their text has already been parsed
            // into objects by this point.
            m_bundle.Unload(true);
        }
    }
}
