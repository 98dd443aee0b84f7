using System;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // Date: what the calibration page needs of it
    //==============================================================================
    public partial class Date
    {
        //===========================================================================
        // The date in the text, shown in another format; text that is not a date
        // in the first format is given back as it is
        //===========================================================================
        public static string ConvertStringDateFormat(string szDate, DateFormat fromFormat, DateFormat toFormat)
        {
            Date date = new Date();
            if (szDate == null || !date.ConvertStringToDate(szDate, fromFormat))
            {
                return szDate;
            }
            return date.ConvertDateToString(toFormat);
        }
    }
}
