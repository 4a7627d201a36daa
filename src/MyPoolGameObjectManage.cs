/*
 * Keeps pooled objects as its own children and publishes itself through a static field in Awake.
 * OnCloseAll deactivates each direct child and clears PoolEnabled until something sets it again.
 */
using UnityEngine;

/// <summary>
/// 物件池：池裡的物件放在這個物件底下
/// </summary>
public class MyPoolGameObjectManage : MonoBehaviour
{
    public static MyPoolGameObjectManage s_MyPoolGameObjectManage;

    public bool PoolEnabled = true;

    void Awake()
    {
        s_MyPoolGameObjectManage = this;
    }

    /// <summary>
    /// 關閉池裡所有物件並關閉物件池（載入完成後再開啟）
    /// </summary>
    public void OnCloseAll()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        PoolEnabled = false;
    }
}
