using System.Globalization;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A depth as the unit measures it (metres), shown in the chosen format
    //==============================================================================
    public static class Depth
    {
        private const float FeetPerMetre = 3.2808399f;

        //===========================================================================
        // The unit the format shows depths in
        //===========================================================================
        public static string GetUnits(DepthFormat depthFormat)
        {
            return depthFormat == DepthFormat.Imperial ? "ft" : "m";
        }

        //===========================================================================
        // A depth in metres as text in the format (two decimals)
        //===========================================================================
        public static string ConvertToDepthFormat(float fMetres, DepthFormat depthFormat)
        {
            float fValue = depthFormat == DepthFormat.Imperial ? fMetres * FeetPerMetre : fMetres;
            return fValue.ToString("F2", CultureInfo.CurrentCulture);
        }
    }
}
