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
                this.cb9a287d5f8b79ca84b754f9427de10f9.Reset();// Reset the event signal.
                bool bResult = this.cabe22dc9b684954a9d9357a6afb50b01.Reset();

                // Start a thread for the Code Is Running Form.
                this.cf181e781e83e0b877f6f597bc4157135 = new Thread(new ThreadStart(this.hiddenWindowThreadFunction));
                this.cf181e781e83e0b877f6f597bc4157135.Name = "Please Wait Survey";
                this.cf181e781e83e0b877f6f597bc4157135.Start(); // Start up the Code Is Running form.

                string sMessage = LanguageData.Instance.GetTagFromName("msgPleaseWaitMessage", "SurveyForms");
                this.c1609e2f07dea5478a0b4fb8f088f5d5c.SetText(sMessage);

                DialogResult pResult = this.c1609e2f07dea5478a0b4fb8f088f5d5c.ShowDialog();
            }
            catch (System.ObjectDisposedException oe)
            {
                ExceptionLog.Instance.Write("SurveyForms.popUpPleaseWait Unhandled exception in subroutin", oe);
                this.c1609e2f07dea5478a0b4fb8f088f5d5c = new ValtaVan.PleaseWaitForm.PleaseWaitForm();

                string sMessage = LanguageData.Instance.GetTagFromName("msgPleaseWaitMessage", "SurveyForms");
                this.c1609e2f07dea5478a0b4fb8f088f5d5c.SetText(sMessage);

                DialogResult presult = this.c1609e2f07dea5478a0b4fb8f088f5d5c.ShowDialog();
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
                if (c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedIndex == -1)
                    return;
                if (c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count <= 0)
                    return;


                string sMessage = LanguageData.Instance.GetTagFromName("wrnDeleteFiles", "SurveyForms");
                string title = LanguageData.Instance.GetTagFromName("cmTitleQustion", "Utilities");
 
                if (MessageBox.Show(sMessage,
                    title, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    string sFile = c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedItem.ToString();
                    int iSaveIndex = c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedIndex;

                    // Build a list of objects to remove
                    List<Tuple<CALVERENCommon.CommonData.Date, string, string>> survey = new List<Tuple<CALVERENCommon.CommonData.Date, string, string>>();

                    CALVERENCommon.CommonData.DateFormat dateForamt = CALVERENRegistry.Instance.GetDateFormat();
                    foreach (DataGridViewRow pRow in c053e282d9652d7f33e1672792ec0d065.SelectedRows)
                    {
                        string dateCell = pRow.Cells[ConstDefined.Date].Value.ToString();

                        int iTotalIndex = dateCell.IndexOf("Total:"); // For some reason 2013 Actual.CALVEREN has total days. 
                        if (iTotalIndex > 0) { dateCell = dateCell.Substring(0, iTotalIndex); }

                        Date date = new Date();
                        date.ConvertStringToDate(dateCell, dateForamt);

                        survey.Add(Tuple.Create(date,
                                                pRow.Cells[ConstDefined.SurveyTime].Value.ToString(),
                                                pRow.Cells[ConstDefined.LevelReading].Value.ToString()));
                    }
                    string szFolder = string.Empty;
                    bool b = CALVERENRegistry.Instance.GetDataFolder(ref szFolder);
                    string surveyFileName = CALVERENSurveyData.FileName(sFile);

                    bool bDeleted = CALVERENData.Instance.SurveyData.Delete(survey);
                    if (bDeleted)
                    {
                        c4da1f44ec45b3be4710e3cd9cfffcf28.Items.Remove(sFile);
                        File.Delete(surveyFileName);
                    }
                    else
                    {
                        CALVERENData.Instance.SurveyData.Write(surveyFileName);
                    }

                    int iCount = CALVERENData.Instance.SurveyData.SerialNumberCount();
                    CreateSurveyList();

                    if (bDeleted)
                        c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedIndex = iCount > 0 ? 0 : -1;
                    else
                        c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedIndex = iSaveIndex;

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

                if (c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedIndex != -1)
                    szSerialNumber = c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedItem.ToString();

                SurveyCertImportForm.SurveyCertImportForm cPhoneSelect = new SurveyCertImportForm.SurveyCertImportForm();
                cPhoneSelect.SetCallbackEvent(new ValtaVan.Event.SurveyImportEventHandler(this.SurveyCertImport));
                cPhoneSelect.SetSerialNumber(szSerialNumber);
                cPhoneSelect.ShowDialog();

            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("PCMManager.cmFileImport_Pick Unhandled exception in subroutin", ep);

            }
        }
        private void SurveyCertImport(object sender, SurveyImportEventArgs e)
        {
            try
            {
                CreateSurveyList();
                if (c4da1f44ec45b3be4710e3cd9cfffcf28.Items.Contains(e.mszSerialNumber))
                {
                    c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedItem = e.mszSerialNumber;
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

                cbc55f690c204d4a1dac62ac50d5f1b94.Text = szExportAll;
                cef2efccfabc5b032bacee4e473b3e745.Text = szExportDate;

                if (!SurveyCollectionData.SurveyCollectionData.Instance.Default)
                {
                    cef2efccfabc5b032bacee4e473b3e745.Text += szExportDefaultShown;
                }
                else
                {
                    if (c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count == 0)
                    {
                        cbc55f690c204d4a1dac62ac50d5f1b94.Text += szExportAllShown;
                        cef2efccfabc5b032bacee4e473b3e745.Text += szExportAllShown;
                    }
                    else
                    {
                        if (!cef2efccfabc5b032bacee4e473b3e745.Enabled)
                            cef2efccfabc5b032bacee4e473b3e745.Text += szExportSerialNum;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Application app = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                            c4686a378a303b666b35f3008924ba0e5.Enabled = true;
                        }
                        catch (System.Exception)
                        {
                            c4686a378a303b666b35f3008924ba0e5.Enabled = false;
                            c4686a378a303b666b35f3008924ba0e5.Text = sNotException + sInstalledExcel;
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
           

                bool bResult = CALVERENRegistry.Instance.SetSurveyExportFormat(ConstDefined.ExportAll);
              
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
  

                bool bResult = CALVERENRegistry.Instance.SetSurveyExportFormat(ConstDefined.ExportByDate);
         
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


                bool bResult = CALVERENRegistry.Instance.SetSurveyExportFormat(ConstDefined.ExportBySN);
               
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
                string szStripSerial = c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedItem.ToString().Remove(2, 1);
                string szProgramStyle = string.Empty;
             
                bool bValue = CALVERENRegistry.Instance.GetSurveyExportFormat(ref szProgramStyle);
               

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
                cb460bec1c8ef15343b1d7aa60376cde5.Checked = false;
                c4e7376e51b6e609a95be47803deb7390.Checked = false;
                c8f687587e1908d9a16783e8371927af2.Checked = false;

                string szProgramStyle = string.Empty;
                bool bValue = CALVERENRegistry.Instance.GetSurveyExportFormat(ref szProgramStyle);

                int iSelection = System.Convert.ToInt32(szProgramStyle);

                switch (iSelection)
                {
                    case 1:
                        cb460bec1c8ef15343b1d7aa60376cde5.Checked = true;
                        break;

                    case 2:
                        c4e7376e51b6e609a95be47803deb7390.Checked = true;
                        break;

                    case 3:
                        c8f687587e1908d9a16783e8371927af2.Checked = true;
                        break;

                    default:
                        c4e7376e51b6e609a95be47803deb7390.Checked = true;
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
                pDialog.InitialDirectory = folder;
                pDialog.OverwritePrompt = true;
                pDialog.FileName = SaveFileName(); // Get the default file name to use.
                pDialog.Filter = ConstDefined.ExportCSVFilter;

                DialogResult iResult = pDialog.ShowDialog();

                if (iResult == System.Windows.Forms.DialogResult.OK)
                {
                    ca888a7662a321d475656a1745b3969ee = pDialog.FileName;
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
                bool bValue = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref folder);

                SaveFileDialog pDialog = new SaveFileDialog();
                pDialog.InitialDirectory = folder;
                pDialog.OverwritePrompt = true;
                pDialog.FileName = SaveFileName(); // Get the default file name to use.
                if (c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count > 65535)
                    pDialog.Filter = ConstDefined.ExportExcelXLSXFilter;
                else
                    pDialog.Filter = ConstDefined.ExportExcelXLSFilter;
                DialogResult iResult = pDialog.ShowDialog();

                if (iResult == System.Windows.Forms.DialogResult.OK)
                {
                    ca888a7662a321d475656a1745b3969ee = pDialog.FileName;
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
                bool bValue = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref folder);

                SaveFileDialog pDialog = new SaveFileDialog();
                pDialog.InitialDirectory = folder;
                pDialog.OverwritePrompt = true;
                pDialog.FileName = SaveFileName(); // Get the default file name to use.
                pDialog.Filter = ConstDefined.ExportExcelXLSFilter;
                DialogResult iResult = pDialog.ShowDialog();

                if (iResult == System.Windows.Forms.DialogResult.OK)
                {
                   
                    ca888a7662a321d475656a1745b3969ee = pDialog.FileName;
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
                bool bResult = c45b566361d8a7f87bb6d872deda9d49d.Reset();
                bResult = c269446fa14596d2848b58cc3cd545051.Reset();

                cb44fa34690dd7d4785e7e6b59f7e5168 = new Thread(new ThreadStart(ExportThread));
                string threadName = "Please Wait Export";
                cb44fa34690dd7d4785e7e6b59f7e5168.Name = threadName;
                cb44fa34690dd7d4785e7e6b59f7e5168.Start(); // Start up the Code Is Running form., 

                string sMessage = LanguageData.Instance.GetTagFromName("msgPleaseWaitMessage", "SurveyForms");
                c3d30f89900262f40719aba2538fcbc6c.SetText(sMessage);

                c3d30f89900262f40719aba2538fcbc6c.ShowDialog();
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
                Object mt = this.Invoke(del);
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

                System.IO.StreamWriter pFile = new StreamWriter(szFile, false, System.Text.Encoding.Default);

                string sLine = string.Empty;
                // Output column headers
                for (int i = 0; i < c053e282d9652d7f33e1672792ec0d065.Columns.Count; ++i)
                {
                    if (c053e282d9652d7f33e1672792ec0d065.Columns[i].Visible)
                    {
                        sLine += c053e282d9652d7f33e1672792ec0d065.Columns[i].HeaderText + CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                    }
                }
                sLine = CALVERENCommon.Utilities.Utilities.StripEnd(sLine, CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                pFile.WriteLine(sLine);

                // Output selected export values.
                string sWrite = string.Empty;
                int iIndex = 0;

                int iCount = c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count;
                foreach (DataGridViewRow row in c053e282d9652d7f33e1672792ec0d065.Rows)
                {
                    if (row.Selected)
                    {
                        if (((iIndex % 10) == 0))
                        {
                            sWrite = string.Format(ConstDefined.FileExportRecords, iIndex, iCount);
                            c3d30f89900262f40719aba2538fcbc6c.SetText(sWrite);

                        }

                        iIndex++;

                        if (row.Visible)
                        {
                            sLine = string.Empty;
                            for (int i = 0; i < row.Cells.Count; ++i)
                            {

                                if (c053e282d9652d7f33e1672792ec0d065.Columns[i].Visible)
                                {
                                    sLine += row.Cells[i].Value + CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                                }
                            }
                            sLine = CALVERENCommon.Utilities.Utilities.StripEnd(sLine, CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                            pFile.WriteLine(sLine);
                        }
                    }
                }
                sWrite = string.Format(ConstDefined.FileExportRecords, iCount, iCount);
                c3d30f89900262f40719aba2538fcbc6c.SetText(sWrite);
                pFile.Close();
            }
            catch (System.Exception ep)
            {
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
                string csvFile = Path.ChangeExtension(szFile, ConstDefined.TempCSVExt);
                ExportCSVSurveyFile(csvFile);

                string ext = Path.GetExtension(szFile);
                Excel.ReFormatCSV(csvFile, String.Compare(ext, ConstDefined.ExportExcelXLSXExt2) == 0);


                File.Delete(csvFile);
            }
            catch (System.Exception ep)
            {
                ExceptionLog.Instance.Write("SurveyForm.ExportSurveyFile Unhandled exception in subroutine", ep);
            }
        }
    }
}
