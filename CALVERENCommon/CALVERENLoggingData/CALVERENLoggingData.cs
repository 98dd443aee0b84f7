/*
 * Loads, extends and saves the tab-separated logging file of one unit. Read builds a fresh
 * instance from a file whose header line must equal FieldNames, and ParseRecord turns each record
 * line into a UnitLoggingData. Write regenerates the whole file from the in-memory list through
 * FormatRecord, so FormatRecord and ParseRecord must keep the same column order. Add skips records
 * whose date, time and record number are already held, and UpdateLogReference stamps a description
 * on the records logged at given moments. Paths are built from the data folder that the registry
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // The logging file of one unit: every record transferred from the unit.
    // It is LOG<serial number><postfix> in the data folder (postfix ".log", or
    // ".pcmlog" for the PCM logs), a UTF-8 text file: the first line names the
    // fields, then one line per record with the fields separated by tabs,
    // in the order of FieldNames. Dates are yyyy-MM-dd and times HH:mm:ss (UTC,
    // as the unit logs them), numbers are invariant-culture text, LogID is 8 hex
    // digits, and the description (the reference) is the last field.
    //==============================================================================
    public class CALVERENLoggingData
    {
        #region Constants
        public const string LogFilePostfix = ".log";
        public const string LogFilePostfixPcm = ".pcmlog";
        private const string FilePrefix = "LOG";
        private const char Separator = '\t';
        private const string DateTextFormat = "yyyy-MM-dd";
        /// <summary>
        /// This order is the column order for FormatRecord and for ParseRecord's indices 0 to 43,
        /// and the joined names form the header that Read checks. Adding, removing or moving a name
        /// means files written before the change fail that check and read as empty.
        /// </summary>
        private static readonly string[] FieldNames =
        {
            "Date", "Time", "RtcUpdate", "MasterMode", "Schema", "RecordNumber",
            "OperatingMode", "AccessoryEnabled", "AdditionalData", "FaultFindArrow", "FaultFindPhase", "FaultFindSignal",
            "Temperature", "LocateFrequency", "LogID", "SignalStrength", "Depth", "Current", "CDPhase",
            "UserWarnings", "StrikeAlertSounding", "Gain", "DopStatus", "AudioIndication", "GpsMode", "CdReset",
            "KeyStrokes", "MenuActive", "Bluetooth", "SideStepActive", "Language", "DepthUnits", "PowerSetting", "CompassEnabled",
            "Latitude", "Longitude", "GpsFix", "Satellites", "HorizontalDilution", "Altitude",
            "AcvgMagnitude", "PcmCurrent4Hz", "PcmPhase4Hz", "Description"
        };
        #endregion

        private List<UnitLoggingData> mUnitLoggingData = new List<UnitLoggingData>();
        /// <summary>
        /// Stays null until the first Add, which builds it from the records held then. After that
        /// it is kept in step with the list only through Add.
        /// </summary>
        private HashSet<string> mRecordKeys = null;

        public CALVERENLoggingData()
        {
        }

        public List<UnitLoggingData> UnitLoggingData
        {
            get { return mUnitLoggingData; }
        }

        #region Files
        //===========================================================================
        // The logging file of a unit, for the locator or the PCM logs
        //===========================================================================
        public static string FileName(string szSerialNumber, bool bIsPcm)
        {
            // For serial number "12345" with bIsPcm true, this gives the data folder followed by
            // "LOG12345.pcmlog".
            return FileName(szSerialNumber, bIsPcm ? LogFilePostfixPcm : LogFilePostfix);
        }

        public static string FileName(string szSerialNumber, string szPostfix)
        {
            // No separator is inserted, so the folder text from the registry is used exactly as
            // given.
            return DataFolder() + FilePrefix + szSerialNumber + szPostfix;
        }

        //===========================================================================
        // The logging files in the data folder, one per unit, for the locator or
        // the PCM logs
        //===========================================================================
        public string[] SerialNumberFiles(bool bIsPcm)
        {
            List<string> files = new List<string>();
            try
            {
                string szPostfix = bIsPcm ? LogFilePostfixPcm : LogFilePostfix;
                string szFolder = DataFolder();
                if (Directory.Exists(szFolder))
                {
                    // The wildcard match is only a first filter. The EndsWith check below keeps
                    // just the names that really end in the postfix, ignoring case.
                    foreach (string szFile in Directory.GetFiles(szFolder, FilePrefix + "*" + szPostfix))
                    {
                        if (szFile.EndsWith(szPostfix, StringComparison.OrdinalIgnoreCase))
                        {
                            files.Add(szFile);
                        }
                    }
                }
                // The files are sorted by their full path, ignoring case. If an exception occurs,
                // the files collected before it are still returned.
                files.Sort(StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENLoggingData.SerialNumberFiles", ex);
            }
            return files.ToArray();
        }

        private static string DataFolder()
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            return szDataFolder;
        }
        #endregion

        #region Read and write
        //===========================================================================
        // Read a logging file into a new logging data; false (and no records) when
        // it is missing or can't be read
        //===========================================================================
        public static bool Read(string szFileName, ref CALVERENLoggingData loggingData)
        {
            // The caller's reference is replaced at once, so every false return leaves it holding
            // an empty instance rather than an older one.
            loggingData = new CALVERENLoggingData();
            try
            {
                if (!File.Exists(szFileName))
                {
                    return false;
                }
                string[] lines = File.ReadAllLines(szFileName, Encoding.UTF8);
                // An empty file, or one with any other header (such as a different column set), is
                // rejected without reading its records.
                if (lines.Length == 0 || lines[0] != string.Join(Separator.ToString(), FieldNames))
                {
                    return false;
                }
                for (int i = 1; i < lines.Length; i++)
                {
                    // Blank lines are skipped rather than parsed.
                    if (lines[i].Length > 0)
                    {
                        // A malformed line makes ParseRecord throw. The catch below then discards
                        // every record read so far, so one bad line leaves the whole file unread.
                        loggingData.mUnitLoggingData.Add(ParseRecord(lines[i]));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENLoggingData.Read " + szFileName, ex);
                loggingData = new CALVERENLoggingData();
                return false;
            }
        }

        public bool Write(string szFileName)
        {
            try
            {
                StringBuilder text = new StringBuilder();
                // The header line comes first, and every line ends with CRLF.
                text.Append(string.Join(Separator.ToString(), FieldNames)).Append("\r\n");
                foreach (UnitLoggingData record in mUnitLoggingData)
                {
                    text.Append(FormatRecord(record)).Append("\r\n");
                }
                // Replaces the whole file, written as UTF-8 without a byte-order mark.
                File.WriteAllText(szFileName, text.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENLoggingData.Write " + szFileName, ex);
                return false;
            }
        }
        #endregion

        #region Records
        //===========================================================================
        // Add a transferred record unless the file holds it already (the same
        // time and record number), so a day transferred again is not doubled
        //===========================================================================
        public void Add(UnitLoggingData record)
        {
            // The key set is built on first use, so records loaded by Read are counted before any
            // new record is checked.
            if (mRecordKeys == null)
            {
                mRecordKeys = new HashSet<string>();
                foreach (UnitLoggingData held in mUnitLoggingData)
                {
                    mRecordKeys.Add(RecordKey(held));
                }
            }
            // HashSet.Add returns false for a key already present, and the record is then dropped
            // rather than doubled.
            if (mRecordKeys.Add(RecordKey(record)))
            {
                mUnitLoggingData.Add(record);
            }
        }

        //===========================================================================
        // Set the description (the reference) of the records logged at the given
        // UTC dates and times (HH:mm:ss)
        //===========================================================================
        public void UpdateLogReference(List<Tuple<Date, string>> references, string szReference)
        {
            HashSet<string> times = new HashSet<string>();
            foreach (Tuple<Date, string> reference in references)
            {
                // Each entry becomes "yyyy-MM-dd" text, a space and Item2. Item2 must match the
                // text of Time.AsString exactly, or no record will match it.
                times.Add(DateText(reference.Item1) + " " + reference.Item2);
            }
            foreach (UnitLoggingData record in mUnitLoggingData)
            {
                // Every record logged at a matching second gets the reference, whatever its record
                // number.
                if (times.Contains(DateText(record.RtcData.Date) + " " + record.RtcData.Time.AsString()))
                {
                    record.UserData.Description = szReference;
                }
            }
        }

        private static string RecordKey(UnitLoggingData record)
        {
            // The record number is part of the key, so two records logged in the same second are
            // both kept. The key has the form "yyyy-MM-dd HH:mm:ss n".
            return DateText(record.RtcData.Date) + " " + record.RtcData.Time.AsString() + " " + record.logRecordNumber;
        }

        private static string DateText(Date date)
        {
            // Year, month and day are zero-padded to the same shape as DateTextFormat, so
            // ParseExact reads them back.
            return string.Format("{0:0000}-{1:00}-{2:00}", date.Year, date.Month, date.Day);
        }

        private static string FormatRecord(UnitLoggingData record)
        {
            LoggingLocatorData locator = record.LocatorData;
            LoggingGpsData gps = record.GpsData;
            LoggingPcmData pcm = record.PcmData;
            // The values are listed in FieldNames order, and the description is last.
            object[] fields =
            {
                DateText(record.RtcData.Date), record.RtcData.Time.AsString(), record.RtcData.Update, record.MasterMode, (int)record.Schema, record.logRecordNumber,
                locator.OperatingMode, locator.AccessoryEnabled, locator.AdditionalData, locator.FaultFindArrow, Number(locator.FaultFindPhase), Number(locator.FaultFindSignal),
                locator.Temperature, locator.LocateFrequency, BitConverter.ToString(locator.LogID).Replace("-", string.Empty), Number(locator.SignalStrength),
                Number(locator.Depth), Number(locator.Current), Number(locator.CDPhase),
                locator.UserWarnings, locator.StrikeAlertSounding, locator.Gain, locator.DopStatus, locator.AudioIndication, locator.GpsMode, locator.CdReset,
                locator.KeyStrokes, locator.MenuActive, locator.BluetoothEnanbled, locator.SideStepActive, locator.Language, locator.DepthUnits, locator.PowerSetting, locator.CompassEnabled,
                gps.Latitude.ToString("R", CultureInfo.InvariantCulture), gps.Longitude.ToString("R", CultureInfo.InvariantCulture), gps.GPSFix, gps.NumberSatellites,
                Number(gps.HorizontalDilution), Number(gps.Altitude),
                Number(pcm.AcvgMagnitude), Number(pcm.PcmCurrent4Hz), Number(pcm.PcmPhase4Hz), record.UserData.Description
            };
            // Each value is converted with the invariant culture, so numbers never get local
            // separators, and Schema prints through its ToString.
            string[] text = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                text[i] = Convert.ToString(fields[i], CultureInfo.InvariantCulture);
            }
            return string.Join(Separator.ToString(), text);
        }

        private static UnitLoggingData ParseRecord(string szLine)
        {
            // The split is capped at the field count, so the last field (the description) keeps
            // any tabs after it. A line with fewer fields fails the count check below.
            string[] f = szLine.Split(new char[] { Separator }, FieldNames.Length);
            if (f.Length != FieldNames.Length)
            {
                throw new FormatException("A logging record has " + f.Length + " fields: " + szLine);
            }
            UnitLoggingData record = new UnitLoggingData();
            // The date must be exactly yyyy-MM-dd, or ParseExact throws.
            DateTime date = DateTime.ParseExact(f[0], DateTextFormat, CultureInfo.InvariantCulture);
            record.RtcData.Date = new Date(date);
            // The time is read as three colon-separated parts. Fewer than three parts, or a value
            // above 255, throws.
            string[] time = f[1].Split(':');
            record.RtcData.Time = new Time(byte.Parse(time[0]), byte.Parse(time[1]), byte.Parse(time[2]));
            record.RtcData.Update = U(f[2]);
            record.MasterMode = U(f[3]);
            record.Schema = new Schema(int.Parse(f[4], CultureInfo.InvariantCulture));
            record.logRecordNumber = U(f[5]);

            LoggingLocatorData locator = record.LocatorData;
            locator.OperatingMode = U(f[6]);
            locator.AccessoryEnabled = U(f[7]);
            locator.AdditionalData = U(f[8]);
            locator.FaultFindArrow = U(f[9]);
            locator.FaultFindPhase = F(f[10]);
            locator.FaultFindSignal = F(f[11]);
            locator.Temperature = U(f[12]);
            locator.LocateFrequency = U(f[13]);
            // The array length comes from the hex text, two digits per byte. For example,
            // "0A1B2C3D" becomes 4 bytes, the inverse of the BitConverter text with its dashes
            // removed.
            locator.LogID = new byte[f[14].Length / 2];
            for (int i = 0; i < locator.LogID.Length; i++)
            {
                locator.LogID[i] = byte.Parse(f[14].Substring(2 * i, 2), NumberStyles.HexNumber);
            }
            locator.SignalStrength = F(f[15]);
            locator.Depth = F(f[16]);
            locator.Current = F(f[17]);
            locator.CDPhase = F(f[18]);
            locator.UserWarnings = U(f[19]);
            locator.StrikeAlertSounding = U(f[20]);
            locator.Gain = U(f[21]);
            locator.DopStatus = U(f[22]);
            locator.AudioIndication = U(f[23]);
            locator.GpsMode = U(f[24]);
            locator.CdReset = U(f[25]);
            locator.KeyStrokes = U(f[26]);
            locator.MenuActive = U(f[27]);
            locator.BluetoothEnanbled = U(f[28]);
            locator.SideStepActive = U(f[29]);
            locator.Language = U(f[30]);
            locator.DepthUnits = U(f[31]);
            locator.PowerSetting = U(f[32]);
            locator.CompassEnabled = U(f[33]);

            LoggingGpsData gps = record.GpsData;
            // Latitude and longitude are written with "R", so parsing them with the invariant
            // culture gives back the same double.
            gps.Latitude = double.Parse(f[34], CultureInfo.InvariantCulture);
            gps.Longitude = double.Parse(f[35], CultureInfo.InvariantCulture);
            gps.GPSFix = U(f[36]);
            gps.NumberSatellites = U(f[37]);
            gps.HorizontalDilution = F(f[38]);
            gps.Altitude = F(f[39]);

            LoggingPcmData pcm = record.PcmData;
            pcm.AcvgMagnitude = F(f[40]);
            pcm.PcmCurrent4Hz = F(f[41]);
            pcm.PcmPhase4Hz = F(f[42]);
            record.UserData.Description = f[43];
            return record;
        }

        /// <summary>
        /// The "R" round-trip format means F parses back the exact float that was written.
        /// </summary>
        private static string Number(float fValue)
        {
            return fValue.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Throws on negative, fractional or non-numeric text. Read catches the exception and
        /// treats the file as unreadable.
        /// </summary>
        private static uint U(string szValue)
        {
            return uint.Parse(szValue, CultureInfo.InvariantCulture);
        }

        private static float F(string szValue)
        {
            return float.Parse(szValue, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
