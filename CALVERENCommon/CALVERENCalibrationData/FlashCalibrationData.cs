using System;
using System.Collections.Generic;

namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // What the unit's factory calibration file (CAL.CSV, read from its flash)
    // says: the unit's serial number and the reference instruments the rig used.
    // The file is read as records separated by '|', fields by ',':
    //   INST_CALIBRATION,<key>,<value>       (key SN: the serial number)
    //   HEADER,INSTRUMENTS,Description,Serial,CalDate,CalDue
    //   HOST_CALIBRATION,<model>,<description>,<serial>,<cal date>,<cal due>
    //   HEADER,FREQUENCIES,Value,Uncertainty,HighLimit,LowLimit,Status
    //   HOST_CALIBRATION,<frequency>,<value>,<uncertainty>,<high>,<low>,<status>
    // A HOST_CALIBRATION record belongs to the HEADER before it. The first record
    // of another kind (the empty flash after the file) ends the file.
    //==============================================================================
    public class FlashCalibrationData
    {
        private const string szInstrumentCalibration = "INST_CALIBRATION";
        private const string szHeader = "HEADER";
        private const string szHostCalibration = "HOST_CALIBRATION";
        private const string szInstruments = "INSTRUMENTS";
        private const string szFrequencies = "FREQUENCIES";

        public string SerialNumber { get; set; }
        public List<Instrument> Instrument { get; set; }

        public FlashCalibrationData()
        {
            SerialNumber = string.Empty;
            Instrument = new List<Instrument>();
        }

        //===========================================================================
        // Read the calibration file's text; false if it is not a calibration file
        //===========================================================================
        public bool ParseCommaSeparatedString(string szText)
        {
            try
            {
                SerialNumber = string.Empty;
                Instrument.Clear();
                string szSection = string.Empty;
                foreach (string szRecord in szText.Split('|'))
                {
                    string[] fields = szRecord.Trim().Split(',');
                    if (fields[0] == szInstrumentCalibration && fields.Length == 3)
                    {
                        if (fields[1] == "SN")
                        {
                            SerialNumber = fields[2];
                        }
                    }
                    else if (fields[0] == szHeader && fields.Length > 1 && (fields[1] == szInstruments || fields[1] == szFrequencies))
                    {
                        szSection = fields[1];
                    }
                    else if (fields[0] == szHostCalibration && szSection == szInstruments && fields.Length == 6)
                    {
                        Instrument.Add(new Instrument { Model = fields[1], Description = fields[2], Serial = fields[3], CalDate = fields[4], CalDue = fields[5] });
                    }
                    else if (fields[0] == szHostCalibration && szSection == szFrequencies && fields.Length == 7)
                    {
                        // the rig's frequency results are not kept
                    }
                    else if (fields[0] == szInstrumentCalibration || fields[0] == szHeader || fields[0] == szHostCalibration)
                    {
                        return false;
                    }
                    else
                    {
                        break;
                    }
                }
                return !string.IsNullOrEmpty(SerialNumber);
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("FlashCalibrationData.ParseCommaSeparatedString", ex);
                return false;
            }
        }
    }
}
