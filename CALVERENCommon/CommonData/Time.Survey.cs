using System;
using System.Globalization;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // Time: what the survey page needs of it
    //==============================================================================
    public partial class Time
    {
        //===========================================================================
        // Set this time from HH:mm:ss text; false if it doesn't parse
        //===========================================================================
        public bool ConvertStringToTime(string szTime)
        {
            DateTime dateTime;
            if (szTime == null || !DateTime.TryParseExact(szTime.Trim(), "H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
            {
                return false;
            }
            Hour = (byte)dateTime.Hour;
            Minute = (byte)dateTime.Minute;
            Second = (byte)dateTime.Second;
            return true;
        }
    }
}
