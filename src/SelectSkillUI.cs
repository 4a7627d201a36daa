/*
 * Maps 1-based skill slots onto the serialized ButtonHandler array and reports a slot's virtual
 * button name. It returns an empty string when the slot is out of range, unset, inactive or
 * unnamed.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// 技能按鈕欄（第 1~3 格）。
/// </summary>
public class SelectSkillUI : MonoBehaviour
{
    [SerializeField]
    private ButtonHandler[] m_SkillButtons;

    /// <summary>
    /// 第 slot 格技能按鈕的虛擬按鈕名稱；該格沒有技能時為 string.Empty。
    /// </summary>
    public string GetSkillBtnHandlerName(int slot)
    {
        // Slot 1 reads index 0, and slot 0 falls out of range.
        int index = slot - 1;
        if (m_SkillButtons == null || index < 0 || index >= m_SkillButtons.Length)
        {
            return string.Empty;
        }
        ButtonHandler btn = m_SkillButtons[index];
        // activeSelf ignores the parents, so a button under an inactive parent still counts.
        if (btn == null || !btn.gameObject.activeSelf)
        {
            return string.Empty;
        }
        return string.IsNullOrEmpty(btn.Name) ? string.Empty : btn.Name;
    }
}
