/*
 * Builds and holds one survey point. FromRecord copies the clock, locator, GPS and PCM fields of
 * the record the unit sends into the four nested holders. It renames a few fields on the way and
 * unpacks the packed locator word to get the overload flag. The log index comes from the caller,
 * while the user data and GPS distance keep their empty defaults. Clear puts a point back to that
 * empty state with fresh holders, and the fields keep raw uint numbers rather than the enums.
 */
using System;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENSurveyData
{
    //==============================================================================
    // One survey point: the unit's clock (UTC), the locator's state, the GPS fix
    // and the PCM readings when the point was taken, the record's number on the
    // unit, the reference the user gives it (UserData.Description) and the GPS
    // distance the survey page works out for it
    //==============================================================================
    public class UnitSurveyData
    {
        #region Enums
        // The numbers the unit records, by the names the survey page shows
        public enum RtcUpdated { No, Yes }
        /// <summary>
        /// Members count from 0 in order, so a MasterMode of 2 reads as Pcm and 1 as FaultFind.
        /// </summary>
        public enum EMasterMode { Locate, FaultFind, Pcm }
        public enum DisabledEnabled { Disabled, Enabled }
        public enum OperatingMode { Passive, Active, Sonde, FaultFind }
        public enum NoYes { No, Yes }
        public enum Volume { Mute, Low, Medium, High }
        public enum Battery { Empty, Low, Medium, Full }
        public enum SondeLine { Line, Sonde }
        public enum AccessoryType { None, Clamp, Stethoscope, AFrame }
        /// <summary>
        /// The two antenna enums differ only in member 7 (None against PeakArrows); the packed word
        /// holds the antenna mode in three bits, so its values 0 to 7 map exactly onto these eight
        /// members.
        /// </summary>
        public enum AntennaMode { Peak, Null, BroadPeak, PeakNull, Guidance, PeakPlus, Sonde, None }
        public enum AntennaModeBlackBird { Peak, Null, BroadPeak, PeakNull, Guidance, PeakPlus, Sonde, PeakArrows }
        public enum LeftRightArrows { None, Left, Right }
        public enum FaultFindArrow { None, Forward, Back }
        public enum DopStatus { None, Good, Fair, Poor }
        public enum GpsMode { Off, Internal, External }
        public enum BluetoothEnabled { Disabled, Enabled }
        public enum Language { English, French, German, Spanish, Italian, Dutch }
        public enum DepthUnits { Metric, Imperial }
        public enum PowerSetting { Low, Normal, High }
        public enum GpsFix { NoFix, Fix, Differential }
        #endregion

        /// <summary>
        /// The record's position on the unit, taken from the FromRecord argument; Clear sets it to
        /// 0.
        /// </summary>
        public uint LogIndex;
        public uint Schema;
        public uint MasterMode;
        public SurveyRtcData RtcData = new SurveyRtcData();
        public SurveyLocatorData LocatorData = new SurveyLocatorData();
        public SurveyGpsData GpsData = new SurveyGpsData();
        public LoggingPcmData PcmData = new LoggingPcmData();
        public LoggingUserData UserData = new LoggingUserData();
        /// <summary>
        /// Nothing in this class computes it; FromRecord and Clear leave it at 0.
        /// </summary>
        public double GpsDistance;

        /// <summary>
        /// Replaces each nested holder with a new object instead of emptying it in place, so code
        /// still holding the old RtcData, LocatorData or other holders keeps the old values.
        /// </summary>
        public void Clear()
        {
            LogIndex = 0;
            Schema = 0;
            MasterMode = 0;
            RtcData = new SurveyRtcData();
            LocatorData = new SurveyLocatorData();
            GpsData = new SurveyGpsData();
            PcmData = new LoggingPcmData();
            UserData = new LoggingUserData();
            GpsDistance = 0.0;
        }

        //===========================================================================
        // A survey point from the record the unit sends for it: the unit keeps a
        // survey point as it keeps a log record (UnitLoggingReadData)
        //===========================================================================
        public static UnitSurveyData FromRecord(UnitLoggingReadData record, uint uLogIndex)
        {
            // A new point starts with empty holders, and UserData and GpsDistance are not touched
            // below, so they stay at those defaults.
            UnitSurveyData data = new UnitSurveyData();
            data.LogIndex = uLogIndex;
            // Schema is converted through int to uint; in C#'s default unchecked context a
            // negative value would wrap to a large uint instead of failing.
            data.Schema = (uint)(int)record.Schema;
            data.MasterMode = record.MasterMode;
            data.RtcData.Date = record.RtcData.Date;
            data.RtcData.Time = record.RtcData.Time;
            data.RtcData.GpsRtcUpdate = record.RtcData.Update;

            // Short aliases for the copy below; both refer to the live objects, so assignments
            // through to change data.LocatorData itself.
            LoggingLocatorData from = record.LocatorData;
            SurveyLocatorData to = data.LocatorData;
            to.OperatingMode = from.OperatingMode;
            to.AccessoryEnabled = from.AccessoryEnabled;
            to.AdditionalData = from.AdditionalData;
            to.FaultFindArrow = from.FaultFindArrow;
            to.FaultFindPhase = from.FaultFindPhase;
            to.FaultFindSignal = from.FaultFindSignal;
            to.Temperature = from.Temperature;
            to.LocateFrequency = from.LocateFrequency;
            // The record's array is assigned, not its bytes, so the point and the record share one
            // array and the default four-byte array is dropped.
            to.LogID = from.LogID;
            to.SignalStrength = from.SignalStrength;
            to.Depth = from.Depth;
            to.Current = from.Current;
            to.CDPhase = from.CDPhase;
            to.UserWarnings = from.UserWarnings;
            to.StrikeAlertSounding = from.StrikeAlertSounding;
            to.Gain = from.Gain;
            to.DopStatus = from.DopStatus;
            to.AudioIndication = from.AudioIndication;
            to.LocatorGpsMode = from.GpsMode;
            to.CdReset = from.CdReset;
            to.KeyStrokes = from.KeyStrokes;
            to.MenuActive = from.MenuActive;
            to.BluetoothEnanbled = from.BluetoothEnanbled;
            to.SideStepActive = from.SideStepActive;
            to.Language = from.Language;
            to.DepthUnits = from.DepthUnits;
            to.PowerSetting = from.PowerSetting;
            to.CompassEnabled = from.CompassEnabled;
            // The overload warning has no field of its own in the record; it comes from the packed
            // locator word, where ConvertFromStructure places the flag at bit 22, so 0x00400000
            // carries an overload of 1.
            UnitSurveyAdditionalData additionalData = new UnitSurveyAdditionalData();
            additionalData.ConvertToStructure(from.AdditionalData);
            to.OverloadWarning = additionalData.OverloadFlag;

            data.GpsData.Latitude = record.GpsData.Latitude;
            data.GpsData.Longitude = record.GpsData.Longitude;
            data.GpsData.GpsFix = record.GpsData.GPSFix;
            data.GpsData.NumberSatellites = record.GpsData.NumberSatellites;
            data.GpsData.HorizontalDilution = record.GpsData.HorizontalDilution;
            data.GpsData.Altitude = record.GpsData.Altitude;

            // Only these three PCM readings are copied; every other member of PcmData keeps the
            // value a new LoggingPcmData gives it.
            data.PcmData.AcvgMagnitude = record.PcmData.AcvgMagnitude;
            data.PcmData.PcmCurrent4Hz = record.PcmData.PcmCurrent4Hz;
            data.PcmData.PcmPhase4Hz = record.PcmData.PcmPhase4Hz;
            return data;
        }
    }

    //==============================================================================
    // The unit's clock (UTC) when the point was taken and whether GPS had just
    // set it
    //==============================================================================
    public class SurveyRtcData
    {
        /// <summary>
        /// Starts as day, month and year 0 rather than today, which the parameterless Date would
        /// give; Date.IsValid reports this as no real date, and ToDateTime would throw on it.
        /// </summary>
        public Date Date = new Date(0, 0, 0);
        public Time Time = new Time();
        public uint GpsRtcUpdate;
    }

    //==============================================================================
    // The locator's readings (depth in metres, current in amperes, signal
    // strength as a fraction) and settings
    //==============================================================================
    public class SurveyLocatorData
    {
        public float Depth;
        public float Current;
        public float CDPhase;
        public float FaultFindPhase;
        public float FaultFindSignal;
        public float SignalStrength;
        public float Gain;
        public float LocateFrequency;
        public uint AdditionalData;
        public uint LocatorGpsMode;
        public byte[] LogID = new byte[4];
        public uint OperatingMode;
        public uint AccessoryEnabled;
        public uint OverloadWarning;
        public uint FaultFindArrow;
        public uint UserWarnings;
        public uint StrikeAlertSounding;
        public uint Temperature;
        public uint DopStatus;
        public uint AudioIndication;
        public uint CdReset;
        public uint KeyStrokes;
        public uint MenuActive;
        public uint BluetoothEnanbled;
        public uint SideStepActive;
        public uint Language;
        public uint DepthUnits;
        public uint PowerSetting;
        public uint CompassEnabled;

        // The keys pressed, as the log record shows them
        public string KeyStrokeString()
        {
            // Passes the raw KeyStrokes word to the log record's static formatter, so survey
            // points and log records show keys the same way.
            return LoggingLocatorData.KeyStrokeString(KeyStrokes);
        }
    }

    //==============================================================================
    // The GPS fix (degrees, south and west negative; altitude in metres)
    //==============================================================================
    public class SurveyGpsData
    {
        public double Latitude;
        public double Longitude;
        /// <summary>
        /// The fix quality number, read by the GpsFix enum's order: 0 no fix, 1 fix, 2
        /// differential.
        /// </summary>
        public uint GpsFix;
        public uint NumberSatellites;
        public float HorizontalDilution;
        public float Altitude;
    }
}
