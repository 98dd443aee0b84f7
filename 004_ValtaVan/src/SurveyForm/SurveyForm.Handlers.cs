/*
 * Handles the survey view's user actions and the completion of its background survey work. Grid
 * selection drives which export buttons and menu items are enabled, and a small scroll-offset
 * state keeps the grid's horizontal position across selection changes. Search text and column are
 * only stored as the user types and picks; UpdateGrid applies them on Enter, the apply button or
 * F5. Read and populate work each use a pair of ManualResetEvents, a "please wait" form and a
 * finished callback set up by their Init method, which must run before the matching Start. Most
 * methods catch every exception and log it under their own name instead of passing it on.
 */
namespace ValtaVan.SurveyForm
{
    using CALVERENCommon;
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.KMLOptionsForm;
    using CALVERENCommon.LanguageData;
    using CALVERENCommon.CALVERENData;
    using CALVERENCommon.CALVERENRegistry;
    using CALVERENCommon.CALVERENSurveyData;
    using ValtaVan;
    using ValtaVan.CALVERENData;
    using ValtaVan.SurveyCollectionData;
    using ValtaVan.PleaseWaitForm;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Management;
    using System.Windows.Forms;
    using System.Threading;

    public partial class SurveyForm : UserControl
    {
        #region Method (Class)

        /// <summary>
        /// Reduces the shared data table to the currently visible survey fields and puts them in
        /// display order. It does nothing if no field is visible or if the table has no columns or
        /// no rows.
        /// </summary>
        public void ApplySurveyMeasurementsFieldSelection()
        {
            try
            {
                // Fields that should be visible and having a defined initial position in the
                // data grid according to the current field selection.
                // ---------------------------------------------------------------------------
                List<string> measurementFields = new List<string>();

                SurveyCollectionData.Instance.GetVisibleFields(ref measurementFields);

                int measurementFieldCount = measurementFields.Count;
                if (0 == measurementFieldCount) return;

                // check that CALVERENDataTable have been instantiated.
                if (0 >= CALVERENDataTable.Instance.mDataTable.Columns.Count || 0 >= CALVERENDataTable.Instance.mDataTable.Rows.Count) return;

                // Columns are gathered first and removed afterwards because removing from a
                // DataColumnCollection while a foreach runs over it throws
                // InvalidOperationException.
                List<DataColumn> dataColumnsInDataTableToRemove = new List<DataColumn>();

                foreach (DataColumn dataColumn in CALVERENDataTable.Instance.mDataTable.Columns)
                {
                    string _dataColumnName = dataColumn.ColumnName;
                    if (!measurementFields.Contains(_dataColumnName))
                    {
                        dataColumnsInDataTableToRemove.Add(dataColumn);
                    }
                }

                foreach (DataColumn dataColumn in dataColumnsInDataTableToRemove)
                {
                    CALVERENDataTable.Instance.mDataTable.Columns.Remove(dataColumn);
                }

                dataColumnsInDataTableToRemove.Clear();

                // Display index i is moved to ordinal i. For example, if display index 0 names
                // "Depth" and index 1 names "Time", Depth becomes column 0 and Time column 1. A
                // name with no matching column makes the indexer return null, and the exception is
                // caught and logged; by then the columns are already removed but only partly
                // reordered.
                for (int columnIndex = 0; columnIndex < measurementFieldCount; columnIndex++)
                {
                    string dataColumnName = SurveyCollectionData.Instance.GetNameFromDisplayIndex(columnIndex);
                    CALVERENDataTable.Instance.mDataTable.Columns[dataColumnName].SetOrdinal(columnIndex);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ApplySurveyMeasurementsFieldSelection()", ex);
            }
        }
        #endregion

        #region Event Method (Class)

        private void OnButtonSelectFilterInfo(object sender, EventArgs e)
        {
            try
            {
                // The dialog gets the current filter text and OnApplyFilter as its callback, so
                // applying in the dialog runs the same path as the clear button. The dialog is
                // modal and is disposed once it closes.
                FilterForm.FilterForm dlg = new FilterForm.FilterForm();
                dlg.Initialise(mszSurveyFilter, OnApplyFilter);
                dlg.ShowDialog();
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonSelectFilterInfo()", ex);
            }
        }

        private void OnButtonExportOptions(object sender, EventArgs e)
        {
            try
            {
                KMLOptionsForm kmlOptionsDlg = new KMLOptionsForm();
                kmlOptionsDlg.ShowDialog();
                kmlOptionsDlg.Dispose();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonExportOptions()", ex);
            }
        }

        /// <summary>
        /// An empty filter clears the label and hides the clear button. Any other text is shown and
        /// makes the clear button visible. The text is stored before the list is rebuilt.
        /// </summary>
        private void OnApplyFilter(object sender, ValtaVan.Event.FilterEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.mszText))
                {
                    lblSurvey.Text = string.Empty;
                    btnClearFilter.Visible = (false);
                }
                else
                {
                    lblSurvey.Text = e.mszText;
                    btnClearFilter.Visible = (true);
                }
                mszSurveyFilter = e.mszText;

