/*
 * Handles the survey page's removal, import and export actions. Each export menu item shows a save
 * dialog seeded by SaveFileName and puts the chosen path in mAutoExportFile. SaveFileName builds
 * the name from the format code that the format menu items store in the registry. ExportFile then
 * starts a worker on ExecuteThread and holds the UI thread in the modal please-wait form until
 * that form closes. ExportSurveyFile lets another thread run ExportDatagridView on the control's
 * thread. ExportCSVSurveyFile writes the grid's selected, visible rows, and NewExportXLSSurveyFile
 * builds on it through a temporary CSV file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using CALVERENCommon;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENSurveyData;
using Microsoft.Win32;
using SyteVik;
using System.Globalization;
using ValtaVan.SurveyCertImportForm;
using ValtaVan.Event;



namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Threaded call for the Please Wait form.
        /// </summary>
        private void popUpPleaseWait()
        {
            try
            {
                // Both signals are cleared before the new thread exists, so a set state left by an
                // earlier read can't be seen by this one.
                this.m_ReadSurveyStopEvent.Reset();// Reset the event signal.
                this.m_ReadSurveyStoppedEvent.Reset();

                // Start a thread for the Code Is Running Form.
                this.m_ReadSurveyThread = new Thread(new ThreadStart(this.ReadThreadStart));
                this.m_ReadSurveyThread.Name = "Please Wait Survey";
                // The thread starts before ShowDialog, which blocks this thread until the
                // please-wait form closes.
                this.m_ReadSurveyThread.Start(); // Start up the Code Is Running form.

                string sMessage = LanguageData.Instance.GetTagFromName("msgPleaseWaitMessage", "SurveyForms");
                this.m_ReadPleaseWaitForm.SetText(sMessage);

                this.m_ReadPleaseWaitForm.ShowDialog();
            }
            catch (System.ObjectDisposedException oe)
            {
                // A please-wait form disposed by an earlier run cannot be shown again, so a fresh
                // one is made and shown; the read thread already started keeps running.
                ExceptionLog.Instance.Write("SurveyForms.popUpPleaseWait Unhandled exception in subroutin", oe);
                this.m_ReadPleaseWaitForm = new ValtaVan.PleaseWaitForm.PleaseWaitForm();

                string sMessage = LanguageData.Instance.GetTagFromName("msgPleaseWaitMessage", "SurveyForms");
                this.m_ReadPleaseWaitForm.SetText(sMessage);

                this.m_ReadPleaseWaitForm.ShowDialog();
            }
            catch (System.Exception e)
            {
                ExceptionLog.Instance.Write("SurveyForms.popUpPleaseWait Unhandled exception in subroutin", e);

            }
        }


        /// <summary>
        /// Updates the surveyData file after the data has changed.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void cmPleaseRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Removal needs both a chosen survey and at least one selected row; otherwise
                // nothing happens.
                if (cmbSurveys.SelectedIndex == -1)
                    return;
                if (dgSurveyData.SelectedRows.Count <= 0)
                    return;


                string sMessage = LanguageData.Instance.GetTagFromName("wrnDeleteFiles", "SurveyForms");
                string title = LanguageData.Instance.GetTagFromName("cmTitleQustion", "Utilities");
 
                if (MessageBox.Show(sMessage,
                    title, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    // The name and index are taken now because CreateSurveyList rebuilds the list
                    // further down.
                    string sFile = cmbSurveys.SelectedItem.ToString();
                    int iSaveIndex = cmbSurveys.SelectedIndex;

                    // Build a list of objects to remove
                    List<Tuple<CALVERENCommon.CommonData.Date, string, string>> survey = new List<Tuple<CALVERENCommon.CommonData.Date, string, string>>();

                    // The grid's Date text is parsed back into a Date using the date format set in
                    // the registry.
                    CALVERENCommon.CommonData.DateFormat dateForamt = CALVERENRegistry.Instance.GetDateFormat();
                    foreach (DataGridViewRow pRow in dgSurveyData.SelectedRows)
                    {
                        // Cells are read by column name, so a null Date, Time or Survey Reference
                        // value throws before Delete is called, and the failure is only logged.
                        string dateCell = pRow.Cells[Resources.StringResources.StrDate].Value.ToString();

                        int iTotalIndex = dateCell.IndexOf("Total:"); // For some reason 2013 Actual.CALVEREN has total days. 
                        // Only an index above 0 cuts: a cell such as "<date> Total: 3" keeps
                        // "<date> ", while text that starts with Total: is left whole.
                        if (iTotalIndex > 0) { dateCell = dateCell.Substring(0, iTotalIndex); }

                        Date date = new Date();
                        date.ConvertStringToDate(dateCell, dateForamt);

                        // Each record to remove is named by its date, its Time text and its Survey
                        // Reference text.
                        survey.Add(Tuple.Create(date,
                                                pRow.Cells[Resources.StringResources.StrTime].Value.ToString(),
                                                pRow.Cells[Resources.StringResources.StrDescription].Value.ToString()));
                    }
                    string szFolder = string.Empty;
                    CALVERENRegistry.Instance.GetDataFolder(ref szFolder);
                    string surveyFileName = CALVERENSurveyData.FileName(sFile);

                    // When Delete returns true, the survey leaves the list and its file is
                    // deleted; otherwise the survey data is written back to the same file.
                    bool bDeleted = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Delete(survey);
                    if (bDeleted)
                    {
                        cmbSurveys.Items.Remove(sFile);
                        File.Delete(surveyFileName);
                    }
                    else
                    {
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(surveyFileName);
                    }

                    // The count is read before the list is rebuilt. After a full removal the first
                    // remaining survey is chosen, or none when the count is 0; after a partial one
                    // the earlier index is restored.
                    int iCount = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.SerialNumberCount();
                    CreateSurveyList();

                    if (bDeleted)
                        cmbSurveys.SelectedIndex = iCount > 0 ? 0 : -1;
                    else
                        cmbSurveys.SelectedIndex = iSaveIndex;

                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("SurveyForms.cmPleaseRemove_Click Unhandled exception in subroutin", ep);
            }
        }


        /// <summary>
        /// Allows the user to import a new cert PCM survey.
        /// The form may not be the one that made the call.
        /// Data is sent in the callback on user input.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void miSurveyImport_Click(object sender, System.EventArgs e)
        {
            try
            {
                string szSerialNumber = string.Empty;

                // With no survey chosen, the import form gets an empty serial number.
                if (cmbSurveys.SelectedIndex != -1)
                    szSerialNumber = cmbSurveys.SelectedItem.ToString();

                SurveyCertImportForm.SurveyCertImportForm cPhoneSelect = new SurveyCertImportForm.SurveyCertImportForm();
                // SurveyCertImport below runs when the import form raises its callback.
                cPhoneSelect.SetCallbackEvent(new ValtaVan.Event.SurveyImportEventHandler(this.SurveyCertImport));
                cPhoneSelect.SetSerialNumber(szSerialNumber);
                cPhoneSelect.ShowDialog();

            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmFileImport_Pick Unhandled exception in subroutin", ep);

            }
        }
        /// <summary>
        /// Rebuilds the survey list and, if the imported serial number's survey name is now in it,
        /// selects that survey.
        /// </summary>
        private void SurveyCertImport(object sender, SurveyImportEventArgs e)
        {
            try
            {
                CreateSurveyList();
                if (cmbSurveys.Items.Contains(CALVERENSurveyData.SurveyName(e.mszSerialNumber)))
                {
                    cmbSurveys.SelectedItem = CALVERENSurveyData.SurveyName(e.mszSerialNumber);
                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmFileImport_Pick Unhandled exception in subroutin", ep);
            }
        }


        private void UpdateExportMenuText(object sender, System.EventArgs e)
        {
            try
            {
                string szExportAll = LanguageData.Instance.GetTagFromName("msgExportAll", "UnitDataForm");
                string szExportDate = LanguageData.Instance.GetTagFromName("msgExportDate", "UnitDataForm");
                string sNotException = LanguageData.Instance.GetTagFromName("miExport", "UnitDataForm");
                string szExportAllShown = LanguageData.Instance.GetTagFromName("miExportSelectedWarning", "UnitDataForm");
                string szExportSerialNum = LanguageData.Instance.GetTagFromName("msgExportSN", "UnitDataForm");
                string sInstalledExcel = LanguageData.Instance.GetTagFromName("miExportSelectedInstallWarning", "UnitDataForm");
                string szExportDefaultShown = LanguageData.Instance.GetTagFromName("miExportDefaultWarning", "UnitDataForm");

                mnuItem1.Text = szExportAll;
                mnuItem3.Text = szExportDate;

                // The menu texts are rebuilt from the language tags on each call; a warning is
                // appended when the collection isn't in its Default state, or when no rows are
                // selected.
                if (!SurveyCollectionData.SurveyCollectionData.Instance.Default)
                {
                    mnuItem3.Text += szExportDefaultShown;
                }
                else
                {
                    // With no rows selected, both items get the all-shown warning and the Excel
                    // check is skipped.
                    if (dgSurveyData.SelectedRows.Count == 0)
                    {
                        mnuItem1.Text += szExportAllShown;
                        mnuItem3.Text += szExportAllShown;
                    }
                    else
                    {
                        // When mnuItem3 is disabled, the serial-number text is appended to it.
                        if (!mnuItem3.Enabled)
                            mnuItem3.Text += szExportSerialNum;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.ApplicationClass(); // the coclass of CLSID 00024500-0000-0000-C000-000000000046
                            // Creating and quitting an Excel application through COM tells whether
                            // one is installed; any failure disables mnuItem2 and appends the
                            // install warning to its label.
                            app.Quit();
                            mnuItem2.Enabled = true;
                        }
                        catch (System.Exception)
                        {
                            mnuItem2.Enabled = false;
                            mnuItem2.Text = sNotException + sInstalledExcel;
                        }
                    }
                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.UpdateExportMenuText Unhandled exception in subroutine", ep);
            }
        }



        private void cmMenuAllExport_Click(object sender, System.EventArgs e)
        {
            try
            {
           

                // Code 3 gives file names of the serial number plus the time; the choice takes
                // effect at the next SaveFileName call.
                CALVERENRegistry.Instance.SetSurveyExportFormat(ConstDefined.ExportAll);
              
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmMenuAllExport_Click Unhandled exception in subroutine", ep);
            }
        }

        /// <summary>
        /// Exports by date file.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void cmMenuExportDate_Click(object sender, System.EventArgs e)
 
        {
            try
            {
  

                // Code 2 gives file names of the date and time only.
                CALVERENRegistry.Instance.SetSurveyExportFormat(ConstDefined.ExportByDate);
         
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmMenuExportDate_Click Unhandled exception in subroutine", ep);
            }
        }
        /// <summary>
        /// Exports Serial number file.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void cmMenuExportSN(object sender, System.EventArgs e)
        {
            try
            {


                // Code 1 gives file names of the serial number only.
                CALVERENRegistry.Instance.SetSurveyExportFormat(ConstDefined.ExportBySN);
               
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmMenuExportSN Unhandled exception in subroutine", ep);
            }
        }



        /// <summary>
        /// Creates the save file name.
        /// </summary>
        /// <returns>string</returns>
        private string SaveFileName()
        {
            string szFileName = string.Empty;

            try
            {
                // Drops the third character of the chosen survey's name, so "AB-123" becomes
                // "AB123"; a name under three characters or no selection throws, and the catch
                // returns an empty name.
                string szStripSerial = cmbSurveys.SelectedItem.ToString().Remove(2, 1);
                string szProgramStyle = string.Empty;
             
                CALVERENRegistry.Instance.GetSurveyExportFormat(ref szProgramStyle);
               

                // An empty registry value makes Convert.ToInt32 throw, which also ends in an empty
                // name; a number other than 1 to 3 falls to the date-only default.
                int iSelection = System.Convert.ToInt32(szProgramStyle);
               


                switch (iSelection)
                {
                    case 1:
                        szFileName = szStripSerial;
                        break;

                    case 2:
                        DateTime currentTime = DateTime.Now;
                        szFileName = currentTime.ToString(ConstDefined.Date12TimeFormat, CultureInfo.InvariantCulture);
            
                        break;

                    case 3:
                        currentTime = DateTime.Now;
                        // Code 3 joins both with a space, e.g. "AB123 yyyy-MM-dd 03-07-09 PM".
                        szFileName = szStripSerial + ConstDefined.Space + currentTime.ToString(ConstDefined.Date12TimeFormat, CultureInfo.InvariantCulture);
                  
                        break;

                    default:
                        szFileName = DateTime.Now.ToString(ConstDefined.Date12TimeFormat, CultureInfo.InvariantCulture);
                        break;
                }



            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.SaveFileName Unhandled exception in subroutine", ep);
            }


            return szFileName;
        }


        /// <summary>
        /// Checks the menu item that matches the stored export file name format.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void cmExportFormat_Opening(object sender, System.EventArgs e)
        {
            try
            {
                // All three are cleared first, so if reading the code throws, the menu shows no
                // check; an unknown code checks the date item, matching SaveFileName's default.
                mnuExportSN.Checked = false;
                mnuExportDate.Checked = false;
                mnuExportAll.Checked = false;

                string szProgramStyle = string.Empty;
                CALVERENRegistry.Instance.GetSurveyExportFormat(ref szProgramStyle);

                int iSelection = System.Convert.ToInt32(szProgramStyle);

                switch (iSelection)
                {
                    case 1:
                        mnuExportSN.Checked = true;
                        break;

                    case 2:
                        mnuExportDate.Checked = true;
                        break;

                    case 3:
                        mnuExportAll.Checked = true;
                        break;

                    default:
                        mnuExportDate.Checked = true;
                        break;
                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmMenuExportSN Unhandled exception in subroutine", ep);
            }
        }


        /// <summary>
        /// Exports CSV file.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void miExportCSV_Click(object sender, System.EventArgs e)

        {
            try
            {


                string folder = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref folder);

                SaveFileDialog pDialog = new SaveFileDialog();
                // The dialog opens in the registry's data folder and asks before replacing an
                // existing file.
                pDialog.InitialDirectory = folder;
                pDialog.OverwritePrompt = true;
                pDialog.FileName = SaveFileName(); // Get the default file name to use.
                pDialog.Filter = ConstDefined.ExportCSVFilter;

                DialogResult iResult = pDialog.ShowDialog();

                if (iResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen path goes into the field mAutoExportFile, which carries it to the
                    // export that ExportFile starts; a cancelled dialog exports nothing.
                    mAutoExportFile = pDialog.FileName;
                    ExportFile();
                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.miExportCSV_Click Unhandled exception in subroutine", ep);
            }
        }



        /// <summary>
        /// Exports XLS file.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void miExportExcel_Click(object sender, System.EventArgs e)
        {
            try
            {
 
                string folder = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref folder);

                SaveFileDialog pDialog = new SaveFileDialog();
                pDialog.InitialDirectory = folder;
                pDialog.OverwritePrompt = true;
                pDialog.FileName = SaveFileName(); // Get the default file name to use.
                // Above 65535 selected rows only .xlsx is offered, because an .xls sheet holds
                // 65536 rows and the header takes one; 70000 selected rows get the .xlsx-only
                // filter.
                if (dgSurveyData.SelectedRows.Count > 65535)
                    pDialog.Filter = ConstDefined.ExportExcelXLSXFilter;
                else
                    pDialog.Filter = ConstDefined.ExportExcelXLSFilter;
                DialogResult iResult = pDialog.ShowDialog();

                if (iResult == System.Windows.Forms.DialogResult.OK)
                {
                    mAutoExportFile = pDialog.FileName;
                    ExportFile();
                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.miExportExcel_Click Unhandled exception in subroutine", ep);
            }
        }



        /// <summary>
        /// Exports XLS selected file.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Not used.</param>
        private void miExportSelectedShown_Click(object sender, System.EventArgs e)
        {
            try
            {
                string folder = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref folder);

                SaveFileDialog pDialog = new SaveFileDialog();
                pDialog.InitialDirectory = folder;
                pDialog.OverwritePrompt = true;
                pDialog.FileName = SaveFileName(); // Get the default file name to use.
                // Same steps as the CSV and Excel items, with the KML filter.
                pDialog.Filter = ConstDefined.ExportKMLFilter;
                DialogResult iResult = pDialog.ShowDialog();

                if (iResult == System.Windows.Forms.DialogResult.OK)
                {
                   
                    mAutoExportFile = pDialog.FileName;
                    ExportFile();
                }
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.miExportSelectedShown_Click Unhandled exception in subroutine", ep);
            }
        }

        #region Threaded Export
        private void ExportFile()
        {
            try
            {
                bool bResult = m_ExportSurveyStopEvent.Reset();
                // Both export signals are cleared before the worker starts; the bool results of
                // Reset are not acted on.
                bResult = m_ExportSurveyStoppedEvent.Reset();

                m_ExportSurveyThread = new Thread(new ThreadStart(ExecuteThread));
                string threadName = "Please Wait Export";
                m_ExportSurveyThread.Name = threadName;
                m_ExportSurveyThread.Start(); // Start up the Code Is Running form., 

                string sMessage = LanguageData.Instance.GetTagFromName("msgPleaseWaitMessage", "SurveyForms");
                m_ExportPleaseWaitForm.SetText(sMessage);

                // Blocks the UI thread until the please-wait form closes, while ExecuteThread runs
                // on the worker.
                m_ExportPleaseWaitForm.ShowDialog();
            }
            catch (System.Exception e)
            {
                ExceptionLog.Instance.Write("SurveyForm.ExportFile Unhandled exception in subroutin", e);

            }

        }

        public void ExportSurveyFile()
        {
            MethodInvoker del = new MethodInvoker(ExportDatagridView);

            try
            {
                // Invoke runs ExportDatagridView on the thread that owns the control and waits for
                // it; an exception it throws comes back here and is logged.
                this.Invoke(del);
            }
            catch (Exception exc)
            {
                ExceptionLog.Instance.Write("SurveyForm.ExportSurveyFile Unhandled exception in subroutin", exc);
            }
        }

        #endregion

        /// <summary>
        /// This routine exports all data.
        /// </summary> 
        public void ExportCSVSurveyFile(string szFile)
        {
            try
            {

                // false replaces any existing file; Encoding.Default is the system's default
                // encoding, the ANSI code page on .NET Framework.
                using (System.IO.StreamWriter pFile = new StreamWriter(szFile, false, System.Text.Encoding.Default))
                {

                string sLine = string.Empty;
                // Output column headers
                for (int i = 0; i < dgSurveyData.Columns.Count; ++i)
                {
                    if (dgSurveyData.Columns[i].Visible)
                    {
                        // Each visible column's header is followed by the current culture's list
                        // separator, such as a comma in en-US or a semicolon in many European
                        // cultures; StripEnd then gets the line and that separator.
                        sLine += dgSurveyData.Columns[i].HeaderText + CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                    }
                }
                sLine = CALVERENCommon.Utilities.Utilities.StripEnd(sLine, CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                pFile.WriteLine(sLine);

                // Output selected export values.
                string sWrite = string.Empty;
                int iIndex = 0;

                // iCount counts every selected row, hidden ones too, which matches iIndex, since
                // iIndex also rises for hidden selected rows that are not written.
                int iCount = dgSurveyData.SelectedRows.Count;
                // Walking Rows rather than SelectedRows writes the lines in the grid's row order,
                // whatever order the rows were selected in.
                foreach (DataGridViewRow row in dgSurveyData.Rows)
                {
                    if (row.Selected)
                    {
                        // Progress updates every tenth row: with 57 selected it reads 0, 10, 20 up
                        // to 50 of 57, then the final 57 of 57 below.
                        if (((iIndex % 10) == 0))
                        {
                            sWrite = string.Format(ConstDefined.FileExportRecords, iIndex, iCount);
                            m_ExportPleaseWaitForm.SetText(sWrite);

                        }

                        iIndex++;

                        // A selected row that is hidden is counted in the progress but not
                        // written.
                        if (row.Visible)
                        {
                            sLine = string.Empty;
                            for (int i = 0; i < row.Cells.Count; ++i)
                            {

                                // Cells are matched to columns by index, using the same test as
                                // the header loop, so each value sits under its header; columns go
                                // in index order, not by DisplayIndex.
                                if (dgSurveyData.Columns[i].Visible)
                                {
                                    // A null cell value adds nothing but the separator.
                                    sLine += row.Cells[i].Value + CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                                }
                            }
                            sLine = CALVERENCommon.Utilities.Utilities.StripEnd(sLine, CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                            pFile.WriteLine(sLine);
                        }
                    }
                }
                // The final message uses iCount for both numbers, so it reads N of N even when
                // hidden rows were skipped.
                sWrite = string.Format(ConstDefined.FileExportRecords, iCount, iCount);
                m_ExportPleaseWaitForm.SetText(sWrite);
                pFile.Close();
                }
            }
            catch (System.Exception ep)
            {
                // A failure partway through is logged and leaves the lines written so far in the
                // file.
                ExceptionLog.Instance.Write("SurveyForm.ExportCSVSurveyFile Unhandled exception in subroutine", ep);
            }
        }

        /// <summary>
        /// This routine exports all data.
        /// </summary> 
        public void NewExportXLSSurveyFile(string szFile)
        {
            try
            {
                // The rows go first to a temporary CSV beside the target, e.g. data.xlsx gives
                // data.tmp.
                string csvFile = Path.ChangeExtension(szFile, ConstDefined.TempCSVExt);
                ExportCSVSurveyFile(csvFile);

                string ext = Path.GetExtension(szFile);
                // The flag is true for any extension other than exactly ".xlsx": ".xls" gives
                // true, ".xlsx" gives false.
                Excel.ReFormatCSV(csvFile, String.Compare(ext, ConstDefined.ExportExcelXLSXExt2) != 0);


                // The temporary file is deleted only when ReFormatCSV returns; a throw skips this
                // line and the .tmp file stays.
                File.Delete(csvFile);
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("SurveyForm.ExportSurveyFile Unhandled exception in subroutine", ep);
            }
        }
    }
}
