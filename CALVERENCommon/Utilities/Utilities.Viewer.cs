using System;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.Utilities
{
    //==============================================================================
    // Utilities: what the data viewer needs (a local date and time back to the
    // UTC the unit's clock logs)
    //==============================================================================
    public static partial class Utilities
    {
        #region Time zones
        //===========================================================================
        // A date and time in a time zone in UTC
        //===========================================================================
        public static void ConvertTZtoUTC(Date date, Time time, TimeZoneInfo timeZone, ref Date newDate, ref Time newTime)
        {
            ConvertTimeZone(date, time, timeZone, TimeZoneInfo.Utc, ref newDate, ref newTime);
        }
        #endregion
    }
}
