/*
 * The data window's pieces that the other parts name but none holds: its state fields, the
 * columns it reads by name, the viewer's own toolbar buttons (get data, export, KML options) and
 * the reference and export steps their jobs need. The columns are the
 * cMRXColumnData columns that PopulateDataGrid makes.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;

using CALVERENCommon;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using LanmeTix.Event;
using SyteVik;

namespace LanmeTix
{
    public partial class CALVERENDataForm : Form
    {
        #region Constants
        // the temporary file of an export, beside the target
        private const string ExtensionImportGridCSV = ".tmp";
        // the Excel workbooks an export writes through SyteVik.Excel
        private const string ExcelFile = ".xlsx";
        private const string Excel97File = ".xls";
        // the modem layout sorted by its computer column; the logger table has none, so its
        // records keep the order of the logging files
        private const string m_SortColumnName = "ComputerName";
        private const string m_UserTypeColumnName = "UserType";
        #endregion

        #region Fields
        // the quick filter: a column and the text its cells must hold
        private string m_FilterModule = string.Empty;
        private string m_FilterValue = string.Empty;
        // the file the export writes (and then opens)
        private string m_ConfigurationFilename = string.Empty;
        private bool m_ExitApplication = false;
        private bool m_IsAdminUser = false;
        // the reference chosen in the reference drop-down
        private string mszReference = string.Empty;
        // the horizontal scroll kept over a change of the selection
        private int mHorizontalScrollingOffset = 0;
        private bool mSelectionChanged = false;

        // the columns the window reads by name
        private readonly string mszUnitIdColumn = cMRXColumnData.SerialNumber.ToString();
        private readonly string mszSequenceColumn = cMRXColumnData.Sequence.ToString();
        private readonly string mszDateTimeStampColumn = cMRXColumnData.Date.ToString();
        private readonly string mszDateTimeKey = cMRXColumnData.Date.ToString();
        private readonly string mszTimeZoneColumn = cMRXColumnData.TimeOffset.ToString();
        private readonly string mszReferenceColumn = cMRXColumnData.Time.ToString();
        private readonly string mszSatellitesColumn = cMRXColumnData.GpsSatellite.ToString();
        private readonly string mszPrecisionColumn = cMRXColumnData.HDop.ToString();
        private readonly string mszGpsQualityColumn = cMRXColumnData.GpsFlag.ToString();
        private readonly string mszLatitudeColumn = cMRXColumnData.GpsLat.ToString();
        private readonly string mszLongitudeColumn = cMRXColumnData.GpsLon.ToString();
        private readonly string mszAltitudeColumn = cMRXColumnData.Altitude.ToString();
        // a record holds the battery's level, not its voltage, and the locate and 4 Hz currents
        private readonly string mszBatteryVoltageColumn = cMRXColumnData.Bat.ToString();
        private readonly string mszTotalVoltageColumn = cMRXColumnData.Bat.ToString();
        private readonly string mszBatteryCurrentColumn = cMRXColumnData.Current.ToString();
        private readonly string mszBatteryCurrentDischargeColumn = cMRXColumnData.PcmCurrent4Hz.ToString();

        // the columns of a KML placemark's description
        private readonly string ColumnLocation = cMRXColumnData.Time.ToString();
        private readonly string ColumnCentreFix = cMRXColumnData.GpsFlag.ToString();
        private readonly string ColumnSurveyDate = cMRXColumnData.Date.ToString();
        private readonly string ColumnSurveyTime = cMRXColumnData.TimeOffset.ToString();
        private readonly string ColumnSurveyMode = cMRXColumnData.MasterMode.ToString();
        private readonly string ColumnDataLogMode = cMRXColumnData.TxMode.ToString();
        private readonly string ColumnAccessory = cMRXColumnData.Accessory.ToString();
        private readonly string ColumnFaultFindArrow = cMRXColumnData.FFArrow.ToString();
        private readonly string ColumnUserWarnings = cMRXColumnData.Warn.ToString();
        private readonly string ColumnBattery = cMRXColumnData.Bat.ToString();
        private readonly string ColumnStrikeAlertSounding = cMRXColumnData.Sound.ToString();
        private readonly string ColumnAccessoryType = cMRXColumnData.Acc.ToString();
        private readonly string ColumnTemperature = cMRXColumnData.Temp.ToString();
        private readonly string ColumnLeftRightArrows = cMRXColumnData.Arr.ToString();
        private readonly string ColumnSurveyDopStatus = cMRXColumnData.Gpsd.ToString();
        private readonly string ColumnDataLogDopStatus = cMRXColumnData.Gpsd.ToString();
        private readonly string ColumnDepth = cMRXColumnData.Depth.ToString();
        private readonly string ColumnCurrent = cMRXColumnData.Current.ToString();
        private readonly string ColumnCdPhase = cMRXColumnData.CD_Phase.ToString();
        private readonly string ColumnSignalStrength = cMRXColumnData.S.ToString();
        private readonly string ColumnFaultFindPhase = cMRXColumnData.FFPhase.ToString();
        private readonly string ColumnFaultFindSignal = cMRXColumnData.FFSignal.ToString();
        private readonly string ColumnGain = cMRXColumnData.Gain.ToString();
        private readonly string ColumnGpsMode = cMRXColumnData.GpsMode.ToString();
        private readonly string ColumnOverloadWarning = cMRXColumnData.Overload.ToString();
        private readonly string ColumnAudioIndication = cMRXColumnData.Dicat.ToString();
        private readonly string ColumnCdReset = cMRXColumnData.CDReset.ToString();
        private readonly string ColumnKeyStroke = cMRXColumnData.Key.ToString();
        private readonly string ColumnMenuActive = cMRXColumnData.Menu.ToString();
        private readonly string ColumnBluetoothEnabled = cMRXColumnData.BTooth.ToString();
        private readonly string ColumnSideStep = cMRXColumnData.SideStep.ToString();
        private readonly string ColumnLanguage = cMRXColumnData.SystemLanguage.ToString();
        private readonly string ColumnDepthUnits = cMRXColumnData.DepthUnits.ToString();
        private readonly string ColumnPowerSetting = cMRXColumnData.PowerSetting.ToString();
        private readonly string ColumnCompassEnabled = cMRXColumnData.CompassActive.ToString();

        // the viewer's toolbar buttons and the status strip's selection count
        private ToolStripSeparator mViewerSeparator;
        private ToolStripButton buttonGetData;
        private ToolStripButton exportToExcelToolStripButton;
        private ToolStripButton buttonKMLOptions;
        private ToolStripStatusLabel mToolStripExportSelectedLocationMessage;

        // the chart toolbar's voltage button of the layout ShowBatteryChart was written for
        // (it tells the chart's columns by the button's name): this layout has no chart
        // buttons, and under mono the chart can't run (no WPF), so nothing calls it
        private ToolStripButton mVoltageStyleButton;

        // the modem layout's buttons and console items: the language change sets their texts;
        // the buttons have no code and the console (UpdateDataCollectionConsole) has no
        // caller, so none of them is on the toolbar
        private ToolStripButton getReferenceDataToolStripButton;
        private ToolStripButton showGraphToolStripButton;
        private ToolStripButton resetSelectToolStripButton;
        private ToolStripMenuItem exportReferenceDataToolStripMenuItem;
        private ToolStripMenuItem exportToExcelConsoleMenuItem;
        private ToolStripMenuItem showGraphConsoleMenuItem;
        private ToolStripMenuItem exportReferenceDataExtConsoleMenuItem;
        #endregion

        #region Properties
        //===========================================================================
        // The postfix of the logging files the window reads
        //===========================================================================
        private string mszLogFilePostfix
        {
            get { return m_bIsPcmXMode ? CALVERENLoggingData.LogFilePostfixPcm : CALVERENLoggingData.LogFilePostfix; }
        }
        #endregion

        #region Controls
        //===========================================================================
        // The viewer's buttons beside the designer's toolbar, and the window's
        // handlers that the designer does not attach
        //===========================================================================
        private void InitializeViewerComponent()
        {
            mViewerSeparator = new ToolStripSeparator();
            buttonGetData = new ToolStripButton();
            buttonGetData.Name = "buttonGetData";
            buttonGetData.Click += new EventHandler(buttonGetData_Click);
            exportToExcelToolStripButton = new ToolStripButton();
            exportToExcelToolStripButton.Name = "exportToExcelToolStripButton";
            exportToExcelToolStripButton.Click += new EventHandler(exportToExcelToolStripButton_Click);
            buttonKMLOptions = new ToolStripButton();
            buttonKMLOptions.Name = "buttonKMLOptions";
            buttonKMLOptions.Text = LanguageData.Instance.GetTagFromName("iKMLOptions", "KML Options");
            buttonKMLOptions.Click += new EventHandler(buttonKMLOptions_Click);
            tsSpreadSheet.Items.AddRange(new ToolStripItem[] { mViewerSeparator, buttonGetData, exportToExcelToolStripButton, buttonKMLOptions });

            mToolStripExportSelectedLocationMessage = new ToolStripStatusLabel();
            mToolStripExportSelectedLocationMessage.Name = "mToolStripExportSelectedLocationMessage";
            tSpSelectRows.Items.Add(mToolStripExportSelectedLocationMessage);
            // mono sizes an auto-sized text box of a status strip to nothing: give it the designer's width
            tbFilterValue.AutoSize = false;
            tbFilterValue.Width = 140;

            getReferenceDataToolStripButton = new ToolStripButton();
            showGraphToolStripButton = new ToolStripButton();
            resetSelectToolStripButton = new ToolStripButton();
            exportReferenceDataToolStripMenuItem = new ToolStripMenuItem();
            exportToExcelConsoleMenuItem = new ToolStripMenuItem();
            showGraphConsoleMenuItem = new ToolStripMenuItem();
            exportReferenceDataExtConsoleMenuItem = new ToolStripMenuItem();

            this.FormClosing += new FormClosingEventHandler(CALVERENDataForm_FormClosing);

            try
            {
                m_IsAdminUser = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.InitializeViewerComponent", ex);
            }
        }
        #endregion

        #region Events
        //===========================================================================
        // The field chooser, the data filter and the options dialog report a
        // change: the records are loaded again with it
        //===========================================================================
        private void FormManager_EventHandler(object source, EventArgs e)
        {
            try
            {
                // the kept horizontal scroll belongs to the columns shown so far
                mHorizontalScrollingOffset = 0;
                DCGetData();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.FormManager_EventHandler", ex);
            }
        }
        #endregion

        #region Reference
        //===========================================================================
        // The reference drop-down is there while rows are selected, and opens with
        // the reference of the selected row, so that entering the same text again
        // changes nothing
        //===========================================================================
        private void PopulateDataSet()
        {
            try
            {
                bool bSelected = 0 < dgvDataSpreadSheet.SelectedRows.Count;
                referenceButton.Visible = bSelected;
                referenceButton.Enabled = bSelected;
                if (bSelected && dgvDataSpreadSheet.Columns.Contains(mszReferenceColumn))
                {
                    referenceControl.Text = dgvDataSpreadSheet.SelectedRows[0].Cells[mszReferenceColumn].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.PopulateDataSet", ex);
            }
        }

        //===========================================================================
        // Called on the form's thread once the reference is in the logging files:
        // the grid lets go of the table, which the worker then reads anew and the
        // completion binds again
        //===========================================================================
        private void UpdateRowReference()
        {
            try
            {
                dgvDataSpreadSheet.DataSource = null;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.UpdateRowReference", ex);
            }
        }
        #endregion

        #region Export
        //===========================================================================
        // The export thread's work: an Excel workbook through SyteVik.Excel, any
        // other file through Output (semicolon, CSV, TXT, KML)
        //===========================================================================
        public void ExportRows()
        {
            string szExtension = Path.GetExtension(m_ConfigurationFilename).ToLowerInvariant();
            if (szExtension == ExcelFile || szExtension == Excel97File)
            {
                ExportExcel(szExtension == Excel97File);
            }
            else
            {
                Output();
            }
        }

        //===========================================================================
        // The selected rows as a workbook: written as delimited text beside the
        // target, turned into the workbook of the same name by SyteVik.Excel, then
        // the date and time columns get their formats
        //===========================================================================
        private void ExportExcel(bool bIsExcel97_2003)
        {
            try
            {
                string szTempFile = Path.ChangeExtension(m_ConfigurationFilename, ExtensionImportGridCSV);
                OutputSemicolon(this, new OutputEventArgs(szTempFile));
                Excel.ReFormatCSV(szTempFile, bIsExcel97_2003);
                File.Delete(szTempFile);
                Excel.ExcelDateFormatConversion(m_ConfigurationFilename, new string[] { mszDateTimeKey }, new string[] { mszTimeZoneColumn });
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.ExportExcel", ex);
            }
        }
        #endregion

        #region KML description
        //===========================================================================
        // The pieces of a placemark's description: as HTML tables when
        // bProgramMode, else as plain lines
        //===========================================================================
        private string GetMultiLineString(bool bProgramMode, string sColourHeaders, string sText)
        {
            try
            {
                if (bProgramMode)
                {
                    return "<table style='BACKGROUND-COLOR: #" + sColourHeaders + "' width='100%'><tr><td><strong>" + sText + "</strong></td></tr></table>" + Environment.NewLine;
                }
                return sText + Environment.NewLine;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.GetMultiLineString", ex);
                return string.Empty;
            }
        }

        private string PreFiveLocateTableBegin(bool bProgramMode)
        {
            return bProgramMode ? "<table width='100%'>" + Environment.NewLine : string.Empty;
        }

        private string GetParam(bool bProgramMode, string sColourHeaders, string sName, string sData, string sUnits)
        {
            try
            {
                if (bProgramMode)
                {
                    return "<tr style='BACKGROUND-COLOR: #" + sColourHeaders + "'><td width='7%'><strong>" + sName + "</strong></td><td>" + sData + sUnits + "</td></tr>" + Environment.NewLine;
                }
                return sName + ": " + sData + sUnits + Environment.NewLine;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.GetParam", ex);
                return string.Empty;
            }
        }

        private string PreFiveLocateTableEnd(bool bProgramMode)
        {
            return bProgramMode ? "</table>" + Environment.NewLine : string.Empty;
        }
        #endregion
    }
}
