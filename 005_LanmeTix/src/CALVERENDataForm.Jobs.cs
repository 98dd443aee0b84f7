/*
 * Loads station data into a grid, fetches reference data and exports results to spreadsheet files,
 * keeping the form responsive by running each job on a worker thread. Each job follows the same
 * order: clear its pair of wait handles, start a named thread that builds a process object with
 * those handles and this form, then block on the modal mPleaseWaitForm. A completion method on the
 * form (CALVERENPopulateCompleted, UpdateGridWithReferenceData or ExportCompleted) binds or opens
 * the result and closes mPleaseWaitForm, which lets the blocked caller return. The shared
 * CALVERENDataTable singleton holds the rows and counters that the grid, the console menu and the
 * export read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENRegistry;
using LanmeTix.Properties;

namespace LanmeTix
{
#region CALVERENDataForm
    public partial class CALVERENDataForm : Form
    {
        #region FormEvents
        /// <summary>
        /// Runs once when the form is first shown: it loads the grid before the texts are
        /// localised, so the first fetch happens with the designer texts still in place.
        /// </summary>
        private void CALVERENDataForm_Load(object sender, EventArgs e)
        {
            // Any failure is logged rather than shown, so the form still opens with whatever state
            // was reached.
            try
            {
                //Exit Application
                if (m_ExitApplication)
                {
                    Application.Exit();
                    return;
                }

                // Blocks here until the first data fetch finishes, because DCGetData waits on a
                // modal progress dialog.
                DCGetData();
                // The language texts must be applied before the admin or user suffix is appended,
                // because this call replaces Text and would drop a suffix added earlier.
                CALVERENDataForm_languageChanged(this, new EventArgs());
                
                //Append admin text                
                this.Text += m_IsAdminUser ? (" " + Resources.TitleTextAdmin) : (" " + Resources.TitleTextUser);

                // Watch the logging files for new records from now on.
                BeginWatchdogProcess();

            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.CALVERENDataFormLoadException, exceptionObj);
            }
        }

        /// <summary>
        /// Sets every visible label and tooltip from the language tags, and runs again whenever the
        /// language changes, so it must stay repeatable. Each lookup pairs a tag name with a
        /// resource text of the same meaning.
        /// </summary>
        private void CALVERENDataForm_languageChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Replaces the whole title, which also removes any admin or user suffix added at
                // load.
                Text = LanguageData.Instance.GetTagFromName("CALVERENDataFormText", Resources.DCTitleText);
                buttonGetData.Text = LanguageData.Instance.GetTagFromName("ButtonGetData", Resources.GetData) + " ...";
                buttonGetData.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTipGetData", Resources.TooltipGetData);
                getReferenceDataToolStripButton.Text = LanguageData.Instance.GetTagFromName("MenuGetReferenceData", Resources.GetreferenceDataText);
                getReferenceDataToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipGetReferenceData", Resources.TooltipReferenceData);
                exportToExcelToolStripButton.Text = LanguageData.Instance.GetTagFromName("MenuExportToExcel", Resources.ExportExceltext);
                exportToExcelToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipExportToExcel", Resources.ToolTipExportExcelModem); ;
                showGraphToolStripButton.Text = LanguageData.Instance.GetTagFromName("MenuShowGraph", Resources.ShowReferenceGraphText);
                showGraphToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipShowGraph", Resources.ShowGraphToolTip);
                resetSelectToolStripButton.Text = LanguageData.Instance.GetTagFromName("MenuResetSelect", Resources.ResetSelectionText);
                resetSelectToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipResetSelect", Resources.ResetSelectionToolTip);
                //CALVERENResult                        
                dgvDataSpreadSheet.TopLeftHeaderCell.Value = LanguageData.Instance.GetTagFromName("CALVERENResult", Resources.CalverenSequenceCheckText);
                dgvDataSpreadSheet.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // A regular-weight copy of the grid font is built so the top-left caption does not
                // take the header's default styling.
                dgvDataSpreadSheet.TopLeftHeaderCell.Style.Font = new Font(dgvDataSpreadSheet.Font, FontStyle.Regular);
                //Export Reference Data 
                exportReferenceDataToolStripMenuItem.Text = LanguageData.Instance.GetTagFromName("MenuExportReferenceExcel", Resources.ExportReferenceExcelText) + " ...";
                // Only the console tooltips are set here; their Text values are rebuilt in
                // UpdateDataCollectionConsole, where status messages are appended.
                exportToExcelConsoleMenuItem.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipExportExcelModem", Resources.ToolTipExportExcelModem);
                showGraphConsoleMenuItem.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipExportExcelReference", Resources.ToolTipExportExcelReference);
                exportReferenceDataExtConsoleMenuItem.ToolTipText = LanguageData.Instance.GetTagFromName("TooltipToggleMSExclusion", Resources.ToolTipToggleMSExclusion);
            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.CALVERENDataFormLanguageChangedException, exceptionObj);
            }
        }

        /// <summary>
        /// Starts a fresh fetch with no filter applied.
        /// </summary>
        private void buttonGetData_Click(object sender, EventArgs e)
        {
            try
            {
                //reset
                cbFilterOn.Items.Clear();
                // Clearing both filter fields makes CALVERENPopulateCompleted take its unfiltered
                // branch and bind the whole table.
                tbFilterValue.Clear();
                m_FilterValue = string.Empty;
                m_FilterModule = string.Empty;
                DCGetData();
            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.GetDataException, exceptionObj);
            }
        }      

        /// <summary>
        /// Starts the fetch worker and blocks the calling UI code on the modal progress dialog
        /// until CALVERENPopulateCompleted closes it.
        /// </summary>
        private void DCGetData()
        {
            // Counters and the grid binding are cleared first, so the grid shows nothing stale
            // while the worker refills the shared table.
            try
            {
                //reset the number of rows
                CALVERENDataTable.CALVERENDataTable.Instance.mRows = 0;
                CALVERENDataTable.CALVERENDataTable.Instance.mColumns = 0;
                // Unbinding before Rows.Clear is required, because a data-bound DataGridView does
                // not allow its rows to be cleared directly.
                // (mono's grid keeps its first shown column over the unbinding and fails to paint the
                // empty grid while it is scrolled sideways: back to the first column first)
                if (0 < dgvDataSpreadSheet.Rows.Count) dgvDataSpreadSheet.CurrentCell = dgvDataSpreadSheet.Rows[0].Cells[0];
                dgvDataSpreadSheet.DataSource = null;
                dgvDataSpreadSheet.Rows.Clear();

                // Both handles are reset before the thread starts, so the worker begins
                // unsignalled and cannot see a signal left over from an earlier run.
                mPopulateThreadSignal.Reset();
                mPopulateCancelSignal.Reset();

                mPopulateThread = new Thread(new ThreadStart(DoPopulate));
                mPopulateThread.Name = "FetchDataThread";
                // The thread is started before ShowDialog because ShowDialog does not return until
                // the dialog is closed.
                mPopulateThread.Start();
                mPleaseWaitForm.ShowDialog();
            }
            catch (Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.DCGetDataException, exceptionObj);
            }
        }
        
        /// <summary>
        /// Creates a new thread and populates the datatable
        /// </summary>
        private void DoPopulate()
        {
            // Runs on the worker thread; the process object reports completion, and an exception
            // here is logged and closes the progress dialog.
            try
            {
                // The process receives both wait handles and this form, which is how it reaches
                // the completion method.
                LanmeTix.PopulateProcess.PopulateProcess populateProcess = new LanmeTix.PopulateProcess.PopulateProcess(mPopulateThreadSignal,
                                                                                mPopulateCancelSignal, this);
                populateProcess.Run();
            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.DoPopulateException, exceptionObj);
                BeginInvoke(new MethodInvoker(mPleaseWaitForm.Close));
            }
        }

        /// <summary>
        /// The text is sorted in order of configuration and displayed in the grid
        /// </summary>
        private void CALVERENPopulateCompleted()
        {
            try
            {
                #region UpdateGridView
                //Sorting data in the prefefined order
                List<string> visibleFields = new List<string>();
                // The sort column counts only if it is among the configured visible fields, so a
                // hidden column never drives the order.
                DataCollectionData.DataCollectionData.Instance.GetVisibleFields(ref visibleFields);
                //Sort using the ComputerName              
				if (visibleFields.Contains(m_SortColumnName))
				{
					// Rows are ordered first by the sort column and then by CreationDate inside
					// equal values, for example a column X gives the sort "X,CreationDate".
					CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.DefaultView.Sort = m_SortColumnName + "," + "CreationDate";
				}
				//IF the computer does not show in the sort then do not sort
                else
                {
                    // An empty sort string clears any sort set by an earlier run.
                    CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.DefaultView.Sort = string.Empty;
                }

                // A filter applies only when both the column and the value are set; if either is
                // empty the whole table is bound.
                if (!string.IsNullOrEmpty(m_FilterModule) && !string.IsNullOrEmpty(m_FilterValue))
                {
                    string strFilter;
                    int i = 0;
                    strFilter = string.Empty;
                    // Single quotes are doubled so the value stays inside the quoted filter
                    // literal, for example a'b becomes a''b; the wildcards % and * and brackets are bracketed.
                    string filterValue = System.Text.RegularExpressions.Regex.Replace(m_FilterValue.Replace("'", "''"), @"[\[\]%*]", "[$0]");
                    // Numeric or not, the value is matched as a substring: column Port with value
                    // 12 gives "Convert([Port], 'System.String') like '%12%'".
                    if (int.TryParse(m_FilterValue, out i))
                    {
                        strFilter = string.Format("Convert([{0}], 'System.String') like '%{1}%'", m_FilterModule, filterValue);
                    }
                    else
                    {
                        strFilter = string.Format("Convert([{0}], 'System.String') like '%{1}%'", m_FilterModule, filterValue);
                    }

                    DataView tempDataView = CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.DefaultView;
                    // The filter is set on the table's DefaultView, the same view that holds the
                    // sort, so both apply to what the grid shows.
                    tempDataView.RowFilter = strFilter;

                    dgvDataSpreadSheet.DataSource = tempDataView;
                }
                else
                {
                    dgvDataSpreadSheet.DataSource = CALVERENDataTable.CALVERENDataTable.Instance.mDataTable; 
                }
                
                // Binding can bring in frozen columns, so every column is unfrozen to let all of
                // them scroll sideways.
                foreach (DataGridViewColumn column in dgvDataSpreadSheet.Columns)
                {
                    column.Frozen = false;
                }
                // The filter choices are rebuilt from the newly bound columns before the dialog
                // closes.
                CreateFilter();
                // Closing the modal progress dialog lets the pending ShowDialog in DCGetData
                // return.
                mPleaseWaitForm.Close();
                #endregion
            }
            catch (Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.CALVERENPopulateCompletedException, exceptionObj);
                mPleaseWaitForm.Close();
            }
        }
        
        /// <summary>
        /// Get data from selected modem - in ReferenceData class
        /// </summary>
        private void DoGetReferenceData()
        {
            // Same start-and-wait pattern as DCGetData, but with the reference wait handles and
            // thread; the current grid binding is left in place until UpdateGridWithReferenceData
            // rebinds it.
            try
            {
                CALVERENDataTable.CALVERENDataTable.Instance.mRows = 0;
                CALVERENDataTable.CALVERENDataTable.Instance.mColumns = 0;

                mReferenceGenerateSignal.Reset();
                mReferenceGenerateCancelSignal.Reset();

                mReferenceThread = new Thread(new ThreadStart(DoReferencePopulate));
                mReferenceThread.Name = "FetchReferencedataThread";
                mReferenceThread.Start();
                // Blocks until UpdateGridWithReferenceData closes the dialog.
                mPleaseWaitForm.ShowDialog();
            }
            catch (Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.DCGetReferenceDataException, exceptionObj);
            }
        }

        /// <summary>
        /// Creates a new thread and populates the datatable
        /// </summary>
        private void DoReferencePopulate()
        {
            // Runs on the reference worker thread and hands its wait handles and this form to the
            // reference process.
            try
            {
                LanmeTix.ReferenceProcess.ReferenceProcess populateProcess = new LanmeTix.ReferenceProcess.ReferenceProcess(mReferenceGenerateSignal,
                                                                                mReferenceGenerateCancelSignal, this);
                populateProcess.Run();
            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.DoReferencePopulateException, exceptionObj);
                BeginInvoke(new MethodInvoker(mPleaseWaitForm.Close));
            }
        }

        /// <summary>
        /// Update grid with reference data
        /// </summary>
        private void UpdateGridWithReferenceData()
        {
            // Binds the whole shared table with no filter step, unlike CALVERENPopulateCompleted.
            try
            {                
                //Populate the grid                
                dgvDataSpreadSheet.DataSource = CALVERENDataTable.CALVERENDataTable.Instance.mDataTable;
                foreach (DataGridViewColumn column in dgvDataSpreadSheet.Columns)
                {
                    column.Frozen = false;
                }

                // Releases the ShowDialog waiting in DoGetReferenceData.
                mPleaseWaitForm.Close();
            }
            catch (Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.UpdateGridWithReferenceDataException, exceptionObj);
            }
        }

        /// <summary>
        /// Set console text
        /// </summary>
        private void UpdateDataCollectionConsole()
        {
            // Rebuilds the three console item texts from their base tags and appends any reason
            // that blocks an item, then enables or disables each item to match.
            try
            {
                //Reset console text        
                exportToExcelConsoleMenuItem.Text = LanguageData.Instance.GetTagFromName("MenuExportToExcel", Resources.ExportExceltext);
                showGraphConsoleMenuItem.Text = LanguageData.Instance.GetTagFromName("MenuShowGraph", Resources.ShowReferenceGraphText);
                exportReferenceDataExtConsoleMenuItem.Text = LanguageData.Instance.GetTagFromName("MenuExportReferenceExcel", Resources.ExportReferenceExcelText) + LanguageData.Instance.GetTagFromName("MenuExportReferenceExcelExtended", Resources.ExtendedMenuText);

                //Global statements to activate / deactivate
                bool activateExportExcel = true;
                bool activateExportReferenceExcel = true;

                // With no rows in the shared table, all three items are disabled and each shows
                // the no-data message.
                if (CALVERENDataTable.CALVERENDataTable.Instance.mRows == 0)
                {
                    //No data
                    activateExportExcel = false;
                    activateExportReferenceExcel = false;
                    string referenceExportExcelText = LanguageData.Instance.GetTagFromName("ReferenceExportMsgNoData", Resources.ReferenceExportMsgNoData);
                    //Activate error messaages     
                    exportToExcelConsoleMenuItem.Text += referenceExportExcelText;
                    showGraphConsoleMenuItem.Text += referenceExportExcelText;
                    exportReferenceDataExtConsoleMenuItem.Text += referenceExportExcelText;
                }
                else
                {
                    //Check for visibilities
                    if (DataCollectionData.DataCollectionData.Instance.Default)
                    {
                        // The extended reference export needs at least one row that is both
                        // visible and selected and whose user-type cell matches one of the three
                        // known types; the scan stops at the first match.
                        bool bFound = false;
                        foreach (DataGridViewRow row in dgvDataSpreadSheet.Rows)
                        {
                            if (row.Visible && row.Selected)
                            {
                                //is the row selected
                                if (0 == string.Compare(row.Cells[m_UserTypeColumnName].Value.ToString(), Resources.UserTypePC) ||
                                    0 == string.Compare(row.Cells[m_UserTypeColumnName].Value.ToString(), Resources.UserTypeModem) ||
                                    0 == string.Compare(row.Cells[m_UserTypeColumnName].Value.ToString(), Resources.UserTypeMedia))
                                {
                                    bFound = true;
                                    break;
                                }
                            }
                        }
                        // With no qualifying selected row, only the extended reference item is
                        // disabled; plain export and graph stay enabled.
                        if (!bFound)
                        {
                            string referenceExportExcelText = LanguageData.Instance.GetTagFromName("ReferenceExportMsgSelection", Resources.ReferenceExportMsgSelection);
                            //Activate error messaages                    
                            exportReferenceDataExtConsoleMenuItem.Text += referenceExportExcelText;
                            //Selection deactivated
                            activateExportReferenceExcel = false;
                        }
                    }
                    else
                    {
                        // When the visibility setting is not the default one, the extended
                        // reference export is blocked whatever the selection.
                        string referenceExportExcelText = LanguageData.Instance.GetTagFromName("ReferenceExportMsgVisibility", Resources.ReferenceExportMsgVisibility);
                        //Activate error messaages     
                        exportReferenceDataExtConsoleMenuItem.Text += referenceExportExcelText;
                        //Visibility not default
                        activateExportReferenceExcel = false;
                    }
                }
                //Activate / Deactivate                     
                exportToExcelConsoleMenuItem.Enabled = activateExportExcel;
                showGraphConsoleMenuItem.Enabled = activateExportExcel;
                exportReferenceDataExtConsoleMenuItem.Enabled = activateExportReferenceExcel;
            }
            catch (Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.UpdateDataCollectionConsoleException, exceptionObj);
            }
        }

        /// <summary>
        /// Export data to excel from the console menu.
        /// </summary>
        private void exportToExcelConsoleMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the data folder from the registry as the start folder and a time-stamped
            // default name; the chosen path goes into m_ConfigurationFilename, which
            // ExportCompleted later opens.
            try
            {
                // configure save file dialog box
                string strDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref strDataFolder);

                sfdPCMFileOutput.InitialDirectory = strDataFolder;
                sfdPCMFileOutput.OverwritePrompt = true;
                sfdPCMFileOutput.FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture);
                // The console export always offers the standard filter, whatever the row count.
                sfdPCMFileOutput.Filter = Resources.FileFilterModemExport;

                // show save file dialog box
                DialogResult selected = sfdPCMFileOutput.ShowDialog();

                if (selected == DialogResult.OK)
                {
                    m_ConfigurationFilename = sfdPCMFileOutput.FileName;
                    ExportToExcelData();
                }
            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.ExportToExceException, exceptionObj);
            }
        }

        /// <summary>
        /// Export data to excel.        
        /// </summary>
        private void exportToExcelToolStripButton_Click(object sender, EventArgs e)
        {
            // Same dialog set-up as the console export, except that the file filter depends on how
            // many rows the grid holds.
            try
            {
                // configure save file dialog box
                string strDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref strDataFolder);

                sfdPCMFileOutput.InitialDirectory = strDataFolder;
                sfdPCMFileOutput.OverwritePrompt = true;
                sfdPCMFileOutput.FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture);

                // More than 65535 grid rows switches to the extended filter, for example 70000
                // rows gives the extended list and exactly 65535 gives the standard one.
                if (dgvDataSpreadSheet.RowCount > 65535)
                {
                    sfdPCMFileOutput.Filter =  Resources.FileFilterModemExportExtended;
                }
                else
                {
                    sfdPCMFileOutput.Filter = Resources.FileFilterModemExport;
                }

                // show save file dialog box
                DialogResult selected = sfdPCMFileOutput.ShowDialog();

                if (selected == DialogResult.OK)
                {
                    m_ConfigurationFilename = sfdPCMFileOutput.FileName;

                    ExportToExcelData();
                }

            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.ExportToExceException, exceptionObj);
            }
        }

        /// <summary>
        /// Export data to three worksheets to excel.        
        /// </summary>
        private void exportToExcelX3ToolStripButton_Click(object sender, EventArgs e)
        {
            // Always offers the extended filter, and uses a new local dialog that hides the form's
            // saveFileDialog1 field, so no settings carry over between uses.
            try
            {
                // configure save file dialog box
                string strDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref strDataFolder);

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = strDataFolder;
                saveFileDialog1.OverwritePrompt = true;
                saveFileDialog1.FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture);
                saveFileDialog1.Filter = Resources.FileFilterModemExportExtended;

                // show save file dialog box
                DialogResult selected = saveFileDialog1.ShowDialog();

                if (selected == DialogResult.OK)
                {
                    m_ConfigurationFilename = saveFileDialog1.FileName;
                    ExportToExcelData();
                }

            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.ExportToExceException, exceptionObj);
            }
        }

        /// <summary>
        /// Starts the export worker and blocks on the progress dialog until ExportCompleted closes
        /// it; m_ConfigurationFilename must be set before this is called.
        /// </summary>
        private void ExportToExcelData()
        {
            try
            {
                // The export handles are reset so the worker starts unsignalled for this run.
                mExportThreadSignal.Reset();
                mExportCancelSignal.Reset();

                mExportThread = new Thread(new ThreadStart(ExportThread));
                mExportThread.Name = "ExportThread";
                mExportThread.Start();
                mPleaseWaitForm.ShowDialog();
            }
            catch (Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.ExportToExcelDataException, exceptionObj);
            }
        }

        /// <summary>
        /// Incase of exporting to excel 
        /// </summary>
        private void ExportThread()
        {
            // Runs on the export thread; the export process receives the two handles and this
            // form.
            try
            {
                LanmeTix.Export.ExportThread exportProcess = new LanmeTix.Export.ExportThread(mExportThreadSignal,
                                                                                mExportCancelSignal, this);
                exportProcess.Run();

            }
            catch (System.Exception exceptionObj)
            {
                ExceptionLog.Instance.Write(Resources.ExportThreadException, exceptionObj);
                BeginInvoke(new MethodInvoker(mPleaseWaitForm.Close));
            }
        }

        /// <summary>
        /// Export done
        /// </summary>
        private void ExportCompleted()
        {
            // The dialog is closed first so the blocked ExportToExcelData call returns even if
            // opening the file fails.
            try
            {
                mPleaseWaitForm.Close();
                // The file is opened only when an application is found for it; Process.Start on a
                // file path opens it with that associated program.
                string exeApplication = CALVERENCommon.Utilities.Utilities.FindExecutable(m_ConfigurationFilename);
                if (!string.IsNullOrEmpty(exeApplication))
                {
                    Process.Start(m_ConfigurationFilename);
                }
            }
            catch (System.Exception exceptionObj)
            {
                // A failure to open is logged and also shown as a warning that names the exported
                // file, so the user can find it by hand.
                ExceptionLog.Instance.Write(Resources.ExportCompletedException, exceptionObj);
                string title = LanguageData.Instance.GetTagFromName("RR_Title", Resources.RawReportText);
                string textLanguage = LanguageData.Instance.GetTagFromName("ExceptionOpenRawDataFail", Resources.RawDataOpenFailed);
                string text = textLanguage + Environment.NewLine + m_ConfigurationFilename;
                MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
#endregion
}
