/*
 * Drives the character showcase. Awake registers the manager with the shared MyGameEventManager.
 * Showcase switches the character and the camera on or off together. OnRotateCamera turns the
 * character by Euler deltas, and RandomAnim plays one of the configured clip names.
 */
using UnityEngine;

/// <summary>
/// 角色展示：展示用的角色與攝影機，拖曳旋轉、點一下播隨機動作
/// </summary>
public class MyCharacterShowcaseManager : MonoBehaviour
{
	[Header("展示的角色")]
	public GameObject m_Character;

	[Header("展示用攝影機")]
	public GameObject m_Camera;

	[Header("角色動作")]
	public Animation m_Animation;
	public string[] m_AnimNames;

	private void Awake()
	{
		MyGameEventManager.s_MyGameEventManager.m_MyCharacterShowcaseManager = this;
	}

	/// <summary>
	/// 顯示或隱藏展示角色與攝影機
	/// </summary>
	public void Showcase(bool isShow)
	{
		if (m_Character != null)
			m_Character.SetActive(isShow);

		if (m_Camera != null)
			m_Camera.SetActive(isShow);
	}

	/// <summary>
	/// 轉動展示角色：x 繞 x 軸，y 繞 y 軸（角度）
	/// </summary>
	public void OnRotateCamera(float x, float y)
	{
		if (m_Character == null)
			return;

		Transform tr = m_Character.transform;
		// Multiplying on the right applies the turn in the character's own local axes, and the
		// turns add up: two calls with y=10 leave a 20 degree yaw.
		tr.localRotation = tr.localRotation * Quaternion.Euler(x, y, 0f);
	}

	/// <summary>
	/// 隨機播放一個動作
	/// </summary>
	public void RandomAnim()
	{
		if (m_Animation == null || m_AnimNames == null || m_AnimNames.Length == 0)
			return;

		// Random.Range with int arguments excludes the maximum, so the index stays within
		// 0..Length-1.
		m_Animation.Play(m_AnimNames[Random.Range(0, m_AnimNames.Length)]);
	}
}
