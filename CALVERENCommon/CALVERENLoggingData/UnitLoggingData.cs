using System;
using System.Collections.Generic;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // One record of a unit's data log: the clock, the locator's state, the GPS
    // fix and the PCM readings at that moment, the user's description and the
    // record's number on the unit
    //==============================================================================
    public class UnitLoggingData
    {
        #region Enums
        // The numbers the unit logs, by the names the data viewer shows
        public enum RtcUpdated { No, Yes }
        public enum EMasterMode { Locate, FaultFind, Pcm }
        public enum DisabledEnabled { Disabled, Enabled }
        public enum OperatingMode { Passive, Active, Sonde, FaultFind }
        public enum NoYes { No, Yes }
        public enum Volume { Mute, Low, Medium, High }
        public enum Battery { Empty, Low, Medium, Full }
        public enum SondeLine { Line, Sonde }
        public enum AccessoryType { None, Clamp, Stethoscope, AFrame }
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

        public LoggingRtcData RtcData = new LoggingRtcData();
        public uint MasterMode;
        public LoggingLocatorData LocatorData = new LoggingLocatorData();
        public LoggingGpsData GpsData = new LoggingGpsData();
        public Schema Schema = new Schema(1);
        public LoggingPcmData PcmData = new LoggingPcmData();
        public LoggingUserData UserData = new LoggingUserData();
        public uint logRecordNumber;
    }

    //==============================================================================
    // The layout version of a log record
    //==============================================================================
    public class Schema
    {
        private int mValue;

        public Schema(int value)
        {
            mValue = value;
        }

        public static implicit operator int(Schema schema)
        {
            return schema.mValue;
        }

        public override string ToString()
        {
            return mValue.ToString();
        }
    }

    //==============================================================================
    // The unit's clock (UTC) when the record was logged, and whether GPS had
    // just set it
    //==============================================================================
    public class LoggingRtcData
    {
        public Date Date = new Date(0, 0, 0);
        public Time Time = new Time();
        public uint Update;
    }

    //==============================================================================
    // The locator's readings and settings
    //==============================================================================
    public class LoggingLocatorData
    {
        public uint OperatingMode;
        public uint AccessoryEnabled;
        public uint AdditionalData;
        public uint FaultFindArrow;
        public float FaultFindPhase;
        public float FaultFindSignal;
        public uint Temperature;
        public uint LocateFrequency;
        public byte[] LogID = new byte[4];
        public float SignalStrength;
        public float Depth;
        public float Current;
        public float CDPhase;
        public uint UserWarnings;
        public uint StrikeAlertSounding;
        public uint Gain;
        public uint DopStatus;
        public uint AudioIndication;
        public uint GpsMode;
        public uint CdReset;
        public uint KeyStrokes;
        public uint MenuActive;
        public uint BluetoothEnanbled;
        public uint SideStepActive;
        public uint Language;
        public uint DepthUnits;
        public uint PowerSetting;
        public uint CompassEnabled;

        //===========================================================================
        // The keys pressed during the record: one bit per key of the keypad,
        // shown as the key numbers (bit 0 = key 1) joined with '+'
        //===========================================================================
        public string KeyStrokeString()
        {
            return KeyStrokeString(KeyStrokes);
        }

        public static string KeyStrokeString(uint uKeyStrokes)
        {
            List<string> keys = new List<string>();
            for (int i = 0; i < 32; i++)
            {
                if ((uKeyStrokes & (1u << i)) != 0)
                {
                    keys.Add((i + 1).ToString());
                }
            }
            return string.Join("+", keys.ToArray());
        }
    }

    //==============================================================================
    // The GPS fix
    //==============================================================================
    public class LoggingGpsData
    {
        public double Latitude;
        public double Longitude;
        public uint GPSFix;
        public uint NumberSatellites;
        public float HorizontalDilution;
        public float Altitude;
    }

    //==============================================================================
    // The PCM readings: ACVG magnitude and the 4 Hz current and phase
    //==============================================================================
    public class LoggingPcmData
    {
        public float AcvgMagnitude;
        public float PcmCurrent4Hz;
        public float PcmPhase4Hz;
    }

    //==============================================================================
    // What the user adds to a record: its description (the reference)
    //==============================================================================
    public class LoggingUserData
    {
        public string Description = string.Empty;
    }
}
