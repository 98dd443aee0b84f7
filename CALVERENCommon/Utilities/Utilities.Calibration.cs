using System;

namespace CALVERENCommon.Utilities
{
    //==============================================================================
    // Utilities: what the list filters need
    //==============================================================================
    public static partial class Utilities
    {
        //===========================================================================
        // Whether the text holds the part, compared the given way
        //===========================================================================
        public static bool Contains(string szText, string szPart, StringComparison comparison)
        {
            return szText != null && szPart != null && szText.IndexOf(szPart, comparison) >= 0;
        }
    }
}
