/*
 * Extends the calibration record with the operator and a validation's results, and reuses its
 * certificate layout by overriding the kind, the details and the results sections. OverallStatus
 * combines the stored pass flags into one result. The results section prints each frequency's
 * factory and measured channel values, the magnetometer reading against its limits, and the two
 * EMS low-gain checks.
 */
using System.Text;
using System.Xml.Serialization;

namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // An online eCert validation of a unit: what a calibration holds, the
    // operator, and the results of the high and low frequency, magnetometer and
    // EMS marker tests. It passes when all of them pass.
    //==============================================================================
    [XmlType("Validation")]
    public class UnitValidationData : UnitCalibrationData
    {
        public string OperatorName = string.Empty;
        public string OperatorTitle = string.Empty;
        public string OperatorID = string.Empty;
        public ValidationFrequencyData HighFrequencyData = new ValidationFrequencyData();
        public ValidationFrequencyData LowFrequencyData = new ValidationFrequencyData();
        public EmsValidationData EmsValidationData = new EmsValidationData();
        public double MagnetometerValidationLowLimit;
        public double MagnetometerValidationHightLimit;
        public double MagnetometerValidationValue;
        public bool MagnetometerValidationResult;

        /// <summary>
        /// Computed from the stored flags on every read and never serialized, so it can't disagree
        /// with them. It passes only if the high and low frequency tests, the magnetometer test and
        /// both EMS low-gain checks pass.
        /// </summary>
        [XmlIgnore]
        public bool OverallStatus
        {
            get
            {
                return HighFrequencyData.Status && LowFrequencyData.Status && MagnetometerValidationResult &&
                    EmsValidationData.LowTopStatus && EmsValidationData.LowBottomStatus;
            }
        }

        protected override string Kind
        {
            get { return "Validation"; }
        }

        /// <summary>
        /// Doesn't call the base method, so a validation certificate shows the operator and the
        /// overall result in place of the magnetometer calibration rows.
        /// </summary>
        protected override void AddDetails(StringBuilder html)
        {
            Row(html, "Operator", OperatorName);
            Row(html, "Title", OperatorTitle);
            Row(html, "Operator ID", OperatorID);
            Row(html, "Overall result", OverallStatus ? "Pass" : "Failed");
        }

        protected override void AddResults(StringBuilder html)
        {
            html.AppendLine("<h2>Frequency response</h2><table>");
            html.AppendLine("<tr><th></th><th>Channel</th><th>Factory</th><th>Measured</th></tr>");
            // Both frequencies share one four-column table, and each adds five channel rows and a
            // result row.
            Frequency(html, "High", HighFrequencyData);
            Frequency(html, "Low", LowFrequencyData);
            html.AppendLine("</table>");
            html.AppendLine("<h2>Magnetometer</h2><table>");
            Row(html, "Measured", Number(MagnetometerValidationValue));
            Row(html, "Limits", Number(MagnetometerValidationLowLimit) + " - " + Number(MagnetometerValidationHightLimit));
            Row(html, "Result", MagnetometerValidationResult ? "Pass" : "Failed");
            html.AppendLine("</table>");
            html.AppendLine("<h2>EMS markers</h2><table>");
            Ems(html, "Low gain, top", EmsValidationData.LowTopResult, EmsValidationData.SelfTestLowTopLL, EmsValidationData.SelfTestLowTopHL, EmsValidationData.LowTopStatus);
            Ems(html, "Low gain, bottom", EmsValidationData.LowBottomResult, EmsValidationData.SelfTestLowBottomLL, EmsValidationData.SelfTestLowBottomHL, EmsValidationData.LowBottomStatus);
            html.AppendLine("</table>");
        }

        private static void Frequency(StringBuilder html, string szName, ValidationFrequencyData data)
        {
            Channel(html, szName, "Horizontal top", data.OldHorizontalTopResult, data.NewHorizontalTopResult);
            Channel(html, szName, "Horizontal bottom", data.OldHorizontalBottomResult, data.NewHorizontalBottomResult);
            Channel(html, szName, "Vertical top", data.OldVerticalTopResult, data.NewVerticalTopResult);
            Channel(html, szName, "Vertical bottom", data.OldVerticalBottomResult, data.NewVerticalBottomResult);
            Channel(html, szName, "M90", data.OldM90Result, data.NewM90Result);
            // The result cell spans the Factory and Measured columns, so the row lines up with the
            // four-column header.
            html.AppendLine("<tr><td>" + Text(szName) + "</td><td>Result</td><td colspan=\"2\">" + (data.Status ? "Pass" : "Failed") + "</td></tr>");
        }

        private static void Channel(StringBuilder html, string szFrequency, string szChannel, float oldValue, float newValue)
        {
            html.AppendLine("<tr><td>" + Text(szFrequency) + "</td><td>" + Text(szChannel) + "</td><td>" + Number(oldValue) + "</td><td>" + Number(newValue) + "</td></tr>");
        }

        /// <summary>
        /// Example: result 42, limits 40.5 and 60 and a passing status give the cell 42 (40.5 - 60)
        /// Pass. The status is the stored flag and is not worked out again from the limits.
        /// </summary>
        private static void Ems(StringBuilder html, string szName, uint result, float low, float high, bool bStatus)
        {
            Row(html, szName, result + " (" + Number(low) + " - " + Number(high) + ") " + (bStatus ? "Pass" : "Failed"));
        }
    }
}
