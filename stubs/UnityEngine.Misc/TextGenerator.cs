// Stand-in for the Unity engine (UnityEngine): text layout — TextAnchor, TextGenerationSettings, UICharInfo, TextGenerator.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
    }

    public struct UICharInfo
    {
        public float charWidth;
    }

    // Fixed-width metrics: every character is fontSize * 0.5 wide, a newline 0 wide. Lines wrap at
    // generationExtents.x after the last space of the line where there is one, else inside the word;
    // spaces never start a line.
    public class TextGenerator
    {
        private readonly List<UICharInfo> m_Chars = new List<UICharInfo>();
        private int m_LineCount;
        private Rect m_RectExtents;

        public int lineCount { get { return m_LineCount; } }

        public Rect rectExtents { get { return m_RectExtents; } }

        public UICharInfo[] GetCharactersArray()
        {
            return m_Chars.ToArray();
        }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            if (str == null) str = string.Empty;
            float charW = settings.fontSize * 0.5f;
            float maxW = settings.generationExtents.x;

            UICharInfo[] chars = new UICharInfo[str.Length];
            int line = 0;
            int lineStart = 0;      // index of the first character of the current line
            int lastSpace = -1;     // last space on the current line
            float x = 0f;

            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\n')
                {
                    chars[i].charWidth = 0f;
                    line++;
                    x = 0f;
                    lineStart = i + 1;
                    lastSpace = -1;
                    continue;
                }
                if (c != ' ' && x > 0f && x + charW > maxW)
                {
                    line++;
                    x = 0f;
                    // Carry the part of the word after the last space to the new line.
                    int from = lastSpace >= lineStart ? lastSpace + 1 : i;
                    for (int j = from; j < i; j++)
                    {
                        x += chars[j].charWidth;
                    }
                    lineStart = from;
                    lastSpace = -1;
                }
                chars[i].charWidth = charW;
                x += charW;
                if (c == ' ') lastSpace = i;
            }

            m_Chars.Clear();
            m_Chars.AddRange(chars);
            // The end entry is shaped like the last character, as Unity's closing entry is.
            m_Chars.Add(chars.Length > 0 ? chars[chars.Length - 1] : new UICharInfo());
            m_LineCount = line + 1;
            m_RectExtents = new Rect(0f, 0f, settings.generationExtents.x, settings.generationExtents.y);
            return true;
        }
    }
}
