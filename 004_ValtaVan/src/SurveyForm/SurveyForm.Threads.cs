/*
 * Filters and binds the survey grid, and runs the survey export together with its wait dialog.
 * CreatePleaseWaitForm has to run before ExecuteThread, because it creates the stop and stopped
 * events that ExecuteThread hands, with this form, to SurveyExportThread. The finish delegate it
 * builds defers PleaseWaitFinished through WhenIdle, and PleaseWaitFinished closes the dialog and
 * may open the exported file. ExportDatagridView and PleaseWaitFinished both choose their action
 * from the extension of mAutoExportFile. UpdateGrid reads the filter text and column, which the
 * public properties expose.
 */
using CALVERENCommon.LanguageData;
using ValtaVan;
using ValtaVan.CALVERENData;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        /// <summary>
        /// These signatures take no arguments and return nothing, so a finish handler receives no
        /// result.
        /// </summary>
        public delegate void ExportSurveyThreadFinished();

        public delegate void ReadSurveyThreadFinished();
        public delegate void PopulateSurveyThreadFinished();
        #region private methods
        private void UpdateGrid()
        {
            try
            {
                string filterString;
                string filterValue;
                int decimalTest;
                bool conversionResult;

                // A filter is applied only when both the text and the column are non-empty;
                // otherwise every row is shown.
                if (!String.IsNullOrEmpty(mFilterText) && !String.IsNullOrEmpty(mFilterColumn))
                {
                    filterString = String.Empty;
                    // Single quotes are doubled so the text stays inside the quoted literal, and *
                    // becomes %, which LIKE also treats as a wildcard. For example, O'Br* becomes
                    // O''Br%.
                    filterValue = mFilterText.Replace("'", "''").Replace("*", "%");
                    // An equality test is used only for whole numbers on a non-string column. For
                    // example, 42 on an integer column gives [Col] = 42, while 42 on a string
                    // column or 4.5 on any column falls back to LIKE. The column lookup happens
                    // only after TryParse succeeds, because && stops early.
                    conversionResult = Int32.TryParse(mFilterText, out decimalTest) && CALVERENDataTable.Instance.mDataTable.Columns[mFilterColumn].DataType != typeof(string);
                    if (!conversionResult)
                    {
                        filterString = String.Format("[{0}] LIKE '{1}'", mFilterColumn, filterValue);
                    }
                    else
                    {
                        filterString = String.Format("[{0}] = {1}", mFilterColumn, filterValue);
                    }

                    // The filter is set on the table's DefaultView, so any other binding of that
                    // view sees it too.
                    DataView tempDataView = CALVERENDataTable.Instance.mDataTable.DefaultView;
                    tempDataView.RowFilter = filterString;
                    dgSurveyData.DataSource = tempDataView;
                }
                else
                {
                    // The view's filter is cleared as well as the table being rebound, so the
                    // earlier filter cannot stay on the shared DefaultView.
                    CALVERENDataTable.Instance.mDataTable.DefaultView.RowFilter = string.Empty;
                    dgSurveyData.DataSource = CALVERENDataTable.Instance.mDataTable;
                }

                // Rebinding can keep earlier frozen settings, so every column is unfrozen again.
                foreach (DataGridViewColumn c in dgSurveyData.Columns)
                {
                    c.Frozen = false;
                }
                dgSurveyData.Refresh();
                CreateFilter();
                // Any exception in an earlier step jumps to the catch, is logged, and skips this
                // close.
                m_PopulatePleaseWaitForm.Close(true);
            }
            catch (Exception exception)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SurveyForm.UpdateGrid", exception);
            }
        }
        
        private void CreatePleaseWaitForm()
        {
            try
            {
                // Both events start unsignalled, and each call replaces the previous events and
                // dialog.
                m_ExportSurveyStopEvent = new ManualResetEvent(false);
                m_ExportSurveyStoppedEvent = new ManualResetEvent(false);
                // The finish does not close the dialog directly; it waits for an idle message
                // loop, for the reason given at WhenIdle.
                mExportSurveyThreadFinished = new ExportSurveyThreadFinished(() => WhenIdle(PleaseWaitFinished));
                m_ExportPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();

                string text = LanguageData.Instance.GetTagFromName(Literals.msgExportingData, Literals.DefaultExportingData);
                m_ExportPleaseWaitForm.SetText(text);
            }
            catch (Exception exception)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SurveyForm.CreatePleaseWaitForm", exception);
            }
        }

        private bool ThreadIsRunning()
        {
            if (m_ExportSurveyThread != null)
            {
                // This is false when no export thread has been assigned.
                return m_ExportSurveyThread.IsAlive;
            }
            return false;
        }

        private void ExecuteThread()
        {
            try
            {
                // The export object gets the stop and stopped events and this form; Run is called
                // on whatever thread called ExecuteThread.
                ValtaVan.CALVERENThread.SurveyExportThread surveyExportTherad = new ValtaVan.CALVERENThread.SurveyExportThread(m_ExportSurveyStopEvent, m_ExportSurveyStoppedEvent, this);
                surveyExportTherad.Run();
            }
            catch (Exception exception)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SurveyForm.ExecuteThread", exception);
            }
        }

        private void CreateSurveyForm_Closed(object sender, EventArgs e)
        {
            CreateSurveyFormClosed();
        }
        private void CreateSurveyFormClosed()
        {
            // This closes the export wait dialog, and it must follow CreatePleaseWaitForm, because
            // that is where the dialog is created.
            m_ExportPleaseWaitForm.Close(true);
        }

        private void PleaseWaitFinished()
        {
            try
            {
                // The dialog is closed before any attempt to open the file, so a failed open still
                // leaves it closed.
                m_ExportPleaseWaitForm.Close(true);
                try
                {
                    string extension = System.IO.Path.GetExtension(mAutoExportFile);
                    // String.Compare without options is case-sensitive, so an extension matches
                    // here only when its case equals that of the literal.
                    bool IsCSVFile = String.Compare(extension, Literals.ExportFileExtensionCSV) == 0;
                    bool IsXLSFile = String.Compare(extension, Literals.ExportFileExtensionXLS) == 0;
                    bool IsXLSXFile = String.Compare(extension, Literals.ExportFileExtensionXLSX) == 0;
                    bool IsXLSMFile = String.Compare(extension, Literals.ExportFileExtensionXLSM) == 0;
                    bool UserSelection = AutomaticDataExport.Instance.FileSelectionMode == AutomaticDataExport.FileSelection.UserSelect;
                    // CSV and the two Excel formats are always opened; XLSM is opened only when
                    // the file was chosen by the user, and KML is never opened.
                    if (IsCSVFile ||
                        IsXLSFile ||
                        IsXLSXFile ||
                       (IsXLSMFile && UserSelection))
                    {
                        // An empty result means no program was found for the file, so the file
                        // name is reported between two warning texts and is not opened.
                        string lExceltFileName = CALVERENCommon.Utilities.Utilities.FindExecutable(mAutoExportFile);
                        if (String.IsNullOrEmpty(lExceltFileName))
                        {
                            string exportWarning = LanguageData.Instance.GetTagFromName(Literals.msgExportWarning, Literals.DefaultExportWarning);
                            string exportWarning1 = LanguageData.Instance.GetTagFromName(Literals.msgExportWarning1, Literals.DefaultExportWarning1);
                            SystemMessageData.SytemMessageData.Instance.Text(exportWarning, SystemMessageData.SytemMessageData.Message.Warning);
                            SystemMessageData.SytemMessageData.Instance.Text(mAutoExportFile, SystemMessageData.SytemMessageData.Message.Warning);
                            SystemMessageData.SytemMessageData.Instance.Text(exportWarning1, SystemMessageData.SytemMessageData.Message.Warning);
                            SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
                        }
                        else
                        {
                            // Process.Start opens the file with its associated program; the using
                            // statement only disposes the Process object and does not close that
                            // program.
                            using (Process P = Process.Start(mAutoExportFile))
                            {
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // This reports a failure to open the file to the user as an error, naming the
                    // file.
                    CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SurveyForm.PleaseWaitFinished", exception);
                    string exportFileOpenFailed = LanguageData.Instance.GetTagFromName(Literals.msgExportFileOpenFailed, Literals.DefaultExportFileOpenFailed);
                    SystemMessageData.SytemMessageData.Instance.Text(exportFileOpenFailed, SystemMessageData.SytemMessageData.Message.Error);
                    SystemMessageData.SytemMessageData.Instance.Text(mAutoExportFile, SystemMessageData.SytemMessageData.Message.Error);
                    SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Error);
                }
            }
            catch (Exception exception)
            {
                // This is reached only when closing the dialog, or the reporting itself, throws;
                // it is only logged.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SurveyForm.PleaseWaitFinished", exception);
            }
        }

       
        #endregion

        public ToolStripButton ReadSurveyMeasurementsToolStripButton
        {
            get { return btnSaveSurvey; }
            set { btnSaveSurvey = value; }
        }

        public ToolStripComboBox SurveyMeasurementsSerialNumberToolStripComboBox
        {
            get { return cmbSurveys; }
            set { cmbSurveys = value; }
        }

        /// <summary>
        /// UpdateGrid reads FilterText and FilterColumn; the setters only store values, and the
        /// grid changes on the next UpdateGrid.
        /// </summary>
        public string FilterText
        {
            get { return mFilterText; }
            set { mFilterText = value; }
        }

        public string FilterColumn
        {
            get { return mFilterColumn; }
            set { mFilterColumn = value; }
        }

        public ToolStripTextBox FilterToolStripTextBox
        {
            get { return txtSearch; }
            set { txtSearch = value; }
        }

        public ToolStripComboBox FilterToolStripComboBox
        {
            get { return cmbSearchField; }
            set { cmbSearchField = value; }
        }

        private void ExportDatagridView()
        {
            String extension = System.IO.Path.GetExtension(mAutoExportFile);
            // These comparisons ignore case, so .CSV and .csv choose the same writer.
            if (String.Compare(extension, Literals.ExportFileExtensionCSV, StringComparison.OrdinalIgnoreCase) == 0)
            {
                ExportCSVSurveyFile(mAutoExportFile);
            }
            else if (String.Compare(extension, Literals.ExportFileExtensionXLS, StringComparison.OrdinalIgnoreCase) == 0 ||
                     String.Compare(extension, Literals.ExportFileExtensionXLSX, StringComparison.OrdinalIgnoreCase) == 0)
            {
                NewExportXLSSurveyFile(mAutoExportFile);
                // After an Excel file is written, its date and time columns, named by the string
                // resources, are converted.
                SyteVik.Excel.ExcelDateFormatConversion(mAutoExportFile, new string[] { Resources.StringResources.StrDate }, new string[] { Resources.StringResources.StrTime });
            }
            else
            {
                // Every other extension, including XLSM or none at all, is written as KML.
                ExportKMLSurveyFile(mAutoExportFile);
            }
        }
    }
}
