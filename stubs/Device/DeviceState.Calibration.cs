// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1:
// what the unit keeps for its factory calibration and the eCert validation, in the state file:
// its calibration file CAL.CSV (cal_csv.<line>=text), the calibration of each marker type
// (marker_cal.<n>=type frequency top bottom), of its magnetometer (mag_cal=frequency
// calibration passed) and the factory values the validation reads from its RAM
// (ram.<address>=word, hex). Each is made with a fresh unit's values when the file has none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Device
{
    //==============================================================================
    // The factory calibration of one marker type
    //==============================================================================
    public class MarkerCalibration
    {
        public uint Type;
        public float Frequency;
        public float Top;
        public float Bottom;
    }

    public partial class DeviceState
    {
        #region Calibration data
        public List<string> CalibrationFile = new List<string>();
        public List<MarkerCalibration> MarkerCalibrations = new List<MarkerCalibration>();
        public float[] MagnetometerCalibration = null;
        public SortedDictionary<uint, uint> Ram = new SortedDictionary<uint, uint>();

        // what the validation commands have set (not kept in the file)
        public uint ValidationRamBase = 0x4600;
        public uint DispatchedChannel = 0;
        public uint MarkerGain = 0;
        public uint MarkerType = 0;
        public uint InitialisedFlag = 1;
        #endregion

        //===========================================================================
        // Fill in what the state file doesn't hold with a fresh unit's values: a
        // calibration file for the serial number of the factory configuration, the
        // EMS marker types, the magnetometer, and the factory values of the two
        // validation frequencies (divisor, prescaler, gain, then the five channels'
        // responses as floats), the magnetometer reference and the EMS self test
        // (fault divisor, then the low top/bottom, medium and high detections)
        //===========================================================================
        public void EnsureCalibration()
        {
            if (CalibrationFile.Count == 0)
            {
                byte[] serial = new byte[16];
                for (uint i = 0; i < 4; i++)
                {
                    BitConverter.GetBytes(ReadFlashWord(FactoryConfigurationAddress + 2 + 2 * i)).CopyTo(serial, 4 * i);
                }
                string szSerial = Encoding.ASCII.GetString(serial).TrimEnd('\0', '\xFF');
                string szDate = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                CalibrationFile.AddRange(new string[]
                {
                    "INST_CALIBRATION,SN," + szSerial,
                    "INST_CALIBRATION,Calibration Date," + szDate,
                    "INST_CALIBRATION,Product,PCM",
                    "INST_CALIBRATION,Technician_ID,T01",
                    "INST_CALIBRATION,Location1,Calibration laboratory",
                    "INST_CALIBRATION,Temperature,21.0",
                    "INST_CALIBRATION,Relative_Humidity,45",
                    "HEADER,INSTRUMENTS,Description,Serial,CalDate,CalDue",
                    "HOST_CALIBRATION,SG-100,Signal generator,SG1001," + szDate + ",31/12/2099",
                    "HOST_CALIBRATION,DM-20,Digital multimeter,DM2002," + szDate + ",31/12/2099",
                    "HEADER,FREQUENCIES,Value,Uncertainty,HighLimit,LowLimit,Status",
                    "HOST_CALIBRATION,512Hz,1.000,0.5%,1.020,0.980,PASS",
                    "HOST_CALIBRATION,8kHz,1.001,0.5%,1.020,0.980,PASS",
                    "HOST_CALIBRATION,33kHz,0.999,0.5%,1.020,0.980,PASS"
                });
                mbChanged = true;
            }
            if (MarkerCalibrations.Count == 0)
            {
                // power, water, sanitary, telephone, gas, CATV, non-potable
                uint[] types = { 1, 2, 4, 5, 6, 7, 8 };
                float[] frequencies = { 169800f, 145700f, 121600f, 101400f, 83000f, 77000f, 66350f };
                for (int i = 0; i < types.Length; i++)
                {
                    MarkerCalibrations.Add(new MarkerCalibration { Type = types[i], Frequency = frequencies[i], Top = 1.0f + 0.01f * i, Bottom = 0.98f + 0.01f * i });
                }
                mbChanged = true;
            }
            if (MagnetometerCalibration == null)
            {
                MagnetometerCalibration = new float[] { 1000f, 2.5f, 1f };
                mbChanged = true;
            }
            if (Ram.Count == 0)
            {
                uint[] low = { 17999, 1, 0, Bits(1.00f), Bits(0.98f), Bits(0.52f), Bits(0.50f), Bits(0.31f) };
                uint[] high = { 4577, 0, 0, Bits(0.90f), Bits(0.88f), Bits(0.47f), Bits(0.45f), Bits(0.28f) };
                for (uint i = 0; i < low.Length; i++)
                {
                    Ram[0x4600 + 2 * i] = low[i];
                    Ram[0x4640 + 2 * i] = high[i];
                }
                Ram[0x46C0] = Bits(2.5f);
                uint[] ems = { 1499, 1000, 980, 2000, 0, 4000 };
                for (uint i = 0; i < ems.Length; i++)
                {
                    Ram[0x4240 + 2 * i] = ems[i];
                }
                mbChanged = true;
            }
        }

        public uint ReadRam(uint u32Address)
        {
            uint u32Value;
            return Ram.TryGetValue(u32Address, out u32Value) ? u32Value : 0;
        }

        public static uint Bits(float value)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        }

        #region State file
        partial void LoadCalibration(string szName, uint u32Index, string szValue)
        {
            string[] fields = szValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (szName)
            {
                case "cal_csv":
                    while (CalibrationFile.Count <= u32Index)
                    {
                        CalibrationFile.Add(string.Empty);
                    }
                    CalibrationFile[(int)u32Index] = szValue;
                    break;
                case "marker_cal":
                    MarkerCalibrations.Add(new MarkerCalibration { Type = uint.Parse(fields[0]), Frequency = Float(fields[1]), Top = Float(fields[2]), Bottom = Float(fields[3]) });
                    break;
                case "mag_cal":
                    MagnetometerCalibration = new float[] { Float(fields[0]), Float(fields[1]), Float(fields[2]) };
                    break;
                case "ram":
                    Ram[u32Index] = uint.Parse(szValue, NumberStyles.HexNumber);
                    break;
            }
        }

        partial void SaveCalibration(StringBuilder text)
        {
            text.AppendLine("# calibration file CAL.CSV by line; marker_cal.<n>=type frequency top bottom; mag_cal=frequency calibration passed(1/0)");
            for (int i = 0; i < CalibrationFile.Count; i++)
            {
                text.AppendLine(string.Format("cal_csv.{0:X}={1}", i, CalibrationFile[i]));
            }
            for (int i = 0; i < MarkerCalibrations.Count; i++)
            {
                MarkerCalibration marker = MarkerCalibrations[i];
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "marker_cal.{0:X}={1} {2} {3} {4}", i, marker.Type, marker.Frequency, marker.Top, marker.Bottom));
            }
            if (MagnetometerCalibration != null)
            {
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "mag_cal={0} {1} {2}", MagnetometerCalibration[0], MagnetometerCalibration[1], MagnetometerCalibration[2]));
            }
            text.AppendLine("# RAM words the validation reads (hex): factory values of the low (4600) and high (4640) frequency, magnetometer (46C0), EMS (4240)");
            foreach (KeyValuePair<uint, uint> word in Ram)
            {
                text.AppendLine(string.Format("ram.{0:X4}={1:X8}", word.Key, word.Value));
            }
        }

        partial void LoadCalibration(string szName, uint u32Index, string szValue);
        partial void SaveCalibration(StringBuilder text);

        private static float Float(string szValue)
        {
            return float.Parse(szValue, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
