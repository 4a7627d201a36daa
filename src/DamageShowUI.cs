/*
 * Floating combat number: StartDamageShow sets rotation and position, styles the text, fades its
 * alpha to 0 over one second after a 0.75 second delay, and plays the DamageShowAnim clip. The
 * DamageData overload colors the text by side and enlarges critical hits with their own font. The
 * int overload shows a green number in the default style.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 傷害顯示
/// </summary>
public class DamageShowUI : MonoBehaviour 
{
	public Text m_DamageText;
	public RectTransform m_TextTran;
	public RectTransform m_ThisTran;
	public Animation m_anim;
	public Font m_Default,m_Crit;

	public void StartDamageShow ( DamageData damagedata, Vector3 Pos,Quaternion rot,int i , bool isEnemy)
	{
		transform.rotation = rot;
		// Each step of i lifts the number 0.5 units, so i = 2 places it 1.0 above Pos.
		m_ThisTran.anchoredPosition3D = new Vector3(Pos.x,Pos.y + 0.5f * i,Pos.z);
		m_DamageText.color = isEnemy ? Color.white : Color.red;
		m_DamageText.fontSize =  damagedata.isCrit ?  26 : 20;
		m_DamageText.font =  damagedata.isCrit ?  m_Crit : m_Default;
		m_DamageText.text = damagedata.damage.ToString();
		LeanTween.textAlpha(m_TextTran,0 , 1f).setDelay(0.75f);
		m_anim.Play("DamageShowAnim");
	}

	public void StartDamageShow ( int damage, Vector3 Pos,Quaternion rot,int i )
	{
		transform.rotation = rot;
		m_ThisTran.anchoredPosition3D = new Vector3(Pos.x,Pos.y + 0.5f * i,Pos.z);
		m_DamageText.color = Color.green;
		m_DamageText.fontSize = 20;
		m_DamageText.font = m_Default;
		m_DamageText.text = damage.ToString();
		LeanTween.textAlpha(m_TextTran,0 , 1f).setDelay(0.75f);
		m_anim.Play("DamageShowAnim");
	}
}
///傷害資料
public class DamageData
{
	public int damage;
	public bool isCrit;
	public DamageData (int d, bool iscrit)
	{
		damage = d;
		isCrit = iscrit;
	}
}
