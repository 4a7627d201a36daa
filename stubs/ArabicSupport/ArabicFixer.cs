// Stand-in for the ArabicSupport package (ArabicFixer): hands the text back as it is.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Joining Arabic glyphs into their contextual forms would outgrow its two callers
        // (MyLocalization's Arabic and Persian look-ups): the text is returned unchanged.
        public static string Fix(string str)
        {
            return str;
        }
    }
}
