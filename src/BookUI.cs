using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 書本的UI
/// </summary>
/// <remarks>
/// 處理開啟書本的內容顯示，控制每個內容區塊開啟時的顯示
/// </remarks>
public class BookUI : MonoBehaviour 
{
	public CanvasGroup m_thisUI;//整個UI
	public ArmsControlUI m_ArmsControlUI;//武器裝備介面
	public MenuStageInfoUI m_MenuStageInfoUI;//主選單介面
	public CharacterShowcaseUI m_CharacterShowcaseUI;//角色展示介面
	public GameItemBagControlUI m_GameItemBagControlUI;//道具背包介面
	public TaskControlUI m_TaskControlUI;//任務介面

	/// <summary>
	/// 開啟UI書
	/// </summary>
	public void OpenBookPage()
	{
		// Hidden through the CanvasGroup rather than deactivated; alpha, interactable and
		// blocksRaycasts change together so a hidden book takes no clicks.
		m_thisUI.alpha = 1;
		m_thisUI.interactable = true;
		m_thisUI.blocksRaycasts = true;
		// The showcase panel's enable and disable switch the character display, so it follows the
		// book.
		OnCharacterShowcase(true);
	}

	/// <summary>
	/// 關閉UI書
	/// </summary>
	public void CloseBookPage()
	{
		m_thisUI.alpha = 0;
		m_thisUI.interactable = false;
		m_thisUI.blocksRaycasts = false;
		OnCharacterShowcase(false);
	}

	/// <summary>
	/// 角色展示介面開啟關閉
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is open.</param>
	public void OnCharacterShowcase(bool isOn ) 
	{
		m_CharacterShowcaseUI.gameObject.SetActive(isOn);
	}

	/// <summary>
	/// 主選單武器裝備交換
	/// </summary>
	public void OnClickSwitchButton()
	{
		// Flips between the two pages; if neither is active nothing changes, and if both are, the
		// main menu is the one turned off.
		if (m_MenuStageInfoUI.gameObject.activeSelf == true) 
		{
			m_MenuStageInfoUI.gameObject.SetActive(false);
			m_ArmsControlUI.gameObject.SetActive(true);
		}
		else if(m_ArmsControlUI.gameObject.activeSelf == true)
		{
			m_MenuStageInfoUI.gameObject.SetActive(true);
			m_ArmsControlUI.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 道具
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is open.</param>
	public void OnClickBagsButton(bool isOn)
	{
		m_GameItemBagControlUI.gameObject.SetActive(isOn);
	}

	/// <summary>
	/// 任務
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is open.</param>
	public void OnClickTaskButton(bool isOn)
	{
		m_TaskControlUI.gameObject.SetActive(isOn);
	}
}
