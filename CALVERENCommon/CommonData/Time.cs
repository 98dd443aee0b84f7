/*
 * Holds a time of day as three byte fields that callers may set directly, with no range check when
 * they are assigned. ConvertStringToTime in Time.Survey.cs fills the same fields from text and
 * AsString renders them. IsValid is the only place the 0–23 and 0–59 ranges are checked.
 */
using System;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A time of day as the unit's clock logs it
    //==============================================================================
    public partial class Time
    {
        public byte Hour;
        public byte Minute;
        public byte Second;

        /// <summary>
        /// The parameterless form is midnight, 00:00:00.
        /// </summary>
        public Time()
            : this(0, 0, 0)
        {
        }

        public Time(byte hour, byte minute, byte second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        //===========================================================================
        // The time as HH:mm:ss
        //===========================================================================
        public string AsString()
        {
            // Each field is padded to at least two digits, so 7, 5, 3 gives "07:05:03"; a value
            // over 99 prints in full rather than being clipped.
            return string.Format("{0:00}:{1:00}:{2:00}", Hour, Minute, Second);
        }

        //===========================================================================
        // A real time of day
        //===========================================================================
        public bool IsValid()
        {
            // Each field is checked against its own upper bound only. Because bytes cannot be
            // negative, no lower bound is needed.
            return Hour < 24 && Minute < 60 && Second < 60;
        }
    }
}
