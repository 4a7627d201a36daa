using UnityEngine;

/// <summary>
/// 關卡的一個區段（tag: Section），依 m_number 依序開啟。
/// </summary>
public class SectionControl : MonoBehaviour
{
    public int m_number;

    public void SetActive(bool isOn)
    {
        gameObject.SetActive(isOn);
    }
}
