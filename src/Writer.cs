/*
 * Typewriter effect for a Text: StartWrite prepares the content and FixedUpdate reveals it one
 * step per accumulated unit of Speed. Hidden characters stay in the string inside a transparent
 * color tag, so the text keeps its final layout while it appears. In LTR mode the whole string is
 * revealed from its start. In RTL mode the text is first broken into lines that fit the rect, and
 * each line is revealed from its right end, with finished lines shown above it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 打字機效果
/// </summary>
[RequireComponent(typeof(Text))]
public class Writer : MonoBehaviour 
{
	public WriterMode Mode;
	public float Speed = 50;
	
	private List<string> m_textList = new List<string>();
	private Text m_targetText;
	private float m_writeCount;
	private float m_writeTimer;
	private bool m_isWrite;

	private string m_content;
	private int m_textLength;
	private int m_writeIndex = 0;
	private int m_nowLineIndex = 0;
	/// <summary>
	/// Opening color tag with zero alpha; everything between it and m_writeMaskEnd is drawn
	/// invisible.
	/// </summary>
	private string m_writeMaskStart = "<color=#FFFFFF00>";
	private string m_writeMaskEnd = "</color>";

	/// <summary>
	/// 初始化
	/// </summary>
	private void Awake () 
	{
		m_targetText = GetComponent<Text>();
		// Speed is read only here. With a fixed timestep of 0.02 s and Speed 50, the step is 1.0,
		// giving one character per physics tick.
		m_writeCount = Time.fixedDeltaTime * Speed;
	}

	/// <summary>
	/// 打字更新
	/// </summary>
	private void FixedUpdate () 
	{
		if (!m_isWrite) 	
		{
			return;
		}

		m_writeTimer += m_writeCount;
		// The timer carries remainders, so a step of 2.0 gives two updates per tick and a step of
		// 0.5 gives one update every other tick.
		while(m_writeTimer >= 1)
		{
			WriterUpdate();
			m_writeTimer -= 1;
		}
	}

	/// <summary>
	/// 設定文字顯示
	/// </summary>
	/// <param name="content">Content.</param>
	public void StartWrite (string content) 
	{
		if (Mode == WriterMode.LTR)
		{
			m_content = content;
			m_textLength = content.Length;
			m_content = m_content.Insert(m_textLength,m_writeMaskEnd);
			m_writeIndex = m_textLength;
		}
		else if (Mode == WriterMode.RTL)
		{
			m_textList.Clear();
			m_targetText.alignment = TextAnchor.UpperRight;

            string[] paragraphs = content.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);
            for (int i = 0; i < paragraphs.Length; i++)
            {
                TextGenerator textGenerator = new TextGenerator();
                TextGenerationSettings generationSettings = m_targetText.GetGenerationSettings(new Vector2(m_targetText.rectTransform.rect.width, m_targetText.rectTransform.rect.height));
                textGenerator.Populate(paragraphs[i], generationSettings);

                if (textGenerator.lineCount > 1)
                {
                    var charInfos = textGenerator.GetCharactersArray();
                    int lastIndex = paragraphs[i].Length - 1;
                    int lastLength = 0;
                    float charWidth = 0;
                    // Walks backward from the paragraph's end adding glyph widths and cuts a line
                    // when the sum passes the rect width. Pieces are therefore appended from the
                    // end of the paragraph toward its start.
                    for (int j = lastIndex; j >= 0; j--)
                    {
                        charWidth = charWidth + charInfos[j].charWidth;
                        // A character wider than the rect stays alone on its line.
                        if (charWidth > textGenerator.rectExtents.width && charWidth > charInfos[j].charWidth)
                        {
                            charWidth = 0;
                            j = j + 1;
                            int lastNextCharIndex = j;
                            bool isFind = false;
                            // When the cut falls inside a word, it moves forward to the next space
                            // before the previous cut (or before the paragraph end). Without such
                            // a space, it stays at the first character that fit.
                            if (paragraphs[i][j] != ' ')
                            {
                                if (lastLength == 0)
                                {
                                    for (int k = j; k < paragraphs[i].Length - 1; k++)
                                    {
                                        j = j + 1;
                                        if (paragraphs[i][j] == ' ')
                                        {
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int k = j; k < lastLength - 1; k++)
                                    {
                                        j = j + 1;
                                        if (paragraphs[i][j] == ' ')
                                        {
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }

                                if (!isFind)
                                    j = lastNextCharIndex;
                            }

                            if (lastLength == 0)
                            {
                                m_textList.Add(paragraphs[i].Substring(j));
                                lastLength = j;
                            }
                            else
                            {
                                m_textList.Add(paragraphs[i].Substring(j, lastLength - j));
                                lastLength = j;
                            }
                        }
                    }

                    // The leftover head of the paragraph, or the whole paragraph if no cut was
                    // made, becomes its last piece.
                    if (lastLength != 0)
                        m_textList.Add(paragraphs[i].Substring(0, lastLength));
                    else
                        m_textList.Add(paragraphs[i]);

                }
                else
                {
                    m_textList.Add(paragraphs[i]);
                }
            }
            
			m_nowLineIndex = 0;
			m_content = m_textList[m_nowLineIndex].Insert(0,m_writeMaskStart);
			m_writeIndex = m_textList[m_nowLineIndex].Length + m_writeMaskStart.Length;
		}
		m_writeTimer += m_writeCount;
		m_isWrite = true;
	}

	/// <summary>
	/// 控制哪個語系的顯示
	/// </summary>
	private void WriterUpdate()
	{
		if (Mode == WriterMode.LTR)
		{
			WriterLTR();
		}
		else if (Mode == WriterMode.RTL)
		{
			WriterRTL();
		}
	}

	/// <summary>
	/// 英文的顯示
	/// </summary>
	private void WriterLTR ()
	{
		// Trace for "abc": m_writeIndex runs 2, 1, 0, -1, giving visible prefixes of 1, 2, 3 and
		// (clamped) 3 characters; one more call stops writing.
		if (m_writeIndex <= -1) 
		{
			m_isWrite = false;
			return;
		}
		m_writeIndex--;
		int index = m_textLength - m_writeIndex;

		if (index > m_textLength) 
		{
			index = m_textLength;
		}

		m_targetText.text = m_content.Insert(index,m_writeMaskStart);
	}

	/// <summary>
	/// 中文的顯示
	/// </summary>
	private void WriterRTL ()
	{
		// Needed because FixedUpdate's loop may call this again in the same tick after the last
		// line ends.
		if (!m_isWrite)
			return;

		// Trace for the line "abc" with tag length L: m_writeIndex starts at 3 + L, so the first
		// call hides everything, then "c", "bc" and "abc" appear. Once the index drops below L,
		// the next line starts.
		if (m_writeIndex >= m_writeMaskStart.Length)
		{
			string temp = m_content.Insert(m_writeIndex,m_writeMaskEnd);
			string s = string.Empty;
			for (int i = 0;i < m_nowLineIndex;i++)
			{
				// Lines already finished are rebuilt in full above the current one on each step.
				s += m_textList[i] + System.Environment.NewLine;
			}
			m_targetText.text = s + temp;
			m_writeIndex--;
		}
		else
		{	
			m_nowLineIndex++;
			if(m_nowLineIndex == m_textList.Count)
			{
				m_isWrite = false;
				return;
			}
			m_content = m_textList[m_nowLineIndex].Insert(0,m_writeMaskStart);
			m_writeIndex = m_textList[m_nowLineIndex].Length + m_writeMaskStart.Length;
		}
	}
}
