/*
 * Fills a Text component with the localized string for key, and keeps its font and alignment in
 * step with the current language. Awake caches the Text together with its original font and
 * alignment. Start registers this component with MyLocalization, then applies the font, the
 * alignment and the text; OnDestroy removes the registration. For right-to-left writing, SetText
 * rewraps each line itself. It uses TextGenerator to measure glyph widths, cuts the line from its
 * end into pieces that fit the rect width, and stacks those pieces so that the end of the string
 * is on the top row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeUI : MonoBehaviour
{
    public int key;

    private Text m_theText;
    private Font m_OriginalFont;
    private TextAnchor m_OriginalTextAnchor;

    private bool IsFitterSize = false;

    public Text theText
    {
        get
        {
            return m_theText;
        }
    }

    void Awake()
    {
        GetTextComponent();
        // This is checked once in Awake, and it decides whether rect size changes should rebuild
        // the text.
        IsFitterSize = (GetComponent<ContentSizeFitter>() != null);
    }

    void Start()
    {
        RegisterLocalizeUI();
        OnSetFont();
        OnSetAlignment();
        OnLocalize();
    }
    private void GetTextComponent()
    {
        m_theText = GetComponent<Text>();
        m_OriginalFont = m_theText.font;
        m_OriginalTextAnchor = m_theText.alignment;
    }

    public void SetKey(int k)
    {
        key = k;
        OnLocalize();
    }
    public void OnLocalize()
    {
        // A key of 0 means no localized text, so SetKey(0) leaves the current text unchanged.
        if (key != 0)
        {
            if (m_theText == null)
            {
                m_theText = GetComponent<Text>();
                SetText();
            }
            else
            {
                SetText();
            }

        }
    }

    /// <summary>
    /// Unity calls this when the rect's size changes. The right-to-left wrapping depends on the
    /// rect width, so the text is rebuilt, but only when a ContentSizeFitter is present.
    /// </summary>
    private void OnRectTransformDimensionsChange()
    {
        if (IsFitterSize)
        {
            OnLocalize();
        }
    }

    private void SetText()
    {
        if (MyLocalization.NowWriteMode == WriterMode.RTL)
        {
            string mystring = MyLocalization.Get(key);
            string[] mysplit = new string[] { System.Environment.NewLine };
            // Lines are split only on Environment.NewLine, so text that uses a different line
            // ending stays as a single line here.
            string[] lines = mystring.Split(mysplit, System.StringSplitOptions.None);
            var datalist = new System.Collections.Generic.List<string>();

            for (int k = 0; k < lines.Length; k++)
            {
                var list = new System.Collections.Generic.List<string>();
                TextGenerator textGen = new TextGenerator();

                // The generator is given the rect's current size, so whether a line wraps and the
                // glyph widths below match what the Text would draw.
                var setting = m_theText.GetGenerationSettings(new Vector2(m_theText.rectTransform.rect.width, m_theText.rectTransform.rect.height));

                textGen.Populate(lines[k], setting);
                // Only lines that the generator would wrap are rebuilt; a line that fits on one
                // row is kept as it is.
                if (textGen.lineCount > 1)
                {
                    var chars = textGen.GetCharactersArray();
                    int c = chars.Length - 2;
                    int point = 0;
                    float charwidth = 0;

                    // 由於最後一個跟倒數第二都長的一樣 固從倒數第三開始
                    for (; c >= 0; c--)
                    {
                        //累加此行寬
                        charwidth += chars[c].charWidth;
                        // A character wider than the rect stays alone on its line.
                        if (charwidth > textGen.rectExtents.width && charwidth > chars[c].charWidth)
                        {
                            //讓他切換新的一行
                            charwidth = 0;
                            //使用該行的最後一個字 c++會重覆
                            c++;

                            // The width-based break point is saved so that it can be restored when
                            // no space is found further along.
                            int breakIndex = c;
                            // 換新的一行 如果剛好前差一格不是空格 往下一行繼續 如果是空格 就往上加一換到下一行 如果找不到空格就整行往下移
                            bool isHaveBlank = false;
                            if (lines[k][c] != ' ')
                            {
                                if (point == 0)
                                {
                                    // When point is 0 no piece has been cut yet, so the search may
                                    // run to the end of the line; otherwise it stops before the
                                    // previous cut at point.
                                    for (int c3 = c; c3 < lines[k].Length - 1; c3++)
                                    {
                                        c++;
                                        if (lines[k][c] == ' ')
                                        {
                                            isHaveBlank = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int c4 = c; c4 < (point - 1); c4++)
                                    {
                                        c++;
                                        if (lines[k][c] == ' ')
                                        {
                                            isHaveBlank = true;
                                            break;
                                        }
                                    }
                                }


                                // With no space in range, the break stays at the width limit, and
                                // the word is split across the two rows.
                                if (isHaveBlank == false)
                                {
                                    c = breakIndex;
                                }
                            }


                            //第一次回圈為最後一行
                            if (point == 0)
                            {
                                // The first cut takes everything from the break to the end of the
                                // line, so list[0] is always the tail of the string.
                                list.Add(lines[k].Substring(c));
                                point = c;
                            }
                            else
                            {
                                list.Add(lines[k].Substring(c, point - c));
                                point = c;
                            }
                        }

                    }
                    // Whatever lies before the last cut becomes the final piece. If no cut was
                    // made because the summed widths never passed the rect width, the whole line
                    // is used unchanged.
                    if (point != 0)
                    {
                        list.Add(lines[k].Substring(0, point));
                    }
                    else
                    {
                        list.Add(lines[k]);
                    }
                    string newline = string.Empty;
                    // Pieces are joined in the order they were cut, so the rows from top to bottom
                    // run from the end of the line to its start.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i != list.Count - 1)
                        {
                            newline += list[i] + System.Environment.NewLine;
                        }
                        else
                        {
                            newline = newline + list[i];
                        }
                    }

                    datalist.Add(newline);

                }
                else
                {
                    datalist.Add(lines[k]);
                }

            }

            // The rebuilt lines are joined again with Environment.NewLine, in their original
            // order.
            string data = string.Empty;

            for (int j = 0; j < datalist.Count; j++)
            {
                if (j != datalist.Count - 1)
                {
                    data += datalist[j] + System.Environment.NewLine;
                }
                else
                {
                    data = data + datalist[j];
                }

            }


            m_theText.text = data;


        }
        else
        {
            // In left-to-right mode the localized string is used unchanged, and Unity's own
            // wrapping applies.
            m_theText.text = MyLocalization.Get(key);
        }


    }


    public void OnSetFont()
    {
        // English and any other language not listed restore the font cached in Awake. The two
        // Chinese languages take their font from m_MyFungusManager when it exists; otherwise the
        // font is left as it is.
        switch (PlayerSaveData.s_PlayerData.Language)
        {
            case "English":
                if (m_OriginalFont != null)
                {
                    m_theText.font = m_OriginalFont;
                }
                break;
            case "TraditionalChinese":
                if (MyGameEventManager.s_MyGameEventManager.m_MyFungusManager != null)
                {
                    m_theText.font = MyGameEventManager.s_MyGameEventManager.m_MyFungusManager.TraditionalChineseFont;
                }
                break;
            case "SimplifiedChinese":
                if (MyGameEventManager.s_MyGameEventManager.m_MyFungusManager != null)
                {
                    m_theText.font = MyGameEventManager.s_MyGameEventManager.m_MyFungusManager.SimplifiedChineseFont;
                }
                break;
            default:
                if (m_OriginalFont != null)
                {
                    m_theText.font = m_OriginalFont;
                }
                break;
        }
    }
    public void OnSetAlignment()
    {
        if (MyLocalization.NowWriteMode == WriterMode.RTL)
        {
            // GetTextAnchor receives the current alignment, so a repeated call starts from the
            // anchor it already converted. Switching back to left-to-right restores the value
            // cached in Awake.
            m_theText.alignment = MyLocalization.GetTextAnchor(m_theText.alignment);
        }
        else
        {
            m_theText.alignment = m_OriginalTextAnchor;
        }
    }

    private void RegisterLocalizeUI()
    {
        MyLocalization.AddLocalizeUI(this);
    }

    private void OnDestroy()
    {
        MyLocalization.RemoveLocalizeUI(this);
    }

}
