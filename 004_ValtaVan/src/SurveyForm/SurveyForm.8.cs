namespace ValtaVan.SurveyForm
{
    using CALVERENCommon;
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.KMLOptionsForm;
    using CALVERENCommon.LanguageData;
    using CALVERENCommon.CALVERENData;
    using CALVERENCommon.MRXGMap;
    using CALVERENCommon.CALVERENKml;
    using CALVERENCommon.CALVERENMrf;
    using CALVERENCommon.CALVERENRegistry;
    using CALVERENCommon.CALVERENSurveyData;
    using CALVERENCommon.CALVERENTime;
    using CALVERENCommon.CALVERENUnit;
    using ValtaVan;
    using ValtaVan.CALVERENData;
    using ValtaVan.CALVERENUnit;
    using ValtaVan.CALVERENUnit.CALVERENComUnit;
    using ValtaVan.CALVERENUnit.CALVERENUsbUnit;
    using ValtaVan.SurveyCollectionData;
    using ValtaVan.PleaseWaitForm;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Management;
    using System.Management.Instrumentation;
    using System.Windows.Forms;
    using System.Threading;

    public partial class SurveyForm : UserControl
    {
        #region Method (Class)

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
                FilterForm.FilterForm dlg = new FilterForm.FilterForm();
                dlg.Initialise(c7d61f8b3a6a0028ced0dc5f972f68786, OnApplyFilter);
                DialogResult dlgresult = dlg.ShowDialog();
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
                DialogResult res = kmlOptionsDlg.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonExportOptions()", ex);
            }
        }

        private void OnApplyFilter(object sender, ValtaVan.Event.FilterEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.mszText))
                {
                    cde105b6724ef180daa96addf197d1a7a.Text = string.Empty;
                    c75939613fd75e19b6473f4e139699f2c.Visible = (false);
                }
                else
                {
                    cde105b6724ef180daa96addf197d1a7a.Text = e.mszText;
                    c75939613fd75e19b6473f4e139699f2c.Visible = (true);
                }
                c7d61f8b3a6a0028ced0dc5f972f68786 = e.mszText;

                c327f000528ef4e5d2ca1d2ecc09e126d.Enabled = false;
                cbc55f690c204d4a1dac62ac50d5f1b94.Enabled = false;
                cef2efccfabc5b032bacee4e473b3e745.Enabled = false;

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
                ValtaVan.Event.FilterEventArgs args = new ValtaVan.Event.FilterEventArgs(string.Empty);
                OnApplyFilter(this, args);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonClearFilter()", ex);
            }
        }

        private void OnSurveyDataSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                 bool isExportable = false;

                 c60ac6dcdded333580a2736e33f78b63a.Text = LanguageData.Instance.GetTagFromName("tssddbSelected", "Selected") + ": " +
                                              c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count + " rows";

                 c9b901d9f258e5ae2cc42f074e711a64c.Text = LanguageData.Instance.GetTagFromName("ToolStripButtonSortDownloadData","Sort") + ": " +
                                              c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count + " rows";

                 ccbffe4d1b008d1e412bcfaa72112305b.Text = LanguageData.Instance.GetTagFromName("ToolStripButtonShowPositions", "Show") + ": " +
                                              c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count + " rows";

                 if (c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count > 0)
                 {
                     foreach (DataGridViewRow row in c053e282d9652d7f33e1672792ec0d065.SelectedRows)
                     {
                         if (row.Visible == true)
                         {
                             if (string.Compare(row.Cells["SerialNumber"].Value.ToString(), "----------") != 0)
                             {
                                 isExportable = true;
                                 break;
                             }
                         }
                     }
                    
                     c327f000528ef4e5d2ca1d2ecc09e126d.Enabled = true;
                     cbc55f690c204d4a1dac62ac50d5f1b94.Enabled = true;
                 }
                 else
                 {
                     c327f000528ef4e5d2ca1d2ecc09e126d.Enabled = false;
                     cbc55f690c204d4a1dac62ac50d5f1b94.Enabled = false;
                 }

                if (SurveyCollectionData.Instance.Default == false) isExportable = false;
                cef2efccfabc5b032bacee4e473b3e745.Enabled = isExportable;
                
                c9b901d9f258e5ae2cc42f074e711a64c.Enabled = isExportable;

                c053e282d9652d7f33e1672792ec0d065.HorizontalScrollingOffset = c60e7319675860d8b03d9f2272826bb83;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnSurveyDataSelectionChanged()", ex);
            }

        }

        private void OnHorizontalScroll(object sender, ScrollEventArgs e)
        {
            try
            {
                if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                {
                    if (c8751471a608b996ce287cc9196911398)
                    {
                        c8751471a608b996ce287cc9196911398 = false;
                    }
                    else
                    {
                        c60e7319675860d8b03d9f2272826bb83 = e.NewValue;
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
                c8751471a608b996ce287cc9196911398 = e.StateChanged == DataGridViewElementStates.Selected;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnDataGridViewRowStateChanged()", ex);
            }
        }

        private void OnSurveyDataSelectionChangedDataGridView(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                bool isExportable = false;

                if (c053e282d9652d7f33e1672792ec0d065.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in c053e282d9652d7f33e1672792ec0d065.SelectedRows)
                    {
                        if (row.Visible == true)
                        {
                            if (string.Compare(row.Cells["SerialNumber"].Value.ToString(), "----------") != 0)
                            {
                                isExportable = true;
                                break;
                            }
                        }
                    }

                    c327f000528ef4e5d2ca1d2ecc09e126d.Enabled = true;
                    cbc55f690c204d4a1dac62ac50d5f1b94.Enabled = true;
                }
                else
                {
                    c327f000528ef4e5d2ca1d2ecc09e126d.Enabled = false;
                    cbc55f690c204d4a1dac62ac50d5f1b94.Enabled = false;
                }
                cef2efccfabc5b032bacee4e473b3e745.Enabled = isExportable;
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
                c2f7243e0db96be7bf62f92537549b28e.Text = c053e282d9652d7f33e1672792ec0d065.SelectedRows[0].Cells["Description"].Value.ToString();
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
                c082e6e539c90b76753d8c19482d8fd22.Populate();
                c082e6e539c90b76753d8c19482d8fd22.ShowDialog();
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
                c549b5d50dbde9f4546fec33b46d24870.Items.Clear();
                cb0309af34ac4706679cf2feda40d78a4.Clear();
                c2f6e00cd0ce46fbc31145de9097ebdc0 = string.Empty;
                cbc0ab9d771ea0551834fe00c8771c3de = string.Empty;
                ApplySurveyFilter();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonReset()", ex);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                if (keyData == (Keys.F5))
                {
                    ApplySurveyFilter();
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
                ApplySurveyFilter();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnButtonApplyFilter()", ex);
            }
        }

        private void OnComboBoxReset(object sender, EventArgs e)
        {
            try
            {
                c2f6e00cd0ce46fbc31145de9097ebdc0 = string.Empty;
                cbc0ab9d771ea0551834fe00c8771c3de = string.Empty;
                cb0309af34ac4706679cf2feda40d78a4.Clear();
                c549b5d50dbde9f4546fec33b46d24870.SelectedIndex = 0;
                ApplySurveyFilter();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnComboBoxReset()", ex);
            }
        }

        private void OnFilterTextBoxChanged(object sender, EventArgs e)
        {
            try
            {
                c2f6e00cd0ce46fbc31145de9097ebdc0 = cb0309af34ac4706679cf2feda40d78a4.Text;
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
                if (c549b5d50dbde9f4546fec33b46d24870.SelectedIndex == 0)
                {
                    cbc0ab9d771ea0551834fe00c8771c3de = string.Empty;
                    cb0309af34ac4706679cf2feda40d78a4.Clear();
                }
                else
                {
                    cbc0ab9d771ea0551834fe00c8771c3de = c549b5d50dbde9f4546fec33b46d24870.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnPositionIndexChanged()", ex);
            }
        }

        public void CreateFilter()
        {
            try
            {
                if (c549b5d50dbde9f4546fec33b46d24870.Items.Count == 0)
                {
                    // Create first part. 
                    c549b5d50dbde9f4546fec33b46d24870.Items.Clear();
                    
                    string allPosition = LanguageData.Instance.GetTagFromName("DownloadFilterAll", "All");

                    int item = c549b5d50dbde9f4546fec33b46d24870.Items.Add(allPosition);

                    for (int i = 0; i < c053e282d9652d7f33e1672792ec0d065.Columns.Count; i++)
                    {
                        int item1 = c549b5d50dbde9f4546fec33b46d24870.Items.Add(c053e282d9652d7f33e1672792ec0d065.Columns[i].HeaderText);
                    }

                    c549b5d50dbde9f4546fec33b46d24870.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CreateFilter()", ex);
            }
        }
         #region ReadThread

        private void InitReadThread()
        {
            try
            {
                cb9a287d5f8b79ca84b754f9427de10f9 = new ManualResetEvent(false);
                cabe22dc9b684954a9d9357a6afb50b01 = new ManualResetEvent(false);
                mReadSurveyThreadFinished = new ReadSurveyThreadFinished(OnReadSurveyThreadFinished);
                c1609e2f07dea5478a0b4fb8f088f5d5c = new PleaseWaitForm();
                string _tag = LanguageData.Instance.GetTagFromName("ToolTipReadingSurveyData", "Reading survey data...");
                c1609e2f07dea5478a0b4fb8f088f5d5c.SetText(_tag);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("InitReadThread()", ex);
            }
        }

        private bool ReadThreadRunning()
        {

            if (cf181e781e83e0b877f6f597bc4157135 != null)
            {
                return cf181e781e83e0b877f6f597bc4157135.IsAlive;
            }
            return false;
            
        }

        private void ReadThreadStart()
        {
            try
            {

                CALVERENThread.SurveyReadThread ots = new CALVERENThread.SurveyReadThread(cb9a287d5f8b79ca84b754f9427de10f9, cabe22dc9b684954a9d9357a6afb50b01, this);
                ots.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ReadThreadStart()", ex);
            }
        }

        private void CloseWaitingForm()
        {
            c1609e2f07dea5478a0b4fb8f088f5d5c.Close(true);
        }

        private void OnReadSurveyThreadFinished()
        {
            try
            {
                c1609e2f07dea5478a0b4fb8f088f5d5c.Close(true);
                if (ValtaVan.CALVERENData.SurveyData.Instance.Status == false) return;
                if (ValtaVan.CALVERENData.SurveyData.Instance.UnitSurveyData.Count == 0) return;

                string dataFolder = string.Empty;
                bool bValid = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref dataFolder);
                string fileName = CALVERENCommon.CALVERENSurveyData.CALVERENSurveyData.FileName(ValtaVan.CALVERENData.UnitInfoData.Instance.UnitID.SerialNumber);
                bool ok1 = CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadSurveyFile(fileName);
                int index = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Add(ValtaVan.CALVERENData.SurveyData.Instance.UnitSurveyData, ValtaVan.CALVERENData.SurveyData.Instance.SurveyDescription, ValtaVan.CALVERENData.SurveyData.Instance.DateTime);
                String message = index.ToString() + LanguageData.Instance.GetTagFromName("ToolTipReadRowsText", " rows read.");
                SystemMessageData.SytemMessageData.Instance.Text(message, SystemMessageData.SytemMessageData.Message.Information);
                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(fileName);

                CreateSurveyList();

                if (index > 0)         // New survey data has been added
                {
                    if (ValtaVan.CALVERENData.SurveyData.Instance.DeleteData)
                    {
                        int result = SendDeleteDataEvent();
                    }
                }

                if (c4da1f44ec45b3be4710e3cd9cfffcf28.Items.Contains(ValtaVan.CALVERENData.UnitInfoData.Instance.UnitID.SerialNumber))
                {
                    c4da1f44ec45b3be4710e3cd9cfffcf28.SelectedItem = ValtaVan.CALVERENData.UnitInfoData.Instance.UnitID.SerialNumber;
                    OnFilterFieldChanged(this, new EventArgs());
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("OnReadSurveyThreadFinished()", ex);
            }
        }

       
        #endregion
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

        private void InintPopulateThread()
        {
            try
            {
                cb22a88657bc8c09fff1e8046d1290313 = new ManualResetEvent(false);
                c86c0b0fc7d25c4f100d3dd9a477725a0 = new ManualResetEvent(false);
                mPopulateSurveyThreadFinished = new PopulateSurveyThreadFinished(OnPopulateSurveyThreadFinished);
                c3c252d5b315efd4a96b197e4ebc7f99e = new PleaseWaitForm();
                string _tag = LanguageData.Instance.GetTagFromName("ToolTipReadingSurveyData", "Reading survey data...");
                c3c252d5b315efd4a96b197e4ebc7f99e.SetText(_tag);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("InintPopulateThread()", ex);
            }
        }

        private bool PopulateThreadRunning()
        {
            if (c32696ceded41698af00859250ecfa2c6 != null)
            {
                return c32696ceded41698af00859250ecfa2c6.IsAlive;
            }
            return false;
        }

        private void PopulateThreadStart()
        {
            try
            {
                CALVERENThread.SurveyPopulateThread ots = new CALVERENThread.SurveyPopulateThread(cb22a88657bc8c09fff1e8046d1290313, c86c0b0fc7d25c4f100d3dd9a477725a0, this);
                ots.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("PopulateThreadStart()", ex);
            }
        }

        private void ClosePopulateWaitForm()
        {
            c3c252d5b315efd4a96b197e4ebc7f99e.Close(true);
        }
    #endregion
    #endregion

        
    }

}
