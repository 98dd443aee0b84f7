/*
 * Holds one unit's survey points in memory and moves them to and from its tab-separated store.
 * Read builds a new instance from a file, and Add, Delete, UpdateSurveyReference and
 * UpdateSurveyDistance change only the in-memory list. Write then rewrites the whole file, so
 * nothing reaches the disk until Write is called. ToLine and FromLine walk the fields in the order
 * of FieldNames, which also forms the header that Read checks. The editing methods find points by
 * the local date, time and reference the survey page shows, using the registry's time zone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENSurveyData
{
    //==============================================================================
    // The survey store of one unit: every survey point read from the unit or
    // imported from a certificate. It is Survey<name>.survey in the data folder,
    // <name> being the unit's serial number without the ':' of the survey list's
    // "XX:NNNN" (the list shows the file name's first two characters, ':' and the
    // rest). It is a UTF-8 text file: the first line names the fields, then one
    // line per point with the fields separated by tabs, in the order of
    // FieldNames. Dates are yyyy-MM-dd and times HH:mm:ss (UTC, as the unit's
    // clock keeps them), numbers are invariant-culture text, LogID is 8 hex
    // digits (the 4 bytes in order), GpsDistance is in metres and the reference
    // (Description) is the last field.
    //==============================================================================
    public class CALVERENSurveyData
    {
        #region Constants
        public const string SurveyFilePrefix = "Survey";
        public const string SurveyFilePostfix = ".survey";
        /// <summary>
        /// On writing, tabs in descriptions become spaces so that this separator splits every line
        /// into exactly FieldNames.Length fields.
        /// </summary>
        private const char Separator = '\t';
        private const string DateTextFormat = "yyyy-MM-dd";
        /// <summary>
        /// The order here is the file's column order, and ToLine and FromLine follow it by
        /// position. Read rejects any file whose header differs from these names joined by tabs, so
        /// adding or reordering a name makes existing stores unreadable.
        /// </summary>
        private static readonly string[] FieldNames =
        {
            "Date", "Time", "RtcUpdate", "MasterMode", "Schema", "LogIndex",
            "OperatingMode", "AccessoryEnabled", "AdditionalData", "FaultFindArrow", "FaultFindPhase", "FaultFindSignal",
            "Temperature", "LocateFrequency", "LogID", "SignalStrength", "Depth", "Current", "CDPhase", "Gain",
            "OverloadWarning", "UserWarnings", "StrikeAlertSounding", "DopStatus", "AudioIndication", "GpsMode", "CdReset",
            "KeyStrokes", "MenuActive", "Bluetooth", "SideStepActive", "Language", "DepthUnits", "PowerSetting", "CompassEnabled",
            "Latitude", "Longitude", "GpsFix", "Satellites", "HorizontalDilution", "Altitude",
            "AcvgMagnitude", "PcmCurrent4Hz", "PcmPhase4Hz", "GpsDistance", "Description"
        };
        #endregion

        /// <summary>
        /// SortByTime replaces this list with a new one, so a list taken from UnitSurveyData before
        /// an Add no longer shows the store afterwards.
        /// </summary>
        private List<UnitSurveyData> mUnitSurveyData = new List<UnitSurveyData>();

        public List<UnitSurveyData> UnitSurveyData
        {
            get { return mUnitSurveyData; }
        }

        #region Files
        //===========================================================================
        // The store of a survey list item ("XX:NNNN") or of a serial number
        //===========================================================================
        public static string FileName(string szSurvey)
        {
            // For example, "AB:1234" becomes <data folder>SurveyAB1234.survey, and the serial
            // number "AB1234" gives the same file. DataFolder already ends in a separator.
            return DataFolder() + SurveyFilePrefix + szSurvey.Replace(Constants.Constants.Colon, string.Empty) + SurveyFilePostfix;
        }

        //===========================================================================
        // The survey list's item of a serial number: its first two characters,
        // ':' and the rest (as the list makes it from the file name)
        //===========================================================================
        public static string SurveyName(string szSerialNumber)
        {
            // A name under three characters, or with the colon already third, comes back
            // unchanged. So "AB:1234" stays as it is, while "AB1234" becomes "AB" + ":" + "1234".
            if (szSerialNumber.Length < 3 || szSerialNumber.Substring(2, 1) == Constants.Constants.Colon)
            {
                return szSerialNumber;
            }
            return szSerialNumber.Substring(0, 2) + Constants.Constants.Colon + szSerialNumber.Substring(2);
        }

        //===========================================================================
        // The survey stores in the data folder (a name of at least two characters)
        //===========================================================================
        public string[] SerialNumberFiles()
        {
            List<string> files = new List<string>();
            try
            {
                string szFolder = DataFolder();
                if (Directory.Exists(szFolder))
                {
                    foreach (string szFile in Directory.GetFiles(szFolder, SurveyFilePrefix + "*" + SurveyFilePostfix))
                    {
                        string szName = Path.GetFileName(szFile);
                        // Only names with at least two characters between prefix and postfix are
                        // kept, which is the 6 + 2 + 7 = 15 of the length test. "SurveyA.survey"
                        // (14 characters) is dropped and "SurveyAB.survey" (15) is kept.
                        if (szName.StartsWith(SurveyFilePrefix) && szName.EndsWith(SurveyFilePostfix) &&
                            szName.Length >= SurveyFilePrefix.Length + 2 + SurveyFilePostfix.Length)
                        {
                            files.Add(szFile);
                        }
                    }
                }
                // On an error the exception is logged and the files gathered until then are
                // returned, possibly unsorted.
                files.Sort(StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENSurveyData.SerialNumberFiles", ex);
            }
            return files.ToArray();
        }

        public int SerialNumberCount()
        {
            // The folder is scanned on every call instead of a count being kept.
            return SerialNumberFiles().Length;
        }

        private static string DataFolder()
        {
            // The folder is read from the registry on every call, so a changed data folder applies
            // to the next file name.
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            return szDataFolder;
        }
        #endregion

        #region Points
        //===========================================================================
        // Add the points that the store does not hold yet (same clock time, record
        // number and position), each with the reference; a point without a valid
        // clock date (a unit without a clock) takes the given date and time (UTC).
        // Returns the number of points added.
        //===========================================================================
        public int Add(List<UnitSurveyData> points, string szDescription, DateTime dateTime)
        {
            int iAdded = 0;
            foreach (UnitSurveyData point in points)
            {
                // A point without a valid date takes both date and time from dateTime as given,
                // with its Kind not looked at, so the caller passes UTC to match the unit's clock.
                if (!point.RtcData.Date.IsValid())
                {
                    point.RtcData.Date = new Date(dateTime);
                    point.RtcData.Time = new Time((byte)dateTime.Hour, (byte)dateTime.Minute, (byte)dateTime.Second);
                }
                // The reference is set before the duplicate test, so a skipped point's object is
                // changed too.
                point.UserData.Description = szDescription;
                // The test runs against the list as it grows, so two equal points in one call are
                // added once. For example, three points of which one is already held return 2.
                if (mUnitSurveyData.Exists(held => SamePoint(held, point)))
                {
                    continue;
                }
                mUnitSurveyData.Add(point);
                iAdded++;
            }
            SortByTime();
            return iAdded;
        }

        //===========================================================================
        // Delete the points of the keys; true when none is left
        //===========================================================================
        public bool Delete(List<Tuple<Date, string, string>> keys)
        {
            foreach (Tuple<Date, string, string> key in keys)
            {
                // RemoveAll takes every point matching the key, so points sharing a time and
                // reference go together; a key that matches nothing does nothing.
                mUnitSurveyData.RemoveAll(point => Matches(point, key));
            }
            // The result is about the whole store, not about whether this call removed anything.
            return mUnitSurveyData.Count == 0;
        }

        //===========================================================================
        // Give the points of the keys a new reference
        //===========================================================================
        public void UpdateSurveyReference(List<Tuple<Date, string, string>> keys, string szReference)
        {
            foreach (Tuple<Date, string, string> key in keys)
            {
                // Keys apply in turn to the current references, so once a point takes szReference,
                // a later key naming its old reference no longer finds it.
                mUnitSurveyData.FindAll(point => Matches(point, key)).ForEach(point => point.UserData.Description = szReference);
            }
        }

        //===========================================================================
        // Keep the GPS distance (metres) worked out for the points of the key
        //===========================================================================
        public void UpdateSurveyDistance(Tuple<Date, string, string> key, double dDistance)
        {
            // Every matching point gets the distance, since a key may not single out one point.
            mUnitSurveyData.FindAll(point => Matches(point, key)).ForEach(point => point.GpsDistance = dDistance);
        }

        //===========================================================================
        // A key as the survey page shows a point: its date and time (HH:mm:ss) in
        // the registry's time zone and its reference
        //===========================================================================
        private static bool Matches(UnitSurveyData point, Tuple<Date, string, string> key)
        {
            string szTimeZone = string.Empty;
            // The zone is read for every point tested, so matching follows whatever zone is stored
            // at that moment.
            CALVERENRegistry.CALVERENRegistry.Instance.GetTimeZone(ref szTimeZone);
            // A point without a valid clock date never matches, so it can't be deleted or updated
            // by key.
            if (!point.RtcData.Date.IsValid())
            {
                return false;
            }
            Date date = new Date();
            Time time = new Time();
            // The stored clock is UTC and the key is local. For example, a point at 23:30:00 UTC
            // in a zone one hour ahead matches a key of the next day with "00:30:00".
            Utilities.Utilities.ConvertUTCtoTZ(point.RtcData.Date, point.RtcData.Time, Utilities.Utilities.GetTimeZoneFromString(szTimeZone), ref date, ref time);
            // The time compares as AsString text, which must equal the key's text exactly.
            return date.Day == key.Item1.Day && date.Month == key.Item1.Month && date.Year == key.Item1.Year &&
                   time.AsString() == key.Item2 && point.UserData.Description == key.Item3;
        }

        private static bool SamePoint(UnitSurveyData a, UnitSurveyData b)
        {
            // Duplicates are judged on the clock date, the time text, LogIndex and exact latitude
            // and longitude; the reference and all other fields play no part.
            return a.RtcData.Date.Day == b.RtcData.Date.Day && a.RtcData.Date.Month == b.RtcData.Date.Month &&
                   a.RtcData.Date.Year == b.RtcData.Date.Year && a.RtcData.Time.AsString() == b.RtcData.Time.AsString() &&
                   a.LogIndex == b.LogIndex && a.GpsData.Latitude == b.GpsData.Latitude && a.GpsData.Longitude == b.GpsData.Longitude;
        }

        private void SortByTime()
        {
            List<UnitSurveyData> sorted = new List<UnitSurveyData>(mUnitSurveyData);
            // List.Sort is not stable, so ties in Ticks are broken by position in the old list,
            // keeping their order. Points without a valid clock get Ticks 0 and sort first.
            sorted.Sort((a, b) => Ticks(a).CompareTo(Ticks(b)) != 0 ? Ticks(a).CompareTo(Ticks(b)) : mUnitSurveyData.IndexOf(a).CompareTo(mUnitSurveyData.IndexOf(b)));
            mUnitSurveyData = sorted;
        }

        private static long Ticks(UnitSurveyData point)
        {
            if (!point.RtcData.Date.IsValid() || !point.RtcData.Time.IsValid())
            {
                return 0;
            }
            // The date's ticks plus the time of day; for example, 12:30:15 adds 43200 + 1800 + 15
            // = 45015 seconds' worth.
            return point.RtcData.Date.ToDateTime().Ticks + new TimeSpan(point.RtcData.Time.Hour, point.RtcData.Time.Minute, point.RtcData.Time.Second).Ticks;
        }
        #endregion

        #region Read and write
        //===========================================================================
        // Read a survey store into a new survey data; false (and no points) when
        // it is missing or can't be read. A line that can't be read is left out.
        //===========================================================================
        public static bool Read(string szFileName, ref CALVERENSurveyData surveyData)
        {
            // The new instance is set before any check, so the caller gets an empty store, not
            // null, even when false comes back.
            surveyData = new CALVERENSurveyData();
            try
            {
                if (!File.Exists(szFileName))
                {
                    return false;
                }
                string[] lines = File.ReadAllLines(szFileName, Encoding.UTF8);
                // An empty file, or a first line that is not exactly FieldNames joined by tabs,
                // gives false with no points.
                if (lines.Length == 0 || lines[0] != string.Join(Separator.ToString(), FieldNames))
                {
                    return false;
                }
                // Data starts on the second line. A blank or malformed line throws in FromLine, is
                // logged with its 1-based number (i + 1) and is skipped, and the later lines are
                // still read.
                for (int i = 1; i < lines.Length; i++)
                {
                    try
                    {
                        surveyData.mUnitSurveyData.Add(FromLine(lines[i]));
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.ExceptionLog.Instance.Write("CALVERENSurveyData.Read " + szFileName + " line " + (i + 1), ex);
                    }
                }
                // This is true even if every data line was skipped.
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENSurveyData.Read " + szFileName, ex);
                return false;
            }
        }

        public void Write(string szFileName)
        {
            try
            {
                // The whole text is built first and written in one call that replaces any existing
                // file; the header is written even for an empty store.
                StringBuilder text = new StringBuilder();
                text.AppendLine(string.Join(Separator.ToString(), FieldNames));
                foreach (UnitSurveyData point in mUnitSurveyData)
                {
                    text.AppendLine(ToLine(point));
                }
                File.WriteAllText(szFileName, text.ToString(), Encoding.UTF8);
            }
            catch (Exception ex)
            {
                // Errors are logged and not thrown, so the caller can't tell that a write failed.
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENSurveyData.Write " + szFileName, ex);
            }
        }

        private static string ToLine(UnitSurveyData p)
        {
            SurveyLocatorData l = p.LocatorData;
            // An invalid date is written as "0000-00-00", which FromLine can't parse and turns
            // back into Date(0, 0, 0).
            string szDate = p.RtcData.Date.IsValid() ? p.RtcData.Date.ToDateTime().ToString(DateTextFormat, CultureInfo.InvariantCulture) : "0000-00-00";
            // These 46 values match FieldNames one for one, with Description last. LogID becomes
            // hex without BitConverter's dashes, so "0A-1B-2C-3D" is written "0A1B2C3D". In the
            // description, tab, CR and LF become spaces so the record stays one line with its
            // field count.
            object[] fields =
            {
                szDate, p.RtcData.Time.AsString(), p.RtcData.GpsRtcUpdate, p.MasterMode, p.Schema, p.LogIndex,
                l.OperatingMode, l.AccessoryEnabled, l.AdditionalData, l.FaultFindArrow, l.FaultFindPhase, l.FaultFindSignal,
                l.Temperature, l.LocateFrequency, BitConverter.ToString(l.LogID).Replace("-", string.Empty), l.SignalStrength, l.Depth, l.Current, l.CDPhase, l.Gain,
                l.OverloadWarning, l.UserWarnings, l.StrikeAlertSounding, l.DopStatus, l.AudioIndication, l.LocatorGpsMode, l.CdReset,
                l.KeyStrokes, l.MenuActive, l.BluetoothEnanbled, l.SideStepActive, l.Language, l.DepthUnits, l.PowerSetting, l.CompassEnabled,
                p.GpsData.Latitude, p.GpsData.Longitude, p.GpsData.GpsFix, p.GpsData.NumberSatellites, p.GpsData.HorizontalDilution, p.GpsData.Altitude,
                p.PcmData.AcvgMagnitude, p.PcmData.PcmCurrent4Hz, p.PcmData.PcmPhase4Hz, p.GpsDistance,
                p.UserData.Description.Replace(Separator, ' ').Replace('\r', ' ').Replace('\n', ' ')
            };
            string[] texts = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                // Floats and doubles use the "R" round-trip format, so float.Parse and
                // double.Parse read back the same value. The other fields go through the invariant
                // culture, so the decimal separator is '.'.
                texts[i] = fields[i] is float ? ((float)fields[i]).ToString("R", CultureInfo.InvariantCulture)
                         : fields[i] is double ? ((double)fields[i]).ToString("R", CultureInfo.InvariantCulture)
                         : Convert.ToString(fields[i], CultureInfo.InvariantCulture);
            }
            return string.Join(Separator.ToString(), texts);
        }

        private static UnitSurveyData FromLine(string szLine)
        {
            // The count check turns a short or long line, such as a blank one, into a
            // FormatException that Read logs.
            string[] f = szLine.Split(Separator);
            if (f.Length != FieldNames.Length)
            {
                throw new FormatException("The line has " + f.Length + " fields, not " + FieldNames.Length);
            }
            int i = 0;
            // u, s and d each parse the field at i and then advance i, so every call below takes
            // the next column. The calls must stay in column order, because one out of place
            // shifts every later field. A field that does not parse throws, and Read then skips
            // the line.
            Func<uint> u = () => uint.Parse(f[i++], CultureInfo.InvariantCulture);
            Func<float> s = () => float.Parse(f[i++], CultureInfo.InvariantCulture);
            Func<double> d = () => double.Parse(f[i++], CultureInfo.InvariantCulture);

            UnitSurveyData p = new UnitSurveyData();
            string szDate = f[i++];
            DateTime date;
            // A date that is not yyyy-MM-dd, such as "0000-00-00", becomes Date(0, 0, 0) instead
            // of failing the line.
            p.RtcData.Date = DateTime.TryParseExact(szDate, DateTextFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? new Date(date) : new Date(0, 0, 0);
            p.RtcData.Time.ConvertStringToTime(f[i++]);
            p.RtcData.GpsRtcUpdate = u();
            p.MasterMode = u();
            p.Schema = u();
            p.LogIndex = u();
            SurveyLocatorData l = p.LocatorData;
            l.OperatingMode = u();
            l.AccessoryEnabled = u();
            l.AdditionalData = u();
            l.FaultFindArrow = u();
            l.FaultFindPhase = s();
            l.FaultFindSignal = s();
            l.Temperature = u();
            l.LocateFrequency = s();
            string szLogID = f[i++];
            // Two hex digits make one byte, so "0A1B2C3D" gives the 4 bytes 0x0A, 0x1B, 0x2C and
            // 0x3D.
            l.LogID = new byte[szLogID.Length / 2];
            for (int b = 0; b < l.LogID.Length; b++)
            {
                l.LogID[b] = byte.Parse(szLogID.Substring(2 * b, 2), NumberStyles.HexNumber);
            }
            l.SignalStrength = s();
            l.Depth = s();
            l.Current = s();
            l.CDPhase = s();
            l.Gain = s();
            l.OverloadWarning = u();
            l.UserWarnings = u();
            l.StrikeAlertSounding = u();
            l.DopStatus = u();
            l.AudioIndication = u();
            l.LocatorGpsMode = u();
            l.CdReset = u();
            l.KeyStrokes = u();
            l.MenuActive = u();
            l.BluetoothEnanbled = u();
            l.SideStepActive = u();
            l.Language = u();
            l.DepthUnits = u();
            l.PowerSetting = u();
            l.CompassEnabled = u();
            p.GpsData.Latitude = d();
            p.GpsData.Longitude = d();
            p.GpsData.GpsFix = u();
            p.GpsData.NumberSatellites = u();
            p.GpsData.HorizontalDilution = s();
            p.GpsData.Altitude = s();
            p.PcmData.AcvgMagnitude = s();
            p.PcmData.PcmCurrent4Hz = s();
            p.PcmData.PcmPhase4Hz = s();
            p.GpsDistance = d();
            // The last field is the reference, kept as text; i has now passed all 46 fields.
            p.UserData.Description = f[i++];
            return p;
        }
        #endregion
    }
}
