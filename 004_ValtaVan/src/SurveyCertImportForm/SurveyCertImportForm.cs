/*
 * Imports a survey certificate CSV into the survey file of one serial number, under a named site.
 * The user picks a CSV with btnFileSelect_Click and types a serial number or receives one. Every
 * change runs tbSurveyFileName_TextChanged, which asks AreFilesReady to parse the serial against
 * the loaded product configuration, and Import is enabled only when the serial is ready and the
 * CSV exists. btnOk_Click parses each data row into UnitSurveyData, loads the serial's survey file
 * into the shared CALVERENData instance, appends the rows as a site stamped with the date and time
 * from the inputs, and writes the file back. A caller that registered through SetCallbackEvent is
 * told the site, serial and time after the file is written, and the form then closes; otherwise it
 * stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;

using ValtaVan.Event;
using ValtaVan.SystemMessageData;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.LanguageData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.WebServiceInterface;

namespace ValtaVan.SurveyCertImportForm
{
    /// <summary>
    /// Most methods catch their own exceptions and write them to ExceptionLog. A failure therefore
    /// leaves the form open in whatever state it reached, instead of reaching the caller.
    /// </summary>
    public class SurveyCertImportForm : Form
    {
        /// <summary>
        /// lParam is marshalled as a UTF-16 string pointer, which is what the cue banner message
        /// expects.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        /// <summary>
        /// Edit-control message that sets the grey hint text shown while a text box is empty.
        /// </summary>
        private const int EM_SETCUEBANNER = 0x1501;
        /// <summary>
        /// Raised after each successful import when CallbackOnExit is set; handlers are added only
        /// through SetCallbackEvent.
        /// </summary>
        private event SurveyImportEventHandler importEvent;
        /// <summary>
        /// Full path of the chosen CSV. It stays null until a file is picked, which keeps Import
        /// disabled because File.Exists returns false for null.
        /// </summary>
        private string csvFilePath;
        /// <summary>
        /// Set by SetCallbackEvent; decides whether btnOk_Click raises importEvent and closes the
        /// form.
        /// </summary>
        private bool CallbackOnExit;
        /// <summary>
        /// Static, so the last browsed folder carries over to later instances of the dialog; empty
        /// means fall back to the registry data folder.
        /// </summary>
        private static string DataDirectory = string.Empty;
        private CALVERENCommon.CommonData.Date date;
        private CALVERENCommon.CommonData.Time time;

        /// <summary>
        /// Import and the date/time panel start disabled, and tbSurveyFileName_TextChanged enables
        /// them once the inputs validate. An exception here is only logged, so the caller still
        /// gets a form, possibly without all its controls created.
        /// </summary>
        public SurveyCertImportForm()
        {
            try
            {
                InitializeComponent();
                CallbackOnExit = false;
                date = new CALVERENCommon.CommonData.Date();
                time = new CALVERENCommon.CommonData.Time();
                btnOk.Enabled = false;
                groupExtraInfo.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm() - Constructor Failed", ex);
            }
        }

        /// <summary>
        /// Runs before the form is first shown: sets cue banners, the default reading time and
        /// localized text, then decides where the serial number comes from.
        /// </summary>
        private void SurveyCertImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                string cueBanner = LanguageData.Instance.GetTagFromName("SurveyCertImportSerialNumberInputBox", "Serial Number");
                // wParam 0 makes the banner disappear as soon as the box takes focus.
                int result = SendMessage(tbSerialNumber.Handle, EM_SETCUEBANNER, 0, cueBanner);

                cueBanner = LanguageData.Instance.GetTagFromName("SurveyCertImportSiteInputBox", "Enter Site");
                result = SendMessage(tbSite.Handle, EM_SETCUEBANNER, 0, cueBanner);

                // The reading defaults to the current UTC date at 12:00:00; btnOk_Click uses only
                // the date part of dtpDate and takes the time from the spinners.
                this.dtpDate.Value = DateTime.UtcNow;
                this.nudHours.Value = 12;
                this.nudMinutes.Value = 0;
                this.nudSeconds.Value = 0;

                this.SetLanguages(sender, e);

                // ConnectionState 0 fills the serial from the connected device's hardware data and
                // locks the box; setting Text raises TextChanged, so validation runs at once. Any
                // other state leaves the box editable.
                if (DeviceData.Instance.ConnectionState == 0)
                {
                    this.tbSerialNumber.Text = DeviceData.Instance.HardwareData.SerialNumber;
                    this.tbSerialNumber.Enabled = false;
                }
                else
                {
                    this.tbSerialNumber.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm() - OnLoad Exception", ex);
            }
        }

        /// <summary>
        /// Null or empty input is ignored, so an existing serial is kept; a non-empty value raises
        /// TextChanged and revalidates.
        /// </summary>
        public void SetSerialNumber(string szSerialNumber)
        {
            try
            {
                if (false == String.IsNullOrEmpty(szSerialNumber))
                {
                    tbSerialNumber.Text = szSerialNumber;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm::SetSerialNumber() - Exception", ex);
            }
        }

        /// <summary>
        /// Takes event-handler parameters but does not use them. Each GetTagFromName call gives an
        /// English fallback as its second argument.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                // Form text
                this.Text = LanguageData.Instance.GetTagFromName("SurveyCertImportWindow", "Certificate Import");
                // Controls
                lblSite.Text = LanguageData.Instance.GetTagFromName("SurveyCertImportSiteLabel", "Site:");
                lblSurveyFileName.Text     = LanguageData.Instance.GetTagFromName("SurveyCertImportFilenameLabel", "Certificate Filename:");
                btnFileSelect.Text = LanguageData.Instance.GetTagFromName("SurveyCertImportSelectFile", "Select File");
                btnOk.Text         = LanguageData.Instance.GetTagFromName("SurveyCertImportOk", "Import");
                btnCancel.Text     = LanguageData.Instance.GetTagFromName("SurveyCertImportCancel", "Cancel");
                // lblDepth, lblCurrent and lblPhase sit above the hour, minute and second
                // spinners, so they receive the Hour, Min and Sec captions.
                lblDepth.Text      = LanguageData.Instance.GetTagFromName("SurveyCertImportHour", "Hour");
                lblCurrent.Text    = LanguageData.Instance.GetTagFromName("SurveyCertImportMinute", "Min");
                lblPhase.Text      = LanguageData.Instance.GetTagFromName("SurveyCertImportSecond", "Sec");
                // Tooltips
                tipSurveyCertImport.SetToolTip(lblSite, LanguageData.Instance.GetTagFromName("TipSurveyCertImportSiteLabel", "Site that pipe runs through"));
                tipSurveyCertImport.SetToolTip(tbSerialNumber, LanguageData.Instance.GetTagFromName("TipSurveyCertImportSerialNumberInputBox", "Serial Number"));
                tipSurveyCertImport.SetToolTip(btnFileSelect, LanguageData.Instance.GetTagFromName("TipSurveyCertImportSelectFile", "Launches window to select .csv file location"));
                tipSurveyCertImport.SetToolTip(btnOk, LanguageData.Instance.GetTagFromName("TipSurveyCertImportOk", "Imports Survey Certificate into database and closes window"));
                tipSurveyCertImport.SetToolTip(btnCancel, LanguageData.Instance.GetTagFromName("TipSurveyCertImportCancel", "Closes window without importing a certificate"));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm::SetLanguages() - Exception", ex);
            }
        }

        /// <summary>
        /// Picks a starting folder and shows a CSV-only open dialog. On OK it records the file and
        /// its folder, then reruns validation. Cancel leaves csvFilePath and the label unchanged.
        /// </summary>
        private void btnFileSelect_Click(object sender, EventArgs e)
        {
            try
            {
                string defaultFilePath = String.Empty;

                // The first use in the process reads the data folder from the registry; after
                // that, the folder of the last chosen file is reused.
                if (DataDirectory == String.Empty)
                {
                    // Default path config
                    CALVERENRegistry.Instance.GetDataFolder(ref defaultFilePath);
                }
                else
                {
                    defaultFilePath = DataDirectory;
                }

                OpenFileDialog importFile = new OpenFileDialog();
                importFile.InitialDirectory = defaultFilePath;
                importFile.Filter = "csv (*.csv)|*.csv";
                importFile.Title = "Import";
                importFile.DefaultExt = "csv";

                var ret = importFile.ShowDialog();
                if (ret == DialogResult.OK)
                {
                    csvFilePath = importFile.FileName;
                    // The label shows a shortened path, while csvFilePath keeps the full one.
                    lblFilePath.Text = ShortenPathName(csvFilePath);

                    DataDirectory = Path.GetDirectoryName(csvFilePath);
                    // Called directly because picking a file does not change tbSerialNumber, yet
                    // the Import check depends on csvFilePath.
                    tbSurveyFileName_TextChanged(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm::btnFileSelect_Click() - Exception", ex);
            }
        }

        /// <summary>
        /// Returns sPath with its middle replaced by an ellipsis when it is wider than 290 pixels
        /// in the label's font, keeping the end of the path visible.
        /// </summary>
        private string ShortenPathName(string sPath)
        {
            // With ModifyString, MeasureText writes the shortened text into the string's own
            // buffer, so a separate copy is passed to leave the caller's string unchanged.
            string sTempPath = string.Copy(sPath);
            // Truncate the path to fit within the path length.
            TextRenderer.MeasureText(sTempPath, lblFilePath.Font, new Size(290, this.lblFilePath.Height), TextFormatFlags.PathEllipsis | TextFormatFlags.ModifyString);
            return sTempPath;
        }

        /// <summary>
        /// Validation hub, wired to tbSerialNumber.TextChanged and also called after a file is
        /// picked. Import is enabled only when the serial parses and matches a product and the CSV
        /// still exists on disk. bFileReady comes back true only when the matched product has
        /// MMCSDHardware 1, and that disables the date/time panel; in every other case the panel is
        /// enabled.
        /// </summary>
        private void tbSurveyFileName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                bool bSerialReady = false;
                bool bSiteReady = false;
                bool bFileReady = false;
                // bReportErrors false keeps this path silent. The serial is upper-cased before
                // parsing, so product matching uses the upper-case form.
                AreFilesReady(tbSerialNumber.Text.ToUpper(), false, ref bSerialReady, ref bSiteReady, ref bFileReady);

                bool bFileExists = File.Exists(csvFilePath);

                groupExtraInfo.Enabled = !bFileReady;
                btnOk.Enabled = bSerialReady && bFileExists;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm::tbSurveyFileName_TextChanged() - Exception", ex);
            }
        }

        /// <summary>
        /// Splits the upper-case serial at its last '-' into a product part and a numeric
        /// certificate part, and sets bSerialReady only when all three checks pass. bLogRADLClip
        /// and bDataMMCSDUpgrade are written only when the product matches in the first pass over
        /// ConfigData; otherwise they keep the caller's values. On an exception, the ref values are
        /// left as far as they got.
        /// </summary>
        private void AreFilesReady(string textInUpper, bool bReportErrors, ref bool bSerialReady, ref bool bLogRADLClip, ref bool bDataMMCSDUpgrade)
        {
            try
            {
                bSerialReady = false;
                bool bValidSerialNumber = false;
                bool bValidProduct = false;
                bool bValidCertificateNumber = false;

                // two seperators -, one in product, one in cert number
                int pos = textInUpper.LastIndexOf('-');
                if (pos != -1)
                {
                    bValidSerialNumber = true;
                    string szProduct = textInUpper.Substring(0, pos);
                    // strip off 'Recyclable' from product to avoid mismatch incorrect file name entry
                    string szRecyclablePreHandledProduct = (szProduct.ToUpper().LastIndexOf(CALVERENCommon.SurveyCert.SurveyCert.szRecyclableText) >= 0) ? szProduct.Substring(0, szProduct.ToUpper().LastIndexOf(CALVERENCommon.SurveyCert.SurveyCert.szRecyclableText.ToUpper())) : szProduct;
                    bool bExecuteWeb = true;
                    foreach (CALVERENCommon.CALVERENConfigData.ConfigData cd in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigData)
                    {
                        // String.Compare here is case-sensitive, so a config product must match
                        // the upper-case text exactly; the first match wins.
                        if (String.Compare(szRecyclablePreHandledProduct, cd.Product) == 0)
                        {
                            bValidProduct = true;

                            bLogRADLClip      = (cd.LogMenu == 1);
                            bDataMMCSDUpgrade = (cd.MMCSDHardware == 1);

                            break;
                        }
                    }
                    // With no match, the shared WebServiceConnected state flips: OFFLINE becomes
                    // MANUAL_ATTEMPTED with bExecuteWeb true, and any other state becomes OFFLINE
                    // with bExecuteWeb false. The second pass repeats the same lookup. On a match
                    // it sets the state opposite to the one just assigned, and it does not set the
                    // two feature flags.
                    if (!bValidProduct)
                    {
                        if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.WEBSERVICE_CONNECTED_OFFLINE)
                        {
                            bExecuteWeb = true;
                            WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.WEBSERVICE_MANUAL_ATTEMPTED;
                        }
                        else
                        {
                            bExecuteWeb = false;
                            WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.WEBSERVICE_CONNECTED_OFFLINE;
                        }
                        foreach (CALVERENCommon.CALVERENConfigData.ConfigData cd in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigData)
                        {
                            if (String.Compare(szRecyclablePreHandledProduct, cd.Product) == 0)
                            {
                                bValidProduct = true;
                                WebServiceInterface.WebServiceConnected = (bExecuteWeb) ? WebServiceInterface.WebServiceConnectedEnum.WEBSERVICE_CONNECTED_OFFLINE : WebServiceInterface.WebServiceConnectedEnum.WEBSERVICE_MANUAL_ATTEMPTED;
                                break;
                            }
                        }
                    }
                    // Everything after the dash must be non-empty and consist only of ASCII
                    // digits: '0042' passes, while '' or '12A' fails. Length and leading zeros are
                    // not limited.
                    string szCertNumber = textInUpper.Substring(pos + 1);
                    if (!string.IsNullOrEmpty(szCertNumber))
                    {
                        bValidCertificateNumber = true;
                        foreach (char c in szCertNumber)
                        {
                            if (c < '0' || c > '9')
                            {
                                bValidCertificateNumber = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With no dash, the product and certificate checks also stay false.
                    bValidSerialNumber = false;
                }
                // Same as bValidProduct && bValidSerialNumber && bValidCertificateNumber.
                bSerialReady = (bValidProduct) ? ((bValidSerialNumber) ? bValidCertificateNumber : false) : false;

                // Reasons are checked in the order empty, product, serial, certificate, so only
                // the first failing one is shown. An empty string also fails the product check but
                // gets the empty message.
                if (bReportErrors)
                {
                    String szMessageBoxTitle = LanguageData.Instance.GetTagFromName("MessageBoxInformationTitle", "Information");

                    if (bSerialReady)
                    {
                        String szMessageBoxText = LanguageData.Instance.GetTagFromName("SurveyCertStringValid", "Survey Certificate Serial Number Valid");
                        System.Windows.Forms.MessageBox.Show(szMessageBoxText, szMessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(textInUpper))
                        {
                            String szMessageBoxText = LanguageData.Instance.GetTagFromName("SurveyCertStringEmpty", "Serial Number String cannot be empty");
                            System.Windows.Forms.MessageBox.Show(szMessageBoxText, szMessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                        else if (bValidProduct == false)
                        {
                            String szMessageBoxText = LanguageData.Instance.GetTagFromName("SurveyCertProductMissing", "Cannot find product in serial number");
                            System.Windows.Forms.MessageBox.Show(szMessageBoxText, szMessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                        else if (bValidSerialNumber == false)
                        {
                            String szMessageBoxText = LanguageData.Instance.GetTagFromName("SurveyCertProductSerialNumberMissing", "Serial number portion missing");
                            System.Windows.Forms.MessageBox.Show(szMessageBoxText, szMessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                        else if (bValidCertificateNumber == false)
                        {
                            String szMessageBoxText = LanguageData.Instance.GetTagFromName("SurveyCertProductserialNumberNumericError", "Serial Number Number contains a non-numeric value");
                            System.Windows.Forms.MessageBox.Show(szMessageBoxText, szMessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm::AreFilesReady() - Exception", ex);
            }
        }

        /// <summary>
        /// Builds the reading time, parses every data row of the CSV, then merges the rows into the
        /// serial's survey file. Any parse failure leaves the loop before the survey file is read
        /// or written, so one bad row means nothing is imported, and the failure box is shown.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The date comes from the picker and the time from the spinners; their designer
                // ranges of 0–23 and 0–59 keep this DateTime constructor from throwing.
                DateTime surveyDate = new DateTime(this.dtpDate.Value.Year, this.dtpDate.Value.Month, this.dtpDate.Value.Day, (int)this.nudHours.Value, (int)this.nudMinutes.Value, (int)this.nudSeconds.Value);

                // Open Survey file
                string[] lines = System.IO.File.ReadAllLines(csvFilePath);
                List<UnitSurveyData> dataList = new List<UnitSurveyData>();
                int index = 0;
                foreach (string line in lines)
                {
                    index++;
                    Console.WriteLine("Index {0}", index);
                    // Rows 1 and 2 are the description and column headers and are always skipped,
                    // so data starts on row 3.
                    if (index == 1)
                    {
                        // description header...
                        continue;
                    }
                    if (index == 2)
                    {
                        // column header
                        continue;
                    }
                    // split into individual values
                    string[] columns = line.Split(',');

                    // map
                    UnitSurveyData data = new UnitSurveyData();
                    UnitSurveyAdditionalData additionalData = new UnitSurveyAdditionalData();

                    // Columns are read by fixed position, so a row with fewer than 37 fields
                    // throws; columns 0–2, 21–23 and 28 are not read. Scaling: depth is divided by
                    // 100 ('150' → 1.5), current by 1000 ('250' → 0.25) and signal strength by
                    // 100. Floats use the invariant culture, so '.' is the decimal separator.
                    data.LocatorData.Depth                = Convert.ToSingle(columns[3], System.Globalization.CultureInfo.InvariantCulture) / 100.0f;
                    data.LocatorData.Current              = Convert.ToSingle(columns[4], System.Globalization.CultureInfo.InvariantCulture) / 1000.0f;
                    data.LocatorData.CDPhase              = Convert.ToSingle(columns[5], System.Globalization.CultureInfo.InvariantCulture);
                    data.LocatorData.FaultFindSignal      = Convert.ToSingle(columns[6], System.Globalization.CultureInfo.InvariantCulture);
                    data.LocatorData.SignalStrength       = Convert.ToSingle(columns[7], System.Globalization.CultureInfo.InvariantCulture) / 100.0f;
                    data.LocatorData.Gain                 = Convert.ToByte(columns[8], System.Globalization.CultureInfo.InvariantCulture);
                    data.LocatorData.LocateFrequency      = Convert.ToSingle(columns[9], System.Globalization.CultureInfo.InvariantCulture);
                    // These integer fields are parsed with the current culture and then packed
                    // into LocatorData.AdditionalData by ConvertFromStructure.
                    additionalData.ProtocolId             = Convert.ToUInt32(columns[10]);
                    additionalData.CompassAngle           = Convert.ToUInt32(columns[11]);
                    additionalData.LeftRightArrows        = Convert.ToUInt32(columns[12]);
                    additionalData.AntennaMode            = Convert.ToUInt32(columns[13]);
                    additionalData.AccessoryType          = Convert.ToUInt32(columns[14]);
                    additionalData.SondeLine              = Convert.ToUInt32(columns[15]);
                    additionalData.Battery                = Convert.ToUInt32(columns[16]);
                    additionalData.Volume                 = Convert.ToUInt32(columns[17]);
                    additionalData.OverloadFlag           = Convert.ToUInt32(columns[18]);
                    data.LocatorData.AdditionalData       = additionalData.ConvertFromStructure();
                    data.LocatorData.LocatorGpsMode       = Convert.ToByte(columns[19]);

                    data.PcmData.AcvgMagnitude            = Convert.ToSingle(columns[20], System.Globalization.CultureInfo.InvariantCulture);
                    // Column 24 holds month/day/year separated by '/', which Date takes in day,
                    // month, year order. Column 25 holds hour:minutes:seconds. Each part must fit
                    // a byte (the year an Int16), or the row throws.
                    string[] szDate                       = columns[24].Split('/');
                    byte month                            = Convert.ToByte(szDate[0]);
                    byte day                              = Convert.ToByte(szDate[1]);
                    Int16 year                            = Convert.ToInt16(szDate[2]);
                    // These locals named date and time hide the fields of the same name within the
                    // loop.
                    CALVERENCommon.CommonData.Date date        = new CALVERENCommon.CommonData.Date(day, month, year);
                    data.RtcData.Date                     = date;
                    string[] szTime                       = columns[25].Split(':');
                    byte hour                             = Convert.ToByte(szTime[0]);
                    byte minutes                          = Convert.ToByte(szTime[1]);
                    byte seconds                          = Convert.ToByte(szTime[2]);
                    CALVERENCommon.CommonData.Time time        = new CALVERENCommon.CommonData.Time(hour, minutes, seconds);
                    data.RtcData.Time                     = time;
                    data.RtcData.GpsRtcUpdate             = Convert.ToByte(columns[26]);

                    var szSplittedCoords                  = columns[27].Split('/');

                    // The sign comes from the hemisphere column, not the number. The absolute
                    // value is taken and negated when column 30 equals NMEA_SOUTH_DIRECTION,
                    // ignoring case, so '51.5' with the south marker gives -51.5. Longitude does
                    // the same with column 32 and the west marker.
                    data.GpsData.Latitude                 = Math.Abs(Convert.ToDouble(columns[29], System.Globalization.CultureInfo.InvariantCulture));
                    if (String.Compare(columns[30], CALVERENCommon.Gps.Gps.NMEA_SOUTH_DIRECTION, true) == 0)
                    {
                        data.GpsData.Latitude *= -1.0;
                    }
                    data.GpsData.Longitude                = Math.Abs(Convert.ToDouble(columns[31], System.Globalization.CultureInfo.InvariantCulture));
                    if (String.Compare(columns[32], CALVERENCommon.Gps.Gps.NMEA_WEST_DIRECTION, true) == 0)
                    {
                        data.GpsData.Longitude *= -1.0;
                    }
                    data.GpsData.GpsFix                   = Convert.ToByte(columns[33]);
                    data.GpsData.NumberSatellites         = Convert.ToByte(columns[34]);
                    data.GpsData.HorizontalDilution       = Convert.ToSingle(columns[35], System.Globalization.CultureInfo.InvariantCulture);
                    // assume metres for units - always !
                    data.GpsData.Altitude                 = Convert.ToSingle(columns[36], System.Globalization.CultureInfo.InvariantCulture);

                    dataList.Add(data);
                }

                // A file holding only the header rows returns without a message and leaves the
                // form open.
                if (dataList.Count == 0)
                {
                    return;
                }

                // This local hides the static DataDirectory, so the folder remembered for the file
                // dialog is untouched.
                string DataDirectory = String.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref DataDirectory);
                // The survey file name comes from the upper-case serial. It is loaded into the
                // shared CALVERENData instance first so that Add appends to its existing content,
                // and the Write below saves the merged result; the read must come before Add.
                string surveyFilePath = CALVERENSurveyData.FileName(tbSerialNumber.Text.ToUpper());
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadSurveyFile(surveyFilePath);

                // The int returned by Add is shown to the user as the number of sites imported.
                int iSite = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Add(dataList, tbSite.Text, surveyDate);
                string iSiteCount = iSite.ToString();
                iSiteCount += LanguageData.Instance.GetTagFromName("SurveyCertImportingSitesCount", " sites imported from survey file");
                SytemMessageData.Instance.Text(iSiteCount, SytemMessageData.Message.Information); 
                                
                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(surveyFilePath);

                // Only forms that registered a callback close here. Opacity 0 hides the form while
                // the handlers run, and the event carries the site, the upper-case serial and the
                // reading time.
                if (CallbackOnExit)
                {
                    this.Opacity = 0;
                    importEvent(this, new SurveyImportEventArgs(tbSite.Text, tbSerialNumber.Text.ToUpper(), surveyDate));
                    Close();
                }
            }
            catch (Exception ex)
            {
                // File read, parse and survey save errors are all handled alike: logged, then
                // reported with the same generic message.
                ExceptionLog.Instance.Write("SurveyCertImportForm::btnOk_Click() - Exception", ex);
                System.Windows.Forms.MessageBox.Show(LanguageData.Instance.GetTagFromName("SurveyCertImportFailed", "Survey certificate import failed"), LanguageData.Instance.GetTagFromName("MessageBoxInformationTitle", "Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Each call adds the handler again, so calling twice raises it twice per import. Once it
        /// has been called, a successful import closes the form.
        /// </summary>
        public void SetCallbackEvent(SurveyImportEventHandler importEvent)
        {
            try
            {
                CallbackOnExit = true;
                this.importEvent += new SurveyImportEventHandler(importEvent);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyCertImportForm::SetCallbackEvent() - Exception", ex);
            }
        }

        /// <summary>
        /// Closes without writing anything; the button's DialogResult is Cancel, so a modal caller
        /// sees Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disposes the designer container, which holds the tooltip component, then lets the base
        /// form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: nudHours is capped at 23 and nudMinutes and nudSeconds at 59, with the
        /// default minimum of 0. tbSerialNumber is limited to 30 characters and tbSite to 50, and
        /// tbSerialNumber's TextChanged is wired to the validation handler. The date picker
        /// displays day/month/year.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyCertImportForm));
            this.btnFileSelect = new System.Windows.Forms.Button();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.lblSite = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tipSurveyCertImport = new System.Windows.Forms.ToolTip(this.components);
            this.tbSerialNumber = new System.Windows.Forms.TextBox();
            this.tbSite = new System.Windows.Forms.TextBox();
            this.lblSurveyFileName = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.groupExtraInfo = new System.Windows.Forms.Panel();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.lblPhase = new System.Windows.Forms.Label();
            this.lblDepth = new System.Windows.Forms.Label();
            this.lblDateOfReading = new System.Windows.Forms.Label();
            this.lblMinuteSeparator = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lblHourSeparator = new System.Windows.Forms.Label();
            this.nudHours = new System.Windows.Forms.NumericUpDown();
            this.nudMinutes = new System.Windows.Forms.NumericUpDown();
            this.nudSeconds = new System.Windows.Forms.NumericUpDown();
            this.panelButtons.SuspendLayout();
            this.groupExtraInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFileSelect
            // 
            this.btnFileSelect.Location = new System.Drawing.Point(12, 12);
            this.btnFileSelect.Name = "btnFileSelect";
            this.btnFileSelect.Size = new System.Drawing.Size(89, 23);
            this.btnFileSelect.TabIndex = 0;
            this.btnFileSelect.Text = "Select File";
            this.btnFileSelect.UseVisualStyleBackColor = true;
            this.btnFileSelect.Click += new System.EventHandler(this.btnFileSelect_Click);
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblFilePath.Location = new System.Drawing.Point(127, 17);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(16, 13);
            this.lblFilePath.TabIndex = 3;
            this.lblFilePath.Text = "...";
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSite.ForeColor = System.Drawing.Color.White;
            this.lblSite.Location = new System.Drawing.Point(12, 81);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(79, 13);
            this.lblSite.TabIndex = 4;
            this.lblSite.Text = "Site:";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(223, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(89, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Import";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(327, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.Location = new System.Drawing.Point(127, 46);
            this.tbSerialNumber.MaxLength = 30;
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.Size = new System.Drawing.Size(290, 20);
            this.tbSerialNumber.TabIndex = 10;
            this.tbSerialNumber.TextChanged += new System.EventHandler(this.tbSurveyFileName_TextChanged);
            // 
            // tbSite
            // 
            this.tbSite.Location = new System.Drawing.Point(127, 78);
            this.tbSite.MaxLength = 50;
            this.tbSite.Name = "tbSite";
            this.tbSite.Size = new System.Drawing.Size(290, 20);
            this.tbSite.TabIndex = 12;
            // 
            // lblSurveyFileName
            // 
            this.lblSurveyFileName.AutoSize = true;
            this.lblSurveyFileName.ForeColor = System.Drawing.Color.White;
            this.lblSurveyFileName.Location = new System.Drawing.Point(12, 49);
            this.lblSurveyFileName.Name = "lblSurveyFileName";
            this.lblSurveyFileName.Size = new System.Drawing.Size(99, 13);
            this.lblSurveyFileName.TabIndex = 11;
            this.lblSurveyFileName.Text = "Certificate Filename:";
            // 
            // panelButtons
            // 
            this.panelButtons.AutoSize = false;
            this.panelButtons.BackColor = System.Drawing.Color.DimGray;
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Controls.Add(this.btnOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 171);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(428, 45);
            this.panelButtons.TabIndex = 13;
            // 
            // groupExtraInfo
            // 
            this.groupExtraInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupExtraInfo.Controls.Add(this.lblCurrent);
            this.groupExtraInfo.Controls.Add(this.lblPhase);
            this.groupExtraInfo.Controls.Add(this.lblDepth);
            this.groupExtraInfo.Controls.Add(this.lblDateOfReading);
            this.groupExtraInfo.Controls.Add(this.lblMinuteSeparator);
            this.groupExtraInfo.Controls.Add(this.dtpDate);
            this.groupExtraInfo.Controls.Add(this.lblHourSeparator);
            this.groupExtraInfo.Controls.Add(this.nudHours);
            this.groupExtraInfo.Controls.Add(this.nudMinutes);
            this.groupExtraInfo.Controls.Add(this.nudSeconds);
            this.groupExtraInfo.Location = new System.Drawing.Point(0, 112);
            this.groupExtraInfo.Name = "groupExtraInfo";
            this.groupExtraInfo.Size = new System.Drawing.Size(428, 58);
            this.groupExtraInfo.TabIndex = 15;
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.ForeColor = System.Drawing.Color.Black;
            this.lblCurrent.Location = new System.Drawing.Point(315, 7);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(31, 13);
            this.lblCurrent.TabIndex = 16;
            this.lblCurrent.Text = "Current:";
            // 
            // lblPhase
            // 
            this.lblPhase.AutoSize = true;
            this.lblPhase.ForeColor = System.Drawing.Color.Black;
            this.lblPhase.Location = new System.Drawing.Point(374, 7);
            this.lblPhase.Name = "lblPhase";
            this.lblPhase.Size = new System.Drawing.Size(27, 13);
            this.lblPhase.TabIndex = 15;
            this.lblPhase.Text = "Phase:";
            // 
            // lblDepth
            // 
            this.lblDepth.AutoSize = true;
            this.lblDepth.ForeColor = System.Drawing.Color.Black;
            this.lblDepth.Location = new System.Drawing.Point(259, 7);
            this.lblDepth.Name = "lblDepth";
            this.lblDepth.Size = new System.Drawing.Size(29, 13);
            this.lblDepth.TabIndex = 14;
            this.lblDepth.Text = "Depth:";
            // 
            // lblDateOfReading
            // 
            this.lblDateOfReading.AutoSize = true;
            this.lblDateOfReading.ForeColor = System.Drawing.Color.White;
            this.lblDateOfReading.Location = new System.Drawing.Point(5, 7);
            this.lblDateOfReading.Name = "lblDateOfReading";
            this.lblDateOfReading.Size = new System.Drawing.Size(149, 13);
            this.lblDateOfReading.TabIndex = 7;
            this.lblDateOfReading.Text = "Date of Reading:";
            // 
            // lblMinuteSeparator
            // 
            this.lblMinuteSeparator.AutoSize = true;
            this.lblMinuteSeparator.ForeColor = System.Drawing.Color.White;
            this.lblMinuteSeparator.Location = new System.Drawing.Point(354, 28);
            this.lblMinuteSeparator.Name = "lblMinuteSeparator";
            this.lblMinuteSeparator.Size = new System.Drawing.Size(10, 13);
            this.lblMinuteSeparator.TabIndex = 13;
            this.lblMinuteSeparator.Text = ":";
            // 
            // dtpDate
            // 
            this.dtpDate.CustomFormat = "dd/MM/yyyy";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(16, 25);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(117, 20);
            this.dtpDate.TabIndex = 4;
            // 
            // lblHourSeparator
            // 
            this.lblHourSeparator.AutoSize = true;
            this.lblHourSeparator.ForeColor = System.Drawing.Color.White;
            this.lblHourSeparator.Location = new System.Drawing.Point(296, 28);
            this.lblHourSeparator.Name = "lblHourSeparator";
            this.lblHourSeparator.Size = new System.Drawing.Size(10, 13);
            this.lblHourSeparator.TabIndex = 12;
            this.lblHourSeparator.Text = ":";
            // 
            // nudHours
            // 
            this.nudHours.Location = new System.Drawing.Point(253, 24);
            this.nudHours.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nudHours.Name = "nudHours";
            this.nudHours.Size = new System.Drawing.Size(40, 20);
            this.nudHours.TabIndex = 9;
            // 
            // nudMinutes
            // 
            this.nudMinutes.Location = new System.Drawing.Point(310, 24);
            this.nudMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudMinutes.Name = "nudMinutes";
            this.nudMinutes.Size = new System.Drawing.Size(40, 20);
            this.nudMinutes.TabIndex = 11;
            // 
            // nudSeconds
            // 
            this.nudSeconds.Location = new System.Drawing.Point(368, 24);
            this.nudSeconds.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudSeconds.Name = "nudSeconds";
            this.nudSeconds.Size = new System.Drawing.Size(40, 20);
            this.nudSeconds.TabIndex = 10;
            // 
            // SurveyCertImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.ClientSize = new System.Drawing.Size(428, 216);
            this.Controls.Add(this.groupExtraInfo);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.tbSite);
            this.Controls.Add(this.lblSurveyFileName);
            this.Controls.Add(this.tbSerialNumber);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.btnFileSelect);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SurveyCertImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Certificate Import";
            this.Load += new System.EventHandler(this.SurveyCertImportForm_Load);
            this.panelButtons.ResumeLayout(false);
            this.groupExtraInfo.ResumeLayout(false);
            this.groupExtraInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Holds the components created with it, such as tipSurveyCertImport, so that Dispose can
        /// release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnFileSelect;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolTip tipSurveyCertImport;
        private System.Windows.Forms.TextBox tbSerialNumber;
        private System.Windows.Forms.TextBox tbSite;
        private System.Windows.Forms.Label lblSurveyFileName;
        private System.Windows.Forms.Panel panelButtons;
        /// <summary>
        /// Panel holding the reading date and time inputs; the validation handler enables or
        /// disables it.
        /// </summary>
        private System.Windows.Forms.Panel groupExtraInfo;
        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.Label lblPhase;
        private System.Windows.Forms.Label lblDepth;
        private System.Windows.Forms.Label lblDateOfReading;
        private System.Windows.Forms.Label lblMinuteSeparator;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.Label lblHourSeparator;
        private System.Windows.Forms.NumericUpDown nudHours;
        private System.Windows.Forms.NumericUpDown nudMinutes;
        private System.Windows.Forms.NumericUpDown nudSeconds;
    }
}
