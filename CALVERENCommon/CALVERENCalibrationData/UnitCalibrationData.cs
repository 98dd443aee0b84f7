/*
 * Holds one factory calibration of a unit and renders it as a standalone HTML certificate.
 * SaveHtml builds the page top to bottom: a header table of serial, dates and customer, then the
 * rows from AddDetails, the reference instruments, the marker rows and the sections from
 * AddResults. The virtual Kind, AddDetails and AddResults let a derived record change the title,
 * file name and sections while keeping the same layout. Row, Text and Number are shared helpers,
 * so every text cell is encoded and every number formatted in the same way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // A factory calibration of a unit, as downloaded from it: the certificate's
    // issue and expiry dates (issue date yyyy/MM/dd, the key the calibration page
    // finds it by), the customer, the unit's calibration file, its marker and
    // magnetometer calibration. SaveHtml writes it as a certificate page.
    //==============================================================================
    [XmlType("Calibration")]
    public class UnitCalibrationData
    {
        public string IssueDate = string.Empty;
        public string ExpiryDate = string.Empty;
        public string Customer = string.Empty;
        public string CustomerAddress = string.Empty;
        public FlashCalibrationData FlashCalibrationData = new FlashCalibrationData();
        public List<MarkerCalibrationData> MarkerCalibrationData = new List<MarkerCalibrationData>();
        public float MagnetometerFrequency;
        public float MagnetometerCalibration;
        /// <summary>
        /// Any nonzero value is shown as Pass and zero as Fail.
        /// </summary>
        public uint MagnetometerCalibrationPassFail;

        //===========================================================================
        // Write the certificate to <Data><serial>_<kind>_<issue date>.html and
        // give its path
        //===========================================================================
        public void SaveHtml(ref string szFilePath, string szSerialNumber)
        {
            // Every exception is logged and swallowed, so the caller sees a failure only through
            // szFilePath. It stays unchanged if the failure comes before the path is built, but it
            // already holds the new path if writing the file fails.
            try
            {
                string szDataFolder = string.Empty;
                CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
                // Example: serial A1, kind Calibration and issue date yyyy/MM/dd give
                // A1_Calibration_yyyyMMdd.html; removing the slashes keeps the date from being
                // read as folders.
                string szName = string.Format("{0}_{1}_{2}.html", szSerialNumber, Kind, IssueDate.Replace("/", string.Empty));
                // Any character the file system rejects, for instance one inside the serial
                // number, becomes '_' so that the write doesn't fail on the name.
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    szName = szName.Replace(c, '_');
                }
                StringBuilder html = new StringBuilder();
                html.AppendLine("<!DOCTYPE html>");
                html.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + Text(Kind + " " + szSerialNumber) + "</title></head><body>");
                html.AppendLine("<h1>" + Text(Kind + " certificate") + "</h1>");
                html.AppendLine("<table>");
                Row(html, "Serial number", szSerialNumber);
                Row(html, "Issue date", IssueDate);
                Row(html, "Expiry date", ExpiryDate);
                Row(html, "Customer", Customer);
                Row(html, "Address", CustomerAddress);
                AddDetails(html);
                html.AppendLine("</table>");
                html.AppendLine("<h2>Reference instruments</h2><table>");
                html.AppendLine("<tr><th>Model</th><th>Description</th><th>Serial</th><th>Calibrated</th><th>Due</th></tr>");
                foreach (Instrument instrument in FlashCalibrationData.Instrument)
                {
                    html.AppendLine("<tr><td>" + Text(instrument.Model) + "</td><td>" + Text(instrument.Description) + "</td><td>" + Text(instrument.Serial) +
                        "</td><td>" + Text(instrument.CalDate) + "</td><td>" + Text(instrument.CalDue) + "</td></tr>");
                }
                html.AppendLine("</table>");
                html.AppendLine("<h2>Marker calibration</h2><table>");
                html.AppendLine("<tr><th>Marker</th><th>Frequency (Hz)</th><th>Top</th><th>Bottom</th></tr>");
                foreach (MarkerCalibrationData marker in MarkerCalibrationData)
                {
                    html.AppendLine("<tr><td>" + marker.MarkerType + "</td><td>" + Number(marker.Frequency) + "</td><td>" + Number(marker.TopCalibration) +
                        "</td><td>" + Number(marker.BottomCalibration) + "</td></tr>");
                }
                html.AppendLine("</table>");
                AddResults(html);
                html.AppendLine("</body></html>");
                // Folder and name are joined by plain concatenation, so the file lands inside the
                // folder only when the folder text ends with a separator.
                szFilePath = szDataFolder + szName;
                // WriteAllText replaces any earlier certificate that has the same serial, kind and
                // issue date.
                File.WriteAllText(szFilePath, html.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("UnitCalibrationData.SaveHtml", ex);
            }
        }

        protected virtual string Kind
        {
            get { return "Calibration"; }
        }

        /// <summary>
        /// Adds the magnetometer rows; an override replaces them unless it calls this method.
        /// </summary>
        protected virtual void AddDetails(StringBuilder html)
        {
            Row(html, "Magnetometer frequency (Hz)", Number(MagnetometerFrequency));
            Row(html, "Magnetometer calibration", Number(MagnetometerCalibration));
            Row(html, "Magnetometer calibration result", MagnetometerCalibrationPassFail != 0 ? "Pass" : "Fail");
        }

        protected virtual void AddResults(StringBuilder html)
        {
        }

        protected static void Row(StringBuilder html, string szName, string szValue)
        {
            html.AppendLine("<tr><th align=\"left\">" + Text(szName) + "</th><td>" + Text(szValue) + "</td></tr>");
        }

        /// <summary>
        /// Every text cell passes through here, so characters such as &lt; and &amp; in customer or
        /// instrument fields show as text instead of breaking the markup. A null value shows as an
        /// empty cell.
        /// </summary>
        protected static string Text(string szText)
        {
            return WebUtility.HtmlEncode(szText ?? string.Empty);
        }

        /// <summary>
        /// Up to four decimals, with trailing zeros dropped and always a '.' separator whatever the
        /// machine's culture: 12.34567 gives 12.3457 and 3.0 gives 3.
        /// </summary>
        protected static string Number(double value)
        {
            return value.ToString("0.####", CultureInfo.InvariantCulture);
        }
    }
}
