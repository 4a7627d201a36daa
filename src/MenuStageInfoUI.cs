using UnityEngine;

/// <summary>
/// 主選單介面（書本的關卡資訊頁），由 BookUI 切換顯示。
/// </summary>
public class MenuStageInfoUI : MonoBehaviour
{
}
