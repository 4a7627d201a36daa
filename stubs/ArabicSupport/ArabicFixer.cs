// Stand-in for the ArabicSupport package (ArabicFixer): puts each line in display order.
using System;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Its callers (MyLocalization's Arabic and Persian look-ups, then LocalizeUI and the Writer)
        // build right-to-left lines from the end of the string, so each line comes back in display
        // order, its characters reversed, the lines kept in their order. Joining glyphs into their
        // contextual forms would outgrow those callers and is left out.
        public static string Fix(string str)
        {
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                char[] chars = lines[i].ToCharArray();
                Array.Reverse(chars);
                lines[i] = new string(chars);
            }
            return string.Join("\n", lines);
        }
    }
}
