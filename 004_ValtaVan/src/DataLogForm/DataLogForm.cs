/*
 * A page control that lists the days the connected unit has logged beside the days already held on
 * this computer, and copies days from the unit on request. Open fills the unit list from
 * CALVERENData's logging markers and starts a background thread that reads the computer's log
 * index. That thread's result comes back through PopulateDataLogListFinished. StartTransfer fills
 * LoggingData with the mode and chosen days, starts the transfer thread and holds a cancel dialog
 * open until TransferDataLogFinished closes it. That handler reports a failure or cancel and
 * refreshes the computer list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENThread;
using ValtaVan.Event;
using ValtaVan.SystemMessageData;

namespace ValtaVan.DataLogForm
{
    //==============================================================================
    // The data-log page of the main window: the days the connected unit has
    // logged (its logging markers) and the days of its logging file on this
    // computer (its log index). Transfer All or Transfer Selected (or dragging
    // days onto the computer's list) copies the unit's logs into its logging and
    // index files, with a cancel dialog while it runs.
    //==============================================================================
    public partial class DataLogForm : UserControl
    {
        /// <summary>
        /// Signatures of the two completion callbacks; the populate one carries the index that was
        /// read.
        /// </summary>
        public delegate void PopulateDataLogListThreadFinished(CALVERENLoggingIndexData indexData);
        public delegate void TransferDataLogThreadFinished();

        #region Data
        /// <summary>
        /// Bound in the constructor to the handlers below and kept as public fields. A thread
        /// holding this control can then marshal them to the UI thread with Invoke, as
        /// SurveyReadThread does with its form's delegate.
        /// </summary>
        public PopulateDataLogListThreadFinished mPopulateDataLogListThreadFinished;
        public TransferDataLogThreadFinished mTransferDataLogThreadFinished;

        /// <summary>
        /// Each thread has one stop and one stopped event, both reset before the thread starts.
        /// Close sets both stop events, and CancelTransfer sets the transfer one.
        /// </summary>
        protected ManualResetEvent mPopulateStopEvent = new ManualResetEvent(false);
        protected ManualResetEvent mPopulateStoppedEvent = new ManualResetEvent(false);
        protected ManualResetEvent mTransferStopEvent = new ManualResetEvent(false);
        protected ManualResetEvent mTransferStoppedEvent = new ManualResetEvent(false);
        private Thread mPopulateThread;
        private Thread mTransferThread;
        private CancelThreadForm.CancelThreadForm mCancelThreadForm;
        /// <summary>
        /// True from the start of a transfer until TransferDataLogFinished. While set it blocks a
        /// second transfer, a drag and a populate from Open, and it disables both buttons.
        /// </summary>
        private bool mbTransferRunning = false;
        /// <summary>
        /// Set by CancelTransfer so the finish message says cancelled rather than failed.
        /// </summary>
        private bool mbCancelRequested = false;
        #endregion

        public DataLogForm()
        {
            try
            {
                InitializeComponent();
                // Both lists use the same comparer type, so Sort orders the unit's days and the
                // computer's days the same way.
                mUnitListView.ListViewItemSorter = new ListViewLogComparer();
                mComputerListView.ListViewItemSorter = new ListViewLogComparer();
                mPopulateDataLogListThreadFinished = new PopulateDataLogListThreadFinished(PopulateDataLogListFinished);
                mTransferDataLogThreadFinished = new TransferDataLogThreadFinished(TransferDataLogFinished);
                // The lists are still empty here, so both buttons start disabled.
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLogForm.DataLogForm", ex);
            }
        }

        #region Page
        //===========================================================================
        // Whether this page shows the unit's PCM logs
        //===========================================================================
        protected virtual bool IsPcm
        {
            get { return false; }
        }

        /// <summary>
        /// Each call builds a new thread object tied to this page's populate events; a derived page
        /// can return another start method.
        /// </summary>
        protected virtual ThreadStart PopulateDataLogList()
        {
            return new PopulateDataLogListThread(mPopulateStopEvent, mPopulateStoppedEvent, this).Run;
        }

        protected virtual ThreadStart TransferDataLog()
        {
            return new DataLogTransferThread(mTransferStopEvent, mTransferStoppedEvent, this).Run;
        }

        /// <summary>
        /// Has an event-handler signature so it can be attached to a language-change event; the
        /// computer list's header copies the unit's.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                mTransferAllButton.Text = LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFER_ALL", "Transfer All");
                mTransferAllButton.ToolTipText = LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFER_ALL_TOOL_TIP", "Transfer every logged day from the unit.");
                mTransferSelectedButton.Text = LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFER_SELECTED", "Transfer Selected");
                mTransferSelectedButton.ToolTipText = LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFER_SELECTED_TOOL_TIP", "Transfer the selected days from the unit.");
                mUnitLabel.Text = LanguageData.Instance.GetTagFromName("DATALOGFORM_UNIT_DAYS", "Logged days on the unit");
                mComputerLabel.Text = LanguageData.Instance.GetTagFromName("DATALOGFORM_COMPUTER_DAYS", "Logged days on this computer");
                mUnitDateColumnHeader.Text = LanguageData.Instance.GetTagFromName("DATALOGFORM_DATE", "Date");
                mComputerDateColumnHeader.Text = mUnitDateColumnHeader.Text;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLogForm.SetLanguages", ex);
            }
        }

        //===========================================================================
        // Show the connected unit's logged days and read its log index
        //===========================================================================
        public void Open()
        {
            try
            {
                // The serial number becomes the display serial that StartPopulate and
                // UpdateButtons test. With none, no index is read and both buttons stay disabled.
                string szSerialNumber = CALVERENCommon.CALVERENData.CALVERENData.Instance.UnitData.SerialNumber;
                LoggingData.Instance.DisplaySerialNumber = szSerialNumber;

                DateFormat format = CALVERENRegistry.Instance.GetDateFormat();
                mUnitListView.Items.Clear();
                List<MRXLoggingControlData> markers = IsPcm ? CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlDataPcm : CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlData;
                foreach (MRXLoggingControlData marker in markers)
                {
                    // Only markers passing IsValid are listed, each as its date in the registry's
                    // date format.
                    if (marker.IsValid())
                    {
                        mUnitListView.Items.Add(marker.DateRTC.ConvertDateToString(format));
                    }
                }
                mUnitListView.Sort();

                // During a transfer the index is not read here; TransferDataLogFinished starts
                // that read when the transfer ends.
                if (!mbTransferRunning)
                {
                    StartPopulate();
                }
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLogForm.Open", ex);
            }
        }

        //===========================================================================
        // Ask the running threads to stop
        //===========================================================================
        public void Close()
        {
            mPopulateStopEvent.Set();
            mTransferStopEvent.Set();
        }
        #endregion

        #region Log index
        private void StartPopulate()
        {
            // The computer list is emptied even when no thread starts, so a unit with no serial
            // shows no computer days.
            mComputerListView.Items.Clear();
            // A populate thread that is still alive is left running rather than started a second
            // time.
            if (string.IsNullOrEmpty(LoggingData.Instance.DisplaySerialNumber) || (mPopulateThread != null && mPopulateThread.IsAlive))
            {
                return;
            }
            mPopulateStopEvent.Reset();
            mPopulateStoppedEvent.Reset();
            mPopulateThread = new Thread(PopulateDataLogList());
            mPopulateThread.Name = "PopulateDataLogListThread";
            // As a background thread it does not keep the process alive when the program exits.
            mPopulateThread.IsBackground = true;
            mPopulateThread.Start();
        }

        //===========================================================================
        // The log index this page's thread read: list its days
        //===========================================================================
        private void PopulateDataLogListFinished(CALVERENLoggingIndexData indexData)
        {
            try
            {
                DateFormat format = CALVERENRegistry.Instance.GetDateFormat();
                mComputerListView.Items.Clear();
                foreach (Date date in indexData.Dates)
                {
                    mComputerListView.Items.Add(date.ConvertDateToString(format));
                }
                mComputerListView.Sort();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLogForm.PopulateDataLogListFinished", ex);
            }
        }

        /// <summary>
        /// Any column click just sorts again with the list's comparer; the clicked column is not
        /// passed to it.
        /// </summary>
        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ((ListView)sender).Sort();
        }
        #endregion

        #region Transfer
        private void mTransferAllButton_Click(object sender, EventArgs e)
        {
            StartTransfer(TransferMode.All);
        }

        private void mTransferSelectedButton_Click(object sender, EventArgs e)
        {
            StartTransfer(TransferMode.Selected);
        }

        private void mUnitListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The drag carries the unit ListView itself, not its items, and no drag starts while a
            // transfer runs.
            if (!mbTransferRunning)
            {
                mUnitListView.DoDragDrop(mUnitListView, DragDropEffects.Copy);
            }
        }

        private void mComputerListView_DragEnter(object sender, DragEventArgs e)
        {
            // Only a drag whose data is this page's own unit list gets the copy effect; anything
            // else is refused.
            e.Effect = e.Data.GetDataPresent(typeof(ListView)) && e.Data.GetData(typeof(ListView)) == mUnitListView ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void mComputerListView_DragDrop(object sender, DragEventArgs e)
        {
            // The drop uses the unit list's current selection, not the dragged data.
            StartTransfer(TransferMode.Selected);
        }

        private void mUnitListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Example: idle, with a serial set, 12 days listed and none selected, only Transfer
            // All is enabled.
            bool bIdle = !mbTransferRunning && !string.IsNullOrEmpty(LoggingData.Instance.DisplaySerialNumber);
            mTransferAllButton.Enabled = bIdle && mUnitListView.Items.Count > 0;
            mTransferSelectedButton.Enabled = bIdle && mUnitListView.SelectedItems.Count > 0;
        }

        //===========================================================================
        // Transfer all or the selected days, showing the cancel dialog until the
        // thread has finished or the user cancels
        //===========================================================================
        private void StartTransfer(TransferMode mode)
        {
            try
            {
                // No transfer starts while another one runs or while the log index is still being
                // read.
                if (mbTransferRunning || (mPopulateThread != null && mPopulateThread.IsAlive))
                {
                    return;
                }
                // LoggingData is shared with the transfer thread, so it is reset and filled before
                // the thread starts.
                LoggingData.Instance.Clear();
                LoggingData.Instance.DataLog.TransferMode = mode;
                if (mode == TransferMode.Selected)
                {
                    // The chosen days are passed as their displayed date strings.
                    foreach (ListViewItem item in mUnitListView.SelectedItems)
                    {
                        LoggingData.Instance.DataLog.MRXDragAndDropList.Add(item.Text);
                    }
                    // An empty selection returns before any flag is set, though LoggingData has
                    // already been cleared by then.
                    if (LoggingData.Instance.DataLog.MRXDragAndDropList.Count == 0)
                    {
                        return;
                    }
                }
                // Set before the thread starts, so the Shown handler and TransferDataLogFinished
                // see a consistent running state even if the thread ends at once.
                mbTransferRunning = true;
                mbCancelRequested = false;
                UpdateButtons();

                mTransferStopEvent.Reset();
                mTransferStoppedEvent.Reset();
                mTransferThread = new Thread(TransferDataLog());
                mTransferThread.Name = "DataLogTransferThread";
                mTransferThread.IsBackground = true;
                mTransferThread.Start();

                // ShowDialog blocks here until the dialog closes. The field is nulled afterwards,
                // so a later finish does not touch the disposed dialog.
                using (mCancelThreadForm = new CancelThreadForm.CancelThreadForm())
                {
                    mCancelThreadForm.SetCancelThreadEvent(new CancelThreadEventHandler(CancelTransfer));
                    mCancelThreadForm.Shown += new EventHandler(CancelThreadForm_Shown);
                    mCancelThreadForm.ShowDialog(this);
                }
                mCancelThreadForm = null;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLogForm.StartTransfer", ex);
            }
        }

        private void CancelThreadForm_Shown(object sender, EventArgs e)
        {
            // If the transfer ended before the dialog appeared, TransferDataLogFinished found it
            // not visible and left it open, so it is closed here instead.
            CancelThreadForm.CancelThreadForm cancelThreadForm = (CancelThreadForm.CancelThreadForm)sender;
            cancelThreadForm.SetTaskName(LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFERRING", "Transferring data logs"));
            if (!mbTransferRunning)
            {
                cancelThreadForm.Close();
            }
        }

        //===========================================================================
        // Cancel: the thread stops before the next day and saves nothing
        //===========================================================================
        private void CancelTransfer(object source, EventArgs e)
        {
            // The flag is set before the stop event, so it is already true when the thread reacts
            // and the finish handler runs.
            mbCancelRequested = true;
            mTransferStopEvent.Set();
        }

        //===========================================================================
        // The transfer thread has ended: say how it went and list the days on
        // this computer again
        //===========================================================================
        private void TransferDataLogFinished()
        {
            try
            {
                // Cleared first, so UpdateButtons and the Shown check treat the transfer as over.
                mbTransferRunning = false;
                if (mCancelThreadForm != null && mCancelThreadForm.Visible)
                {
                    mCancelThreadForm.Close();
                }
                // Only a false status is reported, as cancelled or failed according to
                // mbCancelRequested; a successful transfer adds no message here.
                if (!LoggingData.Instance.Status)
                {
                    string szText = mbCancelRequested ? LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFER_CANCELLED", "Data log transfer cancelled: nothing was saved.")
                                                      : LanguageData.Instance.GetTagFromName("DATALOGFORM_TRANSFER_FAILED", "Data log transfer failed: nothing was saved.");
                    SytemMessageData.Instance.Text(szText, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
                // The computer list is cleared at once and refilled when the new populate thread
                // finishes.
                StartPopulate();
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLogForm.TransferDataLogFinished", ex);
            }
        }
        #endregion
    }
}
