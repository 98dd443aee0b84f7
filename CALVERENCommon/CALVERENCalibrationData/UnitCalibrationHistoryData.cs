/*
 * Groups every calibration and validation record of one unit under its serial number. The
 * XmlElement attributes store each list as repeated Calibration and Validation elements directly
 * inside Unit, with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // The calibrations and validations of one unit
    //==============================================================================
    [XmlType("Unit")]
    public class UnitCalibrationHistoryData
    {
        [XmlAttribute]
        public string SerialNumber = string.Empty;
        [XmlElement("Calibration")]
        public List<UnitCalibrationData> UnitCalibrationData = new List<UnitCalibrationData>();
        [XmlElement("Validation")]
        public List<UnitValidationData> UnitValidationData = new List<UnitValidationData>();
    }
}
