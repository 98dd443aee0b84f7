/*
 * Keeps the suite's settings as named string values under one registry key of the current user,
 * reached through the single Instance. The getters and setters of the partial class go through
 * GetValue or SetValue, which open the key afresh on every call under one shared lock, so no key
 * handle is held between calls. A missing value becomes the default the getter passes.
 * GetDateFormat and GetDepthFormat also parse the stored text and fall back again when it does not
 * parse.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // Singleton over the suite's settings in HKEY_CURRENT_USER\Software\CALVEREN.
    // Every getter falls back to a working default when the value is not there.
    //==============================================================================
    public partial class CALVERENRegistry
    {
        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER. GetValue only opens it, while SetValue
        /// creates it when it is missing, so the first write is what makes the key.
        /// </summary>
        public const string szKeyPath = @"Software\CALVEREN";

        private static CALVERENRegistry instance = null;
        private static readonly object padlock = new object();

        private CALVERENRegistry()
        {
        }

        public static CALVERENRegistry Instance
        {
            get
            {
                // The lock is taken on every read of Instance, not only the first, so two threads
                // asking at once still share one object.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CALVERENRegistry();
                    }
                    return instance;
                }
            }
        }

        #region Helpers
        // Mono's registry is not safe across threads (a key closed on one thread
        // breaks one open on another), and the program's threads read settings
        // while the screens write them: one access at a time
        private static readonly object registryLock = new object();

        //===========================================================================
        // Read a value; returns false and the default when it can't be read
        //===========================================================================
        private bool GetValue(string szName, string szDefault, ref string szValue)
        {
            // The default is set first so that every early return, including the missing-key and
            // exception paths, leaves it in szValue.
            szValue = szDefault;
            try
            {
                // The lock spans the open, the read and the dispose of the key, so no other thread
                // touches the registry while this key is open.
                lock (registryLock)
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(szKeyPath))
                {
                    // OpenSubKey gives null while nothing has been saved yet, and that is treated
                    // like a missing value.
                    object value = key == null ? null : key.GetValue(szName);
                    if (value == null)
                    {
                        return false;
                    }
                    szValue = value.ToString();
                    return true;
                }
            }
            catch (Exception)
            {
                // Unlike SetValue, a read error is not logged.
                return false;
            }
        }

        private bool SetValue(string szName, string szValue)
        {
            try
            {
                // CreateSubKey opens the key for writing and makes it first if it is not there.
                lock (registryLock)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(szKeyPath))
                {
                    key.SetValue(szName, szValue);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The value's name goes into the log with the error, while the caller sees only
                // false.
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENRegistry.SetValue " + szName, ex);
                return false;
            }
        }
        #endregion

        #region Folders
        //===========================================================================
        // The data folder, always ending in the directory separator
        //===========================================================================
        public bool GetDataFolder(ref string szDataFolder)
        {
            string szDefault = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CALVEREN");
            bool bResult = GetValue("DataFolder", szDefault, ref szDataFolder);
            // The separator is added to stored and default paths alike, so callers can append a
            // file name directly; a stored "...\Data" becomes "...\Data\". bResult still tells
            // whether a stored value was found.
            if (!szDataFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                szDataFolder += Path.DirectorySeparatorChar;
            }
            return bResult;
        }
        #endregion

        #region Formats
        //===========================================================================
        // The date format; by default the day/month/year order of the machine's
        // culture, which Excel reads the exported dates by
        //===========================================================================
        public DateFormat GetDateFormat()
        {
            string szPattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            // For example, "yyyy/MM/dd" gives YearMonthDay, "M/d/yyyy" gives MonthDayYear (M at 0
            // before d at 2), and "dd/MM/yyyy" gives DayMonthYear (M at 3 after d at 0).
            DateFormat defaultFormat = szPattern.StartsWith("y") ? DateFormat.YearMonthDay
                : szPattern.IndexOf('M') < szPattern.IndexOf('d') ? DateFormat.MonthDayYear : DateFormat.DayMonthYear;
            string szFormat = string.Empty;
            GetValue("DateFormat", defaultFormat.ToString(), ref szFormat);
            DateFormat dateFormat;
            // Stored text that Enum.TryParse can't read falls back to the culture's default
            // instead of failing.
            if (!Enum.TryParse(szFormat, out dateFormat))
            {
                dateFormat = defaultFormat;
            }
            return dateFormat;
        }

        //===========================================================================
        // The date format as a DateTime pattern
        //===========================================================================
        public bool GetDateFormat(ref string szDateFormat)
        {
            // This always returns true, because the typed getter never fails and falls back
            // instead.
            szDateFormat = Date.GetPattern(GetDateFormat());
            return true;
        }

        public DepthFormat GetDepthFormat()
        {
            string szFormat = string.Empty;
            // Metric is used both when nothing is stored and when the stored text does not parse.
            GetValue("DepthFormat", DepthFormat.Metric.ToString(), ref szFormat);
            DepthFormat depthFormat;
            if (!Enum.TryParse(szFormat, out depthFormat))
            {
                depthFormat = DepthFormat.Metric;
            }
            return depthFormat;
        }

        //===========================================================================
        // The time zone id, the local zone by default
        //===========================================================================
        public bool GetTimeZone(ref string szTimeZone)
        {
            // The default is TimeZoneInfo.Local.Id, so times show in the machine's zone until a
            // zone is stored.
            return GetValue("TimeZone", TimeZoneInfo.Local.Id, ref szTimeZone);
        }
        #endregion

        #region Device
        //===========================================================================
        // The port on 127.0.0.1 where the unit (or its stand-in) answers
        //===========================================================================
        public bool GetDevicePort(ref string szPort)
        {
            return GetValue("DevicePort", "5750", ref szPort);
        }
        #endregion

        #region Message pad colours
        /// <summary>
        /// Each colour channel is a separate value returned as text, and each channel has its own
        /// default. A caller parses and combines the three channels of a level, so a single stored
        /// channel mixes with the defaults of the other two.
        /// </summary>
        public bool GetMessagePadInformationColourRed(ref string szValue) { return GetValue("MessagePadInformationColourRed", "0", ref szValue); }
        public bool GetMessagePadInformationColourGreen(ref string szValue) { return GetValue("MessagePadInformationColourGreen", "0", ref szValue); }
        public bool GetMessagePadInformationColourBlue(ref string szValue) { return GetValue("MessagePadInformationColourBlue", "0", ref szValue); }
        public bool GetMessagePadWarningColourRed(ref string szValue) { return GetValue("MessagePadWarningColourRed", "255", ref szValue); }
        public bool GetMessagePadWarningColourGreen(ref string szValue) { return GetValue("MessagePadWarningColourGreen", "140", ref szValue); }
        public bool GetMessagePadWarningColourBlue(ref string szValue) { return GetValue("MessagePadWarningColourBlue", "0", ref szValue); }
        public bool GetMessagePadErrorColourRed(ref string szValue) { return GetValue("MessagePadErrorColourRed", "255", ref szValue); }
        public bool GetMessagePadErrorColourGreen(ref string szValue) { return GetValue("MessagePadErrorColourGreen", "0", ref szValue); }
        public bool GetMessagePadErrorColourBlue(ref string szValue) { return GetValue("MessagePadErrorColourBlue", "0", ref szValue); }
        #endregion
    }
}
