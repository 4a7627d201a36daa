using UnityEngine;

/// <summary>
/// 頁面打開時要先選中的選項（搖桿/鍵盤操作用）
/// </summary>
public class FirstOptionTool : MonoBehaviour
{
    public GameObject firstOption;
}
