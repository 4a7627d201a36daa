using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

/// <summary>
/// 按鈕CD
/// </summary>
[RequireComponent (typeof (ButtonHandler))]
public class ButtonCD : MonoBehaviour
{
	//圖示
	public Image m_imageCD;

	//是否為CD狀態
	private bool m_isCD;
	public bool IsCD
	{
		get { return m_isCD; }
	}
	//CD時間
	public float m_fCDTime = 1.0f;

	private Color originColor = Color.clear;

	// Use this for initialization
	private void Start ()
	{
		InitBtnCD();
	}

	// Update is called once per frame
	private void Update ()
	{
		if (m_isCD == false)
			return;
		if (m_imageCD.type == Image.Type.Filled)
		{
			// Drains from 1 to 0 over m_fCDTime seconds; e.g. 2 s at 60 fps takes about 0.0083 per
			// frame.
			m_imageCD.fillAmount -= 1 / m_fCDTime * Time.deltaTime;

			//時間過後關閉
			if (m_imageCD.fillAmount <= 0)
			{
				m_isCD = false;
				m_imageCD.gameObject.SetActive(false);
			}
		}
		else
		{
			Color tempColor = m_imageCD.color;
			// Other image types fade alpha from the starting color to 0 over the same time.
			tempColor.a -= originColor.a * 1 / m_fCDTime * Time.deltaTime;
			if (tempColor.a <= 0)
			{
				m_isCD = false;
				m_imageCD.gameObject.SetActive(false);
			}
			m_imageCD.color = tempColor;
		}

	}

	/// <summary>
	/// 初始化按鈕
	/// </summary>
	private void InitBtnCD ()
	{
		// Registered under the ButtonHandler's Name; the button registered last under a name counts.
		ButtonCDManager.s_ButtonCDManager.RegisterBtnCD(GetComponent<ButtonHandler>().Name, this);
		m_isCD = false;
		m_imageCD.gameObject.SetActive(false);
		originColor = m_imageCD.color;
	}

	/// <summary>
	/// 開始CD讀秒
	/// </summary>
	public void ActiveCDTime ()
	{
		m_imageCD.gameObject.SetActive(true);
		m_imageCD.fillAmount = 1.0f;
		m_imageCD.color = originColor;
		m_isCD = true;
	}

	public void ActiveCDTime (float time)
	{
		// The new duration stays for later calls without a time.
		m_fCDTime = time;
		ActiveCDTime();
	}

	/// <summary>
	/// 把CD狀態關閉
	/// </summary>
	public void PositiveCDTime ()
	{
		m_imageCD.gameObject.SetActive(false);
		m_imageCD.fillAmount = 0;
		m_isCD = false;
	}
}