                // The list is about to be rebuilt, so the export button and both menu items are
                // switched off. They stay off until one of the selection-changed handlers sets
                // them again.
                btnExportSurvey.Enabled = false;
                mnuItem1.Enabled = false;
                mnuItem3.Enabled = false;

                CreateSurveyList();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnApplyFilter()", ex);
            }
        }

        private void OnButtonClearFilter(object sender, EventArgs e)
        {
            try
            {
                // Clearing reuses OnApplyFilter with empty text so the label, the button and the
                // list are reset in one place.
                ValtaVan.Event.FilterEventArgs args = new ValtaVan.Event.FilterEventArgs(string.Empty);
                OnApplyFilter(this, args);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonClearFilter()", ex);
            }
        }

        /// <summary>
        /// Updates the selected-row count label and the export controls. It then puts back the
        /// stored horizontal scroll offset, which a selection change may have moved.
        /// </summary>
        private void OnSurveyDataSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                 bool isExportable = false;

                 lblSelectedRows.Text = LanguageData.Instance.GetTagFromName("tssddbSelected", "Selected") + ": " +
                                              dgSurveyData.SelectedRows.Count + " rows";

                 // Any selection enables the export button and mnuItem1. mnuItem3 needs at least
                 // one visible selected row whose file-name cell is not the dashes literal. For
                 // example, with one hidden row and one dashes row selected, export stays enabled
                 // but mnuItem3 is disabled.
                 if (dgSurveyData.SelectedRows.Count > 0)
                 {
                     foreach (DataGridViewRow row in dgSurveyData.SelectedRows)
                     {
                         if (row.Visible == true)
                         {
                             if (string.Compare(row.Cells[Resources.StringResources.StrFileName].Value.ToString(), "----------") != 0)
                             {
                                 isExportable = true;
                                 break;
                             }
                         }
                     }
                    
                     btnExportSurvey.Enabled = true;
                     mnuItem1.Enabled = true;
                 }
                 else
                 {
                     btnExportSurvey.Enabled = false;
                     mnuItem1.Enabled = false;
                 }

                // When the survey collection is not the default one, mnuItem3 is disabled whatever
                // rows are selected.
                if (SurveyCollectionData.Instance.Default == false) isExportable = false;
                mnuItem3.Enabled = isExportable;

                dgSurveyData.HorizontalScrollingOffset = mnHorizontalScrollingOffset;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnSurveyDataSelectionChanged()", ex);
            }

        }

        /// <summary>
        /// Records the user's horizontal scroll position. The first horizontal scroll event after a
        /// row's Selected state changes is skipped and only clears the flag, so the grid's own
        /// scroll does not overwrite the stored offset.
        /// </summary>
        private void OnHorizontalScroll(object sender, ScrollEventArgs e)
        {
            try
            {
                if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                {
                    if (mbRowStateChanged)
                    {
                        mbRowStateChanged = false;
                    }
                    else
                    {
                        mnHorizontalScrollingOffset = e.NewValue;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnHorizontalScroll()", ex);
            }
        }

        private void OnDataGridViewRowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            try
            {
                // The flag is set only for Selected state changes; any other row state change
                // clears it.
                mbRowStateChanged = e.StateChanged == DataGridViewElementStates.Selected;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnDataGridViewRowStateChanged()", ex);
            }
        }

        /// <summary>
        /// Applies the same enabling rules as OnSurveyDataSelectionChanged. It does not update the
        /// count label, check the Default flag or restore the scroll offset.
        /// </summary>
        private void OnSurveyDataSelectionChangedDataGridView(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                bool isExportable = false;

                if (dgSurveyData.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in dgSurveyData.SelectedRows)
                    {
                        if (row.Visible == true)
                        {
                            if (string.Compare(row.Cells[Resources.StringResources.StrFileName].Value.ToString(), "----------") != 0)
                            {
                                isExportable = true;
                                break;
                            }
                        }
                    }

                    btnExportSurvey.Enabled = true;
                    mnuItem1.Enabled = true;
                }
                else
                {
                    btnExportSurvey.Enabled = false;
                    mnuItem1.Enabled = false;
                }
                mnuItem3.Enabled = isExportable;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnSurveyDataSelectionChangedDataGridView()", ex);
            }
        }

        private void OnButtonSurveyDescription(object sender, EventArgs e)
        {
            try
            {
                // Uses the first selected row only. With nothing selected, the index throws, the
                // exception is logged and the status text is left unchanged.
                General_Tsl.Text = dgSurveyData.SelectedRows[0].Cells[Resources.StringResources.StrDescription].Value.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonSurveyDescription()", ex);
            }
        }

        private void OnButtonReferences(object sender, EventArgs e)
        {
            try
            {
                // The same field form is reused, so it is repopulated before each showing to
                // reflect current data. It is not disposed here.
                m_FieldForm.Populate();
                m_FieldForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonReferences()", ex);
            }
        }

        private void OnButtonReset(object sender, EventArgs e)
        {
            try
            {
                // Emptying the combo box lets the next CreateFilter call rebuild it. The filter
                // state is cleared before UpdateGrid so the grid shows all rows.
                cmbSearchField.Items.Clear();
                txtSearch.Clear();
                mFilterText = string.Empty;
                mFilterColumn = string.Empty;
                UpdateGrid();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonReset()", ex);
            }
        }

        /// <summary>
        /// F5 refreshes the grid and returns true so the key is not processed further. All other
        /// keys go to the base class. If refreshing throws, false is returned, which reports the
        /// key as not handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                if (keyData == (Keys.F5))
                {
                    UpdateGrid();
                    return true;
                }    // true stops the event for being handled again.
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ProcessCmdKey()", ex);
                return false;
            }
        }

        private void filterTextBox_KeyUp(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only the Return character triggers a filter. Other keys just edit the text,
                // which OnFilterTextBoxChanged stores.
                if (e.KeyChar == (char)Keys.Return)
                {
                    OnButtonApplyFilter(sender, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("filterTextBox_KeyUp()", ex);
            }
        }

        private void OnButtonApplyFilter(object sender, EventArgs e)
        {
            try
            {
                UpdateGrid();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonApplyFilter()", ex);
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 0 needs at least one item in the combo box. If it is empty, the
        /// exception is caught and logged before UpdateGrid runs.
        /// </summary>
        private void OnComboBoxReset(object sender, EventArgs e)
        {
            try
            {
                mFilterText = string.Empty;
                mFilterColumn = string.Empty;
                txtSearch.Clear();
                cmbSearchField.SelectedIndex = 0;
                UpdateGrid();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnComboBoxReset()", ex);
            }
        }

        /// <summary>
        /// Only stores the text. Filtering takes effect on the next UpdateGrid call.
        /// </summary>
        private void OnFilterTextBoxChanged(object sender, EventArgs e)
        {
            try
            {
                mFilterText = txtSearch.Text;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnFilterTextBoxChanged()", ex);
            }
        }

        private void OnPositionIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 is the "All" entry that CreateFilter adds, so it means no column filter
                // and also clears the search text. Other entries are column header texts, not
                // column names.
                if (cmbSearchField.SelectedIndex == 0)
                {
                    mFilterColumn = string.Empty;
                    txtSearch.Clear();
                }
                else
                {
                    mFilterColumn = cmbSearchField.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnPositionIndexChanged()", ex);
            }
        }

        /// <summary>
        /// Builds the search-field list only while it is empty, so repeated calls keep the existing
        /// items and selection. Item 0 is the localised "All" entry; item i+1 is the header of grid
        /// column i in collection order.
        /// </summary>
        public void CreateFilter()
        {
            try
            {
                if (cmbSearchField.Items.Count == 0)
                {
                    // Create first part. 
                    cmbSearchField.Items.Clear();
                    
                    string allPosition = LanguageData.Instance.GetTagFromName("DownloadFilterAll", "All");

                    cmbSearchField.Items.Add(allPosition);

                    for (int i = 0; i < dgSurveyData.Columns.Count; i++)
                    {
                        cmbSearchField.Items.Add(dgSurveyData.Columns[i].HeaderText);
                    }

                    cmbSearchField.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CreateFilter()", ex);
            }
        }
         #region ReadThread

        /// <summary>
        /// Creates the stop and stopped events unsignalled and wraps the finished handler in
        /// WhenIdle. The wait form is created once here and reused by later reads. This must run
        /// before ReadThreadStart, which passes these events on.
        /// </summary>
        private void InitReadThread()
        {
            try
            {
                m_ReadSurveyStopEvent = new ManualResetEvent(false);
                m_ReadSurveyStoppedEvent = new ManualResetEvent(false);
                mReadSurveyThreadFinished = new ReadSurveyThreadFinished(() => WhenIdle(OnReadSurveyThreadFinished));
                m_ReadPleaseWaitForm = new PleaseWaitForm();
                string _tag = LanguageData.Instance.GetTagFromName("ToolTipReadingSurveyData", "Reading survey data...");
                m_ReadPleaseWaitForm.SetText(_tag);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("InitReadThread()", ex);
            }
        }

        /// <summary>
        /// Returns false while no read thread object exists; otherwise it reports whether that
        /// thread is alive.
        /// </summary>
        private bool ReadThreadRunning()
        {

            if (m_ReadSurveyThread != null)
            {
                return m_ReadSurveyThread.IsAlive;
            }
            return false;
            
        }

        private void ReadThreadStart()
        {
            try
            {

                // The worker gets both events and this control. How the events and the finished
                // callback are used is up to SurveyReadThread.
                CALVERENThread.SurveyReadThread ots = new CALVERENThread.SurveyReadThread(m_ReadSurveyStopEvent, m_ReadSurveyStoppedEvent, this);
                ots.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ReadThreadStart()", ex);
            }
        }

        private void CloseWaitingForm()
        {
            m_ReadPleaseWaitForm.Close(true);
        }

        /// <summary>
        /// The wait form is closed first, so it closes even when the method returns early because
        /// the read failed or produced no unit data.
        /// </summary>
        private void OnReadSurveyThreadFinished()
        {
            try
            {
                m_ReadPleaseWaitForm.Close(true);
                if (ValtaVan.CALVERENData.SurveyData.Instance.Status == false) return;
                if (ValtaVan.CALVERENData.SurveyData.Instance.UnitSurveyData.Count == 0) return;

                string dataFolder = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref dataFolder);
                // The survey file is chosen by the unit's serial number. The existing file is read
                // before the new data is added so both are kept, and the result is written back to
                // the same file before the list is rebuilt.
                string fileName = CALVERENCommon.CALVERENSurveyData.CALVERENSurveyData.FileName(ValtaVan.CALVERENData.UnitInfoData.Instance.UnitID.SerialNumber);
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadSurveyFile(fileName);
                // The value returned by Add is used both as the count in the rows-read message and
                // as the test for whether new data was added.
                int index = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Add(ValtaVan.CALVERENData.SurveyData.Instance.UnitSurveyData, ValtaVan.CALVERENData.SurveyData.Instance.SurveyDescription, ValtaVan.CALVERENData.SurveyData.Instance.DateTime);
                String message = index.ToString() + LanguageData.Instance.GetTagFromName("ToolTipReadRowsText", " rows read.");
                SystemMessageData.SytemMessageData.Instance.Text(message, SystemMessageData.SytemMessageData.Message.Information);
                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(fileName);

                CreateSurveyList();

                // The delete request is sent only when rows were actually added and the survey
                // data asks for deletion.
                if (index > 0)         // New survey data has been added
                {
                    if (ValtaVan.CALVERENData.SurveyData.Instance.DeleteData)
                    {
                        SendDeleteDataEvent();
                    }
                }

                // When the unit's serial number is in the survey combo box, it is selected and the
                // filter-field handler runs so the view shows that unit.
                if (cmbSurveys.Items.Contains(ValtaVan.CALVERENData.UnitInfoData.Instance.UnitID.SerialNumber))
                {
                    cmbSurveys.SelectedItem = ValtaVan.CALVERENData.UnitInfoData.Instance.UnitID.SerialNumber;
                    OnFilterFieldChanged(this, new EventArgs());
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnReadSurveyThreadFinished()", ex);
            }
        }

       
        #endregion
        /// <summary>
        /// Writes zero to EEPROM address 0x200 and, only if that write returns 0, reads the address
        /// back and prints it in hex to the console. The result comes from the read if it ran,
        /// otherwise from the write. It stays 0 if an exception is thrown before either call
        /// returns.
        /// </summary>
        private int SendDeleteDataEvent()
        {
            int iRes = 0;

            try
            {
                iRes = ValtaVan.CALVERENMessage.EepromMessage.Write(0x200, 0x00000000);

                if (iRes == 0)
                {
                    uint OutputValue = 0;
                    iRes = ValtaVan.CALVERENMessage.EepromMessage.Read(0x200, ref OutputValue, false);
                    Console.WriteLine("Eeprom[{0:X}]", OutputValue);
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SendDeleteDataEvent()", ex);
            }

            return iRes;
        }

    #region PopulateThread

        /// <summary>
        /// Mirrors InitReadThread for the populate worker: new unsignalled events, a finished
        /// callback wrapped in WhenIdle and a reusable wait form with the same localised text. This
        /// must run before PopulateThreadStart.
        /// </summary>
        private void InintPopulateThread()
        {
            try
            {
                m_PopulateSurveyStopEvent = new ManualResetEvent(false);
                m_PopulateSurveyStoppedEvent = new ManualResetEvent(false);
                mPopulateSurveyThreadFinished = new PopulateSurveyThreadFinished(() => WhenIdle(OnPopulateSurveyThreadFinished));
                m_PopulatePleaseWaitForm = new PleaseWaitForm();
                string _tag = LanguageData.Instance.GetTagFromName("ToolTipReadingSurveyData", "Reading survey data...");
                m_PopulatePleaseWaitForm.SetText(_tag);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("InintPopulateThread()", ex);
            }
        }

        /// <summary>
        /// Returns false while no populate thread object exists; otherwise it reports whether that
        /// thread is alive.
        /// </summary>
        private bool PopulateThreadRunning()
        {
            if (m_PopulateSurveyThread != null)
            {
                return m_PopulateSurveyThread.IsAlive;
            }
            return false;
        }

        private void PopulateThreadStart()
        {
            try
            {
                // The populate worker gets its own event pair and this control, separate from the
                // read worker's.
                CALVERENThread.SurveyPopulateThread ots = new CALVERENThread.SurveyPopulateThread(m_PopulateSurveyStopEvent, m_PopulateSurveyStoppedEvent, this);
                ots.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("PopulateThreadStart()", ex);
            }
        }

        private void ClosePopulateWaitForm()
        {
            m_PopulatePleaseWaitForm.Close(true);
        }
    #endregion
    #endregion

        
    }

}
