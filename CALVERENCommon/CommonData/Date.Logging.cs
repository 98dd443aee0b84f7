using System;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // Date: what the logging code needs of it
    //==============================================================================
    public partial class Date
    {
        //===========================================================================
        // A real calendar date (a record the unit never wrote has day 0)
        //===========================================================================
        public bool IsValid()
        {
            return Year >= 1 && Year <= 9999 && Month >= 1 && Month <= 12 && Day >= 1 && Day <= DateTime.DaysInMonth(Year, Month);
        }
    }
}
