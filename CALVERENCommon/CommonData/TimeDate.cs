/*
 * Holds a clock reading as six raw fields that start at zero. Clear resets them, and ToDateTime
 * turns them into a DateTime, mapping any impossible combination to DateTime.MinValue instead of
 * throwing.
 */
using System;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A date and time as the unit's real-time clock gives it
    //==============================================================================
    public class TimeDate
    {
        public ushort Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;

        public TimeDate()
        {
            Clear();
        }

        public void Clear()
        {
            Year = 0;
            Month = 0;
            Day = 0;
            Hour = 0;
            Minute = 0;
            Second = 0;
        }

        //===========================================================================
        // The clock's time; DateTime.MinValue when it holds no valid time
        //===========================================================================
        public DateTime ToDateTime()
        {
            try
            {
                // The DateTime constructor checks every field, including month lengths and leap
                // years, so 2023-02-29 or the all-zero state left by Clear both land in the catch.
                return new DateTime(Year, Month, Day, Hour, Minute, Second);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Callers must compare against DateTime.MinValue to tell an unset or invalid clock
                // from a real time.
                return DateTime.MinValue;
            }
        }
    }
}
