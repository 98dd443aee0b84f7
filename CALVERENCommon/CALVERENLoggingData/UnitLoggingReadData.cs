using System;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // One log record as the unit sends it: one 512-byte sector of uint32 words
    // (little-endian; floats as their IEEE bits, doubles as two words, low word
    // first):
    //   [0] schema, [1] year, [2] month, [3] day, [4] hour, [5] minute,
    //   [6] second (UTC), [7] RTC updated by GPS, [8] master mode,
    //   locator: [9] operating mode, [10] accessory enabled, [11] additional data
    //   (packed, see UnitLoggingAdditionalData), [12] fault-find arrow,
    //   [13] fault-find phase (float), [14] fault-find signal (float),
    //   [15] temperature (0xFFFFFFFF = none), [16] locate frequency (Hz),
    //   [17] log ID (4 ASCII bytes), [18] signal strength (float),
    //   [19] depth (float, m), [20] current (float, A), [21] CD phase (float),
    //   [22] user warnings, [23] strike alert sounding, [24] gain, [25] DOP
    //   status, [26] audio indication, [27] GPS mode, [28] CD reset,
    //   [29] key strokes (one bit per key), [30] menu active, [31] bluetooth,
    //   [32] side-step active, [33] language, [34] depth units, [35] power
    //   setting, [36] compass enabled,
    //   GPS: [37..38] latitude (double), [39..40] longitude (double), [41] fix,
    //   [42] satellites, [43] horizontal dilution (float), [44] altitude (float),
    //   PCM: [45] ACVG magnitude (float), [46] 4 Hz current (float, A),
    //   [47] 4 Hz phase (float),
    //   then zeros, and in the last two bytes (510, 511) the 16-bit sum of the
    //   bytes 0..509. A sector the unit has not written is all zeros (day 0).
    //==============================================================================
    public class UnitLoggingReadData
    {
        private const int ChecksumOffset = 510;

        public LoggingRtcData RtcData = new LoggingRtcData();
        public uint MasterMode;
        public LoggingLocatorData LocatorData = new LoggingLocatorData();
        public LoggingGpsData GpsData = new LoggingGpsData();
        public Schema Schema = new Schema(1);
        public LoggingPcmData PcmData = new LoggingPcmData();
        public uint Checksum;

        public static int Length
        {
            get { return 512; }
        }

        //===========================================================================
        // Decode the record at iOffset of the unit's log bytes; 0 when done,
        // -1 when the bytes end before the record does
        //===========================================================================
        public static int ConvertToRecord(byte[] data, int iOffset, ref UnitLoggingReadData record)
        {
            if (iOffset < 0 || iOffset + Length > data.Length)
            {
                return -1;
            }
            record.Schema = new Schema((int)Word(data, iOffset, 0));
            uint uYear = Word(data, iOffset, 1);
            uint uMonth = Word(data, iOffset, 2);
            uint uDay = Word(data, iOffset, 3);
            record.RtcData.Date = new Date((byte)uDay, (byte)uMonth, (short)uYear);
            record.RtcData.Time = new Time((byte)Word(data, iOffset, 4), (byte)Word(data, iOffset, 5), (byte)Word(data, iOffset, 6));
            record.RtcData.Update = Word(data, iOffset, 7);
            record.MasterMode = Word(data, iOffset, 8);

            LoggingLocatorData locator = record.LocatorData;
            locator.OperatingMode = Word(data, iOffset, 9);
            locator.AccessoryEnabled = Word(data, iOffset, 10);
            locator.AdditionalData = Word(data, iOffset, 11);
            locator.FaultFindArrow = Word(data, iOffset, 12);
            locator.FaultFindPhase = Single(data, iOffset, 13);
            locator.FaultFindSignal = Single(data, iOffset, 14);
            locator.Temperature = Word(data, iOffset, 15);
            locator.LocateFrequency = Word(data, iOffset, 16);
            locator.LogID = new byte[4];
            Array.Copy(data, iOffset + 17 * 4, locator.LogID, 0, 4);
            locator.SignalStrength = Single(data, iOffset, 18);
            locator.Depth = Single(data, iOffset, 19);
            locator.Current = Single(data, iOffset, 20);
            locator.CDPhase = Single(data, iOffset, 21);
            locator.UserWarnings = Word(data, iOffset, 22);
            locator.StrikeAlertSounding = Word(data, iOffset, 23);
            locator.Gain = Word(data, iOffset, 24);
            locator.DopStatus = Word(data, iOffset, 25);
            locator.AudioIndication = Word(data, iOffset, 26);
            locator.GpsMode = Word(data, iOffset, 27);
            locator.CdReset = Word(data, iOffset, 28);
            locator.KeyStrokes = Word(data, iOffset, 29);
            locator.MenuActive = Word(data, iOffset, 30);
            locator.BluetoothEnanbled = Word(data, iOffset, 31);
            locator.SideStepActive = Word(data, iOffset, 32);
            locator.Language = Word(data, iOffset, 33);
            locator.DepthUnits = Word(data, iOffset, 34);
            locator.PowerSetting = Word(data, iOffset, 35);
            locator.CompassEnabled = Word(data, iOffset, 36);

            LoggingGpsData gps = record.GpsData;
            gps.Latitude = BitConverter.ToDouble(data, iOffset + 37 * 4);
            gps.Longitude = BitConverter.ToDouble(data, iOffset + 39 * 4);
            gps.GPSFix = Word(data, iOffset, 41);
            gps.NumberSatellites = Word(data, iOffset, 42);
            gps.HorizontalDilution = Single(data, iOffset, 43);
            gps.Altitude = Single(data, iOffset, 44);

            LoggingPcmData pcm = record.PcmData;
            pcm.AcvgMagnitude = Single(data, iOffset, 45);
            pcm.PcmCurrent4Hz = Single(data, iOffset, 46);
            pcm.PcmPhase4Hz = Single(data, iOffset, 47);

            record.Checksum = BitConverter.ToUInt16(data, iOffset + ChecksumOffset);
            return 0;
        }

        private static uint Word(byte[] data, int iOffset, int iWord)
        {
            return BitConverter.ToUInt32(data, iOffset + iWord * 4);
        }

        private static float Single(byte[] data, int iOffset, int iWord)
        {
            return BitConverter.ToSingle(data, iOffset + iWord * 4);
        }
    }
}
