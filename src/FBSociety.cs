using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Facebook 登入/登出（與 MyAPIManager 放在同一個物件上）
/// </summary>
public class FBSociety : MonoBehaviour
{
    private Action m_OnLoginDone;

    /// <summary>
    /// 登入結束後回呼：成功時先記下 FBUserID；取消或失敗記 Log，FBUserID 留空（由呼叫者的失敗流程收尾）
    /// </summary>
    public void Login(Action onDone)
    {
        m_OnLoginDone = onDone;
        if (FB.IsInitialized)
        {
            OnInitComplete();
        }
        else
        {
            FB.Init(OnInitComplete);
        }
    }

    private void OnInitComplete()
    {
        FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, OnLoginResult);
    }

    private void OnLoginResult(ILoginResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("FB login cancelled");
            PlayerSaveData.s_PlayerData.FBUserID = string.Empty;
        }
        else if (!string.IsNullOrEmpty(result.Error) || result.AccessToken == null)
        {
            Debug.LogError("FB login error: " + result.Error);
            PlayerSaveData.s_PlayerData.FBUserID = string.Empty;
        }
        else
        {
            PlayerSaveData.s_PlayerData.FBUserID = result.AccessToken.UserId;
            MyGameTools.ShowLog("FB login: " + result.AccessToken.UserId);
        }

        Action onDone = m_OnLoginDone;
        m_OnLoginDone = null;
        if (onDone != null)
        {
            onDone();
        }
    }

    public void Logout()
    {
        FB.LogOut();
        PlayerSaveData.s_PlayerData.FBUserID = string.Empty;
    }
}
