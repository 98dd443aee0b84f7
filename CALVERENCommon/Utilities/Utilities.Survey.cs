using System;
using System.IO;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.Utilities
{
    //==============================================================================
    // Utilities: what the survey page needs (time zones, GPS distances, the
    // export's text and the program that opens an exported file)
    //==============================================================================
    public static partial class Utilities
    {
        private const double EarthRadiusMetres = 6371000.0;

        #region Time zones
        //===========================================================================
        // The time zone the registry names, by its id or its display name; the
        // local zone when none has that name
        //===========================================================================
        public static TimeZoneInfo GetTimeZoneFromString(string szTimeZone)
        {
            try
            {
                foreach (TimeZoneInfo timeZoneInfo in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (string.Compare(szTimeZone, timeZoneInfo.Id) == 0 || string.Compare(szTimeZone, timeZoneInfo.DisplayName) == 0)
                    {
                        return timeZoneInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Utilities.GetTimeZoneFromString", ex);
            }
            return TimeZoneInfo.Local;
        }

        //===========================================================================
        // A date and time of one zone in another zone
        //===========================================================================
        public static void ConvertTimeZone(Date date, Time time, TimeZoneInfo fromTimeZone, TimeZoneInfo toTimeZone, ref Date newDate, ref Time newTime)
        {
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, DateTimeKind.Unspecified);
            SetDateTime(TimeZoneInfo.ConvertTime(dateTime, fromTimeZone, toTimeZone), ref newDate, ref newTime);
        }

        //===========================================================================
        // A date and time in UTC (as the unit's clock keeps it) in a time zone
        //===========================================================================
        public static void ConvertUTCtoTZ(Date date, Time time, TimeZoneInfo timeZone, ref Date newDate, ref Time newTime)
        {
            ConvertTimeZone(date, time, TimeZoneInfo.Utc, timeZone, ref newDate, ref newTime);
        }

        private static void SetDateTime(DateTime dateTime, ref Date newDate, ref Time newTime)
        {
            newDate = new Date(dateTime);
            newTime = new Time((byte)dateTime.Hour, (byte)dateTime.Minute, (byte)dateTime.Second);
        }
        #endregion

        #region GPS
        //===========================================================================
        // The great-circle distance in metres between two positions given in
        // degrees of latitude and longitude
        //===========================================================================
        public static double Haversine(double dLatitude1, double dLatitude2, double dLongitude1, double dLongitude2)
        {
            double dLat1 = dLatitude1 * Math.PI / 180.0;
            double dLat2 = dLatitude2 * Math.PI / 180.0;
            double dDeltaLat = dLat2 - dLat1;
            double dDeltaLon = (dLongitude2 - dLongitude1) * Math.PI / 180.0;
            double a = Math.Sin(dDeltaLat / 2) * Math.Sin(dDeltaLat / 2) +
                       Math.Cos(dLat1) * Math.Cos(dLat2) * Math.Sin(dDeltaLon / 2) * Math.Sin(dDeltaLon / 2);
            return EarthRadiusMetres * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
        #endregion

        #region Text and files
        //===========================================================================
        // The text without the given ending (when it ends with it)
        //===========================================================================
        public static string StripEnd(string szText, string szEnd)
        {
            if (!string.IsNullOrEmpty(szText) && !string.IsNullOrEmpty(szEnd) && szText.EndsWith(szEnd))
            {
                return szText.Substring(0, szText.Length - szEnd.Length);
            }
            return szText;
        }

        //===========================================================================
        // The program that opens the file (the shell's association of its type);
        // empty when there is none or the file does not exist, and where there is
        // no Windows shell: mono's Process.Start cannot open a document
        //===========================================================================
        public static string FindExecutable(string szFile)
        {
            try
            {
                if (!File.Exists(szFile))
                {
                    return string.Empty;
                }
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    System.Text.StringBuilder executable = new System.Text.StringBuilder(1024);
                    return FindExecutable(szFile, null, executable) > 32 ? executable.ToString() : string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Utilities.FindExecutable " + szFile, ex);
            }
            return string.Empty;
        }

        [System.Runtime.InteropServices.DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int FindExecutable(string lpFile, string lpDirectory, System.Text.StringBuilder lpResult);
        #endregion
    }
}
