/*
 * Keeps a calendar date as separate day, month and year and turns it into and out of text. Both
 * directions use the pattern GetPattern picks for the format, together with the invariant culture,
 * so text written in a format parses back in that format. The fields are stored without checks, so
 * a date can be turned into text only when it is a real one.
 */
using System;
using System.Globalization;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A calendar date that converts to and from the suite's date formats
    //==============================================================================
    public partial class Date
    {
        public byte Day;
        public byte Month;
        public short Year;

        public Date()
            : this(DateTime.Today)
        {
        }

        /// <summary>
        /// Takes the numbers as given, so an all-zero date can be made; ToDateTime throws
        /// ArgumentOutOfRangeException on it.
        /// </summary>
        public Date(byte day, byte month, short year)
        {
            Day = day;
            Month = month;
            Year = year;
        }

        public Date(DateTime dateTime)
        {
            Day = (byte)dateTime.Day;
            Month = (byte)dateTime.Month;
            Year = (short)dateTime.Year;
        }

        //===========================================================================
        // The DateTime pattern of a date format
        //===========================================================================
        public static string GetPattern(DateFormat dateFormat)
        {
            switch (dateFormat)
            {
                case DateFormat.MonthDayYear:
                    return "MM/dd/yyyy";
                case DateFormat.YearMonthDay:
                    return "yyyy/MM/dd";
                case DateFormat.DDMMMYYYY:
                    return "ddMMMyyyy";
                case DateFormat.ddMMMyy:
                    return "ddMMMyy";
                // Any format not listed, day-first included, gets the day/month/year pattern.
                default:
                    return "dd/MM/yyyy";
            }
        }

        public DateTime ToDateTime()
        {
            return new DateTime(Year, Month, Day);
        }

        public string ConvertDateToString(DateFormat dateFormat)
        {
            // The invariant culture keeps the slash as written and the month abbreviations in
            // English, whatever the machine's culture.
            return ToDateTime().ToString(GetPattern(dateFormat), CultureInfo.InvariantCulture);
        }

        //===========================================================================
        // Set this date from text in the given format; false if it doesn't parse
        //===========================================================================
        public bool ConvertStringToDate(string szDate, DateFormat dateFormat)
        {
            DateTime dateTime;
            // The text is trimmed because an exact parse with no styles rejects surrounding
            // spaces; null text throws here. On failure the fields keep their old values.
            if (!DateTime.TryParseExact(szDate.Trim(), GetPattern(dateFormat), CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
            {
                return false;
            }
            Day = (byte)dateTime.Day;
            Month = (byte)dateTime.Month;
            Year = (short)dateTime.Year;
            return true;
        }
    }
}
