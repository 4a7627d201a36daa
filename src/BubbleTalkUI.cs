/*
 * Shows one line of a scripted talk in a speech bubble. SetContent looks up the drama entry by id,
 * applies the language's font and layout, picks the portrait and returns how long the line should
 * stay up. StartWriter then hands the stored text to the Writer for a letter-by-letter reveal.
 * SetContent has to run first, since StartWriter writes whatever it last stored in m_content.
 * Start caches the Text's own font so that languages without a dedicated font can switch back to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleTalkUI : MonoBehaviour 
{
	public CanvasGroup m_Grouo;//UI透明度
	public Text m_TalkContent;//對話文字
	public Writer TalkWriter;//逐字顯示
	public Image m_Head;//頭像
	public RectTransform m_UITransfrom;//UI位置
	public int Index;//編號

	private string m_content;//等會切割出來的內容
	private Font m_OriginalFont;//原初字型
	/// <summary>
	/// Fixed base seconds added to every line's duration.
	/// </summary>
	private float m_NextDefaultTime = 0.5f;//時間預設加成
	/// <summary>
	/// Seconds per character; SetContent recomputes it from the Writer's speed on each call.
	/// </summary>
	private float m_NextWordTime = 0.06f;//每字時間

	private void Start()
	{
		m_OriginalFont = m_TalkContent.font;
	}

	/// <summary>
	/// 設定這次對話的內容，回傳到下個對話的時間
	/// </summary>
	/// <returns>The content.</returns>
	/// <param name="talkId">對話編號.</param>
	public float SetContent(int talkId)
	{
		m_TalkContent.text = string.Empty;
		m_TalkContent.color = new Color(249.0f/255.0f,249.0f/255.0f,249.0f/255.0f);
		SetTextStyle(PlayerSaveData.s_PlayerData.Language);
		// Runs after SetTextStyle so it uses the new Speed: 100 gives 1/100 + 0.05 = 0.06 s per
		// character, and 50 gives 0.07 s.
		m_NextWordTime = 1 / TalkWriter.Speed + 0.05f;

		m_content = MyLocalization.Get (DramaStaticData.s_DramaMap[talkId].Content);

		// Example: a 20-character English line with AddTime 1 gives 0.5 + 1 + 20 × 0.06 = 2.7
		// seconds.
		float newTime = m_NextDefaultTime + DramaStaticData.s_DramaMap[talkId].AddTime + m_content.Length * m_NextWordTime;

		m_Head.sprite = GetHead(DramaStaticData.s_DramaMap[talkId].Character);

		return newTime;
	}

	public void StartWriter()
	{
		// Style and write mode are reapplied right before writing so the Writer's Mode and font
		// match the current language.
		SetTextStyle(PlayerSaveData.s_PlayerData.Language);
		TalkWriter.StartWrite(m_content);
	}

	private void SetTextStyle(string language)
	{
		// English and any unlisted language share the original font, speed 100, upper-left
		// alignment and a y offset of -1.6. Both Chinese variants use fonts from the fungus
		// manager, speed 50, middle-left alignment and a y offset of 2.
		switch (language) 
		{
			case "English":
				m_TalkContent.fontSize = 16;
				TalkWriter.Speed = 100;
				m_TalkContent.font = m_OriginalFont;
                m_TalkContent.alignment = TextAnchor.UpperLeft;
				m_TalkContent.rectTransform.anchoredPosition = new Vector3 (m_TalkContent.rectTransform.anchoredPosition.x, -1.6f);
			break;
			case "TraditionalChinese":
				m_TalkContent.fontSize = 16;
				TalkWriter.Speed = 50;
				m_TalkContent.font = MyGameEventManager.s_MyGameEventManager.m_MyFungusManager.TraditionalChineseFont;
                m_TalkContent.alignment = TextAnchor.MiddleLeft;
				m_TalkContent.rectTransform.anchoredPosition = new Vector3 (m_TalkContent.rectTransform.anchoredPosition.x, 2f);
			break;
			case "SimplifiedChinese":
				m_TalkContent.fontSize = 16;
				TalkWriter.Speed = 50;
				m_TalkContent.font = MyGameEventManager.s_MyGameEventManager.m_MyFungusManager.SimplifiedChineseFont;
                m_TalkContent.alignment = TextAnchor.MiddleLeft;
				m_TalkContent.rectTransform.anchoredPosition = new Vector3 (m_TalkContent.rectTransform.anchoredPosition.x, 2f);
			break;
			default:
				m_TalkContent.fontSize = 16;
				TalkWriter.Speed = 100;
				m_TalkContent.font = m_OriginalFont;
                m_TalkContent.alignment = TextAnchor.UpperLeft;
				m_TalkContent.rectTransform.anchoredPosition = new Vector3 (m_TalkContent.rectTransform.anchoredPosition.x, -1.6f);
			break;
		}
		// The write mode decides whether Writer reveals the text left to right or splits it into
		// lines and reveals each line from its right end.
		TalkWriter.Mode = MyLocalization.NowWriteMode;
	}

	/// <summary>
	/// 設定它的頭像為哪個角色
	/// </summary>
	/// <returns>The head.</returns>
	/// <param name="character">Character.</param>
	private Sprite GetHead(string character)
	{
		if (character == "1")
			return MyGameTools.GetSprite("Sprite/com_121");
		else if (character == "2")
			return MyGameTools.GetSprite("Sprite/com_122");
		else if (character == "3")
			return MyGameTools.GetSprite("Sprite/com_123");
		else if (character == "4")
			return MyGameTools.GetSprite("Sprite/com_124");
		else if (character == "5")
			return MyGameTools.GetSprite("Sprite/com_125");
		else if (character == "6")
			return MyGameTools.GetSprite("Sprite/com_126");
		else if (character == "7")
			return MyGameTools.GetSprite("Sprite/com_127");
		else if (character == "8")
			return MyGameTools.GetSprite("Sprite/com_128");
		else if (character == "9")
			return MyGameTools.GetSprite("Sprite/com_170");
		else if (character == "10")
			return MyGameTools.GetSprite("Sprite/com_171");
		else if (character == "11")
			return MyGameTools.GetSprite("Sprite/com_180");
		else if (character == "12")
			return MyGameTools.GetSprite("Sprite/com_195");

		// Any character code other than "1" to "12" leaves the portrait with no sprite.
		return null;
	}
}
