/*
 * Shows one user control that lists the stored calibration and validation history per unit serial
 * number and starts factory calibrations and online eCert validations on worker threads. LoadData
 * rereads the shared calibration file, fills the serial combo (narrowed by mFilterText), and
 * selecting a serial rebuilds the list rows, whose date and type text Export and Delete later turn
 * back into lookups on the same data. FactoryCalibration and RunEcert reset their events, start a
 * worker thread and block on a please-wait dialog. The completion handlers close that dialog,
 * update the eCert count, store the new record, write the file and reload the view. Every handler
 * logs its own exceptions instead of letting them propagate.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CALVERENCommon.CommonData;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENCalibrationData;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.PleaseWaitForm;
using ValtaVan.CALVERENThread;
using ValtaVan.SystemMessageData;
using ValtaVan.EcertDisclaimerForm;
using ValtaVan.Event;
using ValtaVan.FilterForm;
using System.Diagnostics;

namespace ValtaVan.ValidationForm
{
    public partial class ValidationForm : UserControl
    {
        /// <summary>
        /// Parameterless callback type; the mCalibrationThreadFinished field holds
        /// CalibrationThreadCompleted once InitialiseCalibrationThread has run.
        /// </summary>
        public delegate void CalibrationThreadFinished();
        /// <summary>
        /// Parameterless callback type; mValidationThreadFinished holds ValidationThreadCompleted
        /// after InitialiseValidationThread has run.
        /// </summary>
        public delegate void ValidationThreadFinished();

        /// <summary>
        /// User whose eCert count is shown; replaced by Refresh and refilled in place by Open and
        /// the Refresh link.
        /// </summary>
        private User mUser;
        /// <summary>
        /// Cached eCert count as last read; it drives the record label and whether the Run Ecert
        /// button is enabled.
        /// </summary>
        private uint mEcertCount;

        /// <summary>
        /// Worker for the current factory calibration; a new Thread is created on each run, so this
        /// only holds the latest one.
        /// </summary>
        private Thread mCalibrationThread;
        /// <summary>
        /// Control event handed to CalibrationThread; created non-signalled and reset before every
        /// run so a signal from an earlier run is not seen.
        /// </summary>
        private ManualResetEvent mCalibrationThreadControlEvent;
        /// <summary>
        /// Finished event handed to CalibrationThread alongside the control event; also reset
        /// before every run.
        /// </summary>
        private ManualResetEvent mFinishedEvent;
        /// <summary>
        /// Public so the code holding this form can reach the completion callback; it points to
        /// CalibrationThreadCompleted.
        /// </summary>
        public CalibrationThreadFinished mCalibrationThreadFinished;
        /// <summary>
        /// Wait dialog reused across calibration runs; FactoryCalibration replaces it when showing
        /// it raises ObjectDisposedException.
        /// </summary>
        private PleaseWaitForm.PleaseWaitForm mPleaseWaitForm;

        /// <summary>
        /// Worker for the current eCert validation; recreated on each RunEcert call.
        /// </summary>
        private Thread mValidationThread;
        /// <summary>
        /// Control event for ValidationThread, reset before each validation run.
        /// </summary>
        private ManualResetEvent mValidationThreadControlEvent;
        /// <summary>
        /// Finished event for ValidationThread, reset before each validation run.
        /// </summary>
        private ManualResetEvent mValidationFinishedEvent;
        /// <summary>
        /// Public completion callback, set to ValidationThreadCompleted.
        /// </summary>
        public ValidationThreadFinished mValidationThreadFinished;
        /// <summary>
        /// Wait dialog reused across validation runs and replaced when it has been disposed.
        /// </summary>
        private PleaseWaitForm.PleaseWaitForm mValidationPleaseWaitForm;

        /// <summary>
        /// Sorter attached to the list view; ColumnClick changes its column and order and then asks
        /// the list to re-sort.
        /// </summary>
        private ListViewCalibrationComparer mListViewCalibrationComparer;
        /// <summary>
        /// Current serial-number filter; null or empty means every serial is listed, otherwise only
        /// serials containing it, ignoring case.
        /// </summary>
        private string mFilterText;

        public ValidationForm()
        {
            // Any failure during setup is only logged, so the control can be left with some fields
            // still null.
            try
            {
                // Must run first, because every following step touches designer-created controls.
                InitializeComponent();
                mUser = new User();
                mEcertCount = 0;

                // Installed once here; later sorting only changes the comparer's SortColumn and
                // Order.
                mListViewCalibrationComparer = new ListViewCalibrationComparer();
                CalibrationListView.ListViewItemSorter = mListViewCalibrationComparer;
    
                // Both initialisers create the events, completion delegates and wait dialogs that
                // FactoryCalibration and RunEcert depend on, so they must run before either button
                // can be used.
                InitialiseCalibrationThread();
                InitialiseValidationThread();

                // User painting with optimized double buffering and all painting in WM_PAINT
                // reduces flicker while the list and tool strips redraw.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            }
            catch (Exception ex)
            {
                // Logging only; the constructor still returns normally, so callers get a control
                // even when setup failed.
                ExceptionLog.Instance.Write(
                       "ValidationForm::ValidationForm",
                    ex);
            }
        }

        /// <summary>
        /// Exposes the designer button to outside code. The setter only swaps the field; the tool
        /// strip keeps showing the original button.
        /// </summary>
        public ToolStripButton CalibrationFactoryCalibrationToolStripButton
        {
            get
            {
                return mCalibrationFactoryCalibrationToolStripButton;
            }
            set
            {
                mCalibrationFactoryCalibrationToolStripButton = value;
            }
        }

        /// <summary>
        /// Exposes the Run Ecert button; Refresh, Open and ValidationThreadCompleted toggle its
        /// Enabled state through this property.
        /// </summary>
        public ToolStripButton CalibrationRunEcertToolStripButton
        {
            get
            {
                return mCalibrationRunEcertToolStripButton;
            }
            set
            {
                mCalibrationRunEcertToolStripButton = value;
            }
        }

        /// <summary>
        /// Exposes the serial combo. Replacing it through the setter would leave the designer's
        /// combo, with its SelectedIndexChanged handler, on the tool strip.
        /// </summary>
        public ToolStripComboBox CalibrationSerialNumberToolStripComboBox
        {
            get
            {
                return mCalibrationSerialNumberToolStripComboBox;
            }
            set
            {
                mCalibrationSerialNumberToolStripComboBox = value;
            }
        }

        /// <summary>
        /// Disposes the designer's component container (which owns the context menu) before the
        /// base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the localized texts once the control is loaded.
        /// </summary>
        private void ValidationForm_Load(object sender, EventArgs e)
        {
            try
            {
                SetLanguages(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::ValidationForm",
                    ex);

            }
        }

        /// <summary>
        /// Has the EventHandler signature so it can be subscribed to an event as well as called
        /// from Load. Each GetTagFromName call takes a tag name and the English text to use as the
        /// fallback.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                // The Factory Calibration button text and tooltip come from tags, overriding the
                // designer defaults.
                CalibrationFactoryCalibrationToolStripButton.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_FACTORY_CALIBRATION_TEXT_IDS",
                     "Factory Calibration");
                CalibrationFactoryCalibrationToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_FACTORY_CALIBRATION_TOOL_TIP_IDS",
                     "Perform a factory calibration.");

                // Text and tooltip for the Run Ecert button.
                CalibrationRunEcertToolStripButton.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_RUN_ECERT_TEXT_IDS",
                     "Run Online Ecert Account");
                CalibrationRunEcertToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_RUN_ECERT_TOOL_TIP_IDS",
                     "Run Online Ecert Account");

                // Text and tooltip for the toolbar Export button.
                CalibrationExportToolStripButton.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_EXPORT_TEXT_IDS",
                     "Export");
                CalibrationExportToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_EXPORT_TOOL_TIP_IDS",
                     "Export a calibration result.");

                // Text and tooltip for the toolbar Delete button.
                CalibrationDeleteToolStripButton.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_DELETE_TEXT_IDS",
                     "Delete");
                CalibrationDeleteToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_DELETE_TOOL_TIP_IDS",
                     "Delete selected calibration results.");

                // The context-menu items get their own tags, separate from the toolbar buttons
                // they mirror.
                exportToHTMLToolStripMenuItem1.Text = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_EXPORT_TOOLSTRIPMENUITEM_EXPORT_TEXT_IDS",
                    "Export");
                exportToHTMLToolStripMenuItem1.ToolTipText = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_EXPORT_TOOLSTRIPMENUITEM_EXPORT_TOOL_TIP_IDS",
                    "Export a calibration result.");

                // Text and tooltip for the context-menu Delete item.
                deleteToolStripMenuItem1.Text = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_EXPORT_TOOLSTRIPMENUITEM_DELETE_TEXT_IDS",
                    "Delete");
                deleteToolStripMenuItem1.ToolTipText = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_EXPORT_TOOLSTRIPMENUITEM_DELETE_TOOL_TIP_IDS",
                    "Delete selected calibration results.");

                // The combo and the record label only get tooltips; the label's text is the eCert
                // count set elsewhere.
                CalibrationSerialNumberToolStripComboBox.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPCOMBOBOX_SERIALNUMBER_TOOL_TIP_IDS",
                     "Select a serial number to display the calibration results.");
                CalibrationRecordToolStripLabel.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPLABEL_ECERT_RECORDS_REMAINING_TEXT_IDS",
                     "Ecert Records Remaining");
                // Column headers; these are separate from the row texts "Calibration",
                // "Validation", "Pass" and "Failed", which are looked up again whenever rows are
                // built or matched.
                ItemNameColumnHeader.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_COLUMNHEADER_ITEM_TEXT_IDS",
                     "Calibration Date");
                ValueColumnHeader.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_LISTVIEW_COLUMNHEADER_VALUE_TEXT_IDS",
                     "Calibration Type");
                StatusColumnHeader.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_LISTVIEW_COLUMNHEADER_STATUS_TEXT_IDS",
                     "Status");
                // The fallback note is four sentences joined with Environment.NewLine, so it wraps
                // as four lines under the list.
                Note.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_NOTE_TEXT_IDS",
                     "NOTE : Please press the REFRESH button (at the top right hand side of the screen) when you have entered the unit site reference" +
                     System.Environment.NewLine +
                     "under the Venue Data tab (to the right of the screen) and refreshed through the CALVEREN service (at the bottom left hand side of the screen)." +
                     System.Environment.NewLine +
                     "The information in the events tab can be updated after completing the download process and is not required before downloading." +
                     System.Environment.NewLine +
                     "Internal validation times must only be added at the laboratory when sensors are calibrated and not as testing during installation.");

                // Text and tooltip for the Find button that opens the filter dialog.
                CalibrationSerialNumberToolStripFindButton.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_FIND_SERIALNUMBER_TEXT_IDS",
                     "Find");
                CalibrationSerialNumberToolStripFindButton.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_FIND_SERIALNUMBER_TOOL_TIP_IDS",
                     "Find a specific serial number.");

                // The Refresh link's tooltip reflects what its handler does: it rereads the eCert
                // count from the web service.
                RefreshToolStripLabel.Text = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPLABEL_REFRESH_TEXT_IDS",
                     "Refresh");
                RefreshToolStripLabel.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPLABEL_REFRESH_TOOL_TIP_IDS",
                     "Refresh the Ecert records remaining.");

                // The clear-filter button shows only its image, so only its tooltip is localized.
                FilterClearToolStripButton.ToolTipText = LanguageData.Instance.GetTagFromName(
                     "CALIBRATIONFORM_CALIBRATION_TOOLSTRIPBUTTON_FILTER_CLEAR_TOOL_TIP_IDS",
                     "Clear Filter");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::SetLanguages",
                    ex);

            }

        }

        /// <summary>
        /// Applies a user record already fetched elsewhere. It makes no web call, it does not
        /// reload the list, and a non-numeric EcertCount throws in Convert and is only logged.
        /// </summary>
        public void Refresh(User user)
        {
            try
            {
                mUser = user;
                mEcertCount = Convert.ToUInt32(mUser.EcertCount);
                // Run Ecert needs both at least one eCert left and a connected unit, because the
                // validation runs on the connected device.
                CalibrationRunEcertToolStripButton.Enabled = mEcertCount > 0 &&
                                                             ValtaVanForm.CommsMenu.ConnectionStatus == ConnectionManager.ConnectionStatus.Connected;
                CalibrationRecordToolStripLabel.Text = mEcertCount.ToString();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::Refresh exit",
                    ex);

            }
        }
        /// <summary>
        /// Prepares the view when it is shown: reloads the user from the registry, fetches the
        /// eCert count, clears any filter, reloads history and, if a unit is connected, selects
        /// that unit's serial.
        /// </summary>
        public void Open()
        {
            try
            {
                // The registry supplies the credentials that GetUserRecord uses.
                mUser.ReadFromRegistry();
                mEcertCount = 0;
                // The global web-service flag is saved and forced to Connected only for the
                // GetUserRecord call, then restored so the rest of the program sees its earlier
                // state.
                WebServiceInterface.WebServiceConnectedEnum WebServiceConnected = WebServiceInterface.WebServiceConnected;
                WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.Connected;

                // If the lookup fails, mEcertCount stays 0, so Run Ecert is disabled and the label
                // shows 0.
                if (mUser.GetUserRecord())
                {
                    mEcertCount = Convert.ToUInt32(mUser.EcertCount);
                }
                WebServiceInterface.WebServiceConnected = WebServiceConnected;

                CalibrationRunEcertToolStripButton.Enabled = mEcertCount > 0 &&
                                                             ValtaVanForm.CommsMenu.ConnectionStatus == ConnectionManager.ConnectionStatus.Connected;

                CalibrationRecordToolStripLabel.Text = mEcertCount.ToString();
                // Open always starts unfiltered, so label, clear button and mFilterText are reset
                // before LoadData uses the filter.
                mFilterText = string.Empty;
                CalibrationFilterToolStripLabel.Text = string.Empty;
                FilterClearToolStripButton.Visible = false;
                LoadData();

                if (ValtaVanForm.CommsMenu.ConnectionStatus == ConnectionManager.ConnectionStatus.Connected)
                {
                    // With a DropDownList combo, assigning Text selects the matching item, which
                    // fires SelectedIndexChanged and shows that unit's rows. The Contains check
                    // skips serials that have no stored history.
                    String selectedItem = ValtaVanForm.CommsMenu.CALVERENType.SerialNumber;

                    if (CalibrationSerialNumberToolStripComboBox.Items.Contains(selectedItem))
                    {
                        CalibrationSerialNumberToolStripComboBox.Text = selectedItem;
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::Open exit",
                    ex);

            }
        }
        /// <summary>
        /// Deletes every *.html file in the data folder read from the registry. The first file that
        /// cannot be deleted stops the loop, and the error is logged.
        /// </summary>
        public void Close()
        {
            try
            {
                string selectedFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref selectedFolder);

                var directory = new DirectoryInfo(selectedFolder);

                foreach (var file in directory.GetFiles("*.html"))
                {
                    file.Delete();
                }
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::Close",
                    ex);
            }
        }

        /// <summary>
        /// Rebuilds the serial combo from the calibration file, reread on each call. Selecting
        /// index 0 fires SelectedIndexChanged, which fills the list view.
        /// </summary>
        private void LoadData()
        {
            try
            {
                // Both lists are cleared first, so a failure part-way leaves an empty view instead
                // of stale rows.
                CalibrationListView.Items.Clear();
                CalibrationSerialNumberToolStripComboBox.Items.Clear();

                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadCalibrationFile();

                // One combo entry is added per history entry, in file order; Delete relies on that
                // order to restore its selection by index.
                foreach (UnitCalibrationHistoryData unitCalibrationHistoryData in CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.CalibrationHistory)
                {
                    if (!string.IsNullOrEmpty(mFilterText))
                    {
                        // Case-insensitive substring match: filter "ab" keeps serial "XAB12" but
                        // drops "X1B2".
                        if(!CALVERENCommon.Utilities.Utilities.Contains(unitCalibrationHistoryData.SerialNumber, mFilterText, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }

                    CalibrationSerialNumberToolStripComboBox.Items.Add(unitCalibrationHistoryData.SerialNumber);
                }

                // No entries: a warning is posted only when a filter caused it, and the combo is
                // disabled with nothing selected, which leaves the list empty.
                if (CalibrationSerialNumberToolStripComboBox.Items.Count == 0)
                {
                    if (!string.IsNullOrEmpty(mFilterText))
                    {
                        string message = LanguageData.Instance.GetTagFromName(
                        "MANAGER_CALIBRATION_TEXT_NO_MATCHING_FILTER_TEXT_IDS",
                        "No matches found for the filter.");


                        SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);

                    }

                    CalibrationSerialNumberToolStripComboBox.SelectedIndex = -1;
                    CalibrationSerialNumberToolStripComboBox.Enabled = false;
                }
                else
                {
                    // After Clear the index is -1, so setting 0 is a change and always raises
                    // SelectedIndexChanged to rebuild the rows.
                    CalibrationSerialNumberToolStripComboBox.SelectedIndex = 0;
                    CalibrationSerialNumberToolStripComboBox.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::LoadData",
                    ex);
            }
        }

        /// <summary>
        /// Toolbar entry point for a factory calibration.
        /// </summary>
        private void CalibrationFactoryCalibrationToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                FactoryCalibration();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationFactoryCalibrationToolStripButton_Click",
                    ex);

            }
        }

        /// <summary>
        /// Starts the calibration worker and then blocks the UI in the modal wait dialog until
        /// CalibrationThreadCompleted closes it.
        /// </summary>
        private void FactoryCalibration()
        {
            try
            {
                // Reset before the thread starts, so the new worker does not see signals left over
                // from a previous run.
                mCalibrationThreadControlEvent.Reset();
                mFinishedEvent.Reset();

                mCalibrationThread = new Thread(this.CalibrationThreadFunction);
                mCalibrationThread.Name = "Calibration Thread";
                // The thread must be started before ShowDialog, because ShowDialog does not return
                // until the dialog is closed.
                mCalibrationThread.Start();

                string message = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_POPUP_CALIBRATING_TEXT_IDS",
                    "Calibrating...");

                mPleaseWaitForm.SetText(message);
                mPleaseWaitForm.ShowDialog();


            }
            catch (ObjectDisposedException ex)
            {
                // The worker is already running at this point, so only a fresh dialog is created
                // and shown. The next run then uses this new instance.
                ExceptionLog.Instance.Write(
                       "ValidationForm::FactoryCalibration",
                    ex);

                mPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();
                string message = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_POPUP_CALIBRATING_TEXT_IDS",
                    "Calibrating...");

                mPleaseWaitForm.SetText(message);
                mPleaseWaitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::FactoryCalibration",
                    ex);

            }
        }

        /// <summary>
        /// eCert validation only starts when the user accepts the disclaimer dialog with OK; any
        /// other result does nothing.
        /// </summary>
        private void CalibrationRunEcertToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                EcertDisclaimerForm.EcertDisclaimerForm ecertDisclaimerForm = new EcertDisclaimerForm.EcertDisclaimerForm();
                if (ecertDisclaimerForm.ShowDialog() == DialogResult.OK)
                {

                    RunEcert();

                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationRunEcertToolStripButton_Click",
                    ex);

            }
        }

        /// <summary>
        /// Mirrors FactoryCalibration for validation: reset events, start the worker, then block in
        /// the validation wait dialog until ValidationThreadCompleted closes it.
        /// </summary>
        private void RunEcert()
        {
            try
            {
                mValidationThreadControlEvent.Reset();
                mValidationFinishedEvent.Reset();

                mValidationThread = new Thread(this.ValidationThreadFunction);
                mValidationThread.Name = "Validation Thread";
                mValidationThread.Start();

                string message = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_POPUP_VALIDATING_TEXT_IDS",
                        "Validating...");

                mValidationPleaseWaitForm.SetText(message);
                mValidationPleaseWaitForm.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                // The validation worker has already started, so a disposed dialog is only replaced
                // and shown again.
                ExceptionLog.Instance.Write(
                       "ValidationForm::RunEcert",
                    ex);

                mValidationPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();
                string message = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_POPUP_VALIDATING_TEXT_IDS",
                        "Validating...");

                mValidationPleaseWaitForm.SetText(message);
                mValidationPleaseWaitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::RunEcert",
                    ex);

            }
        }

        /// <summary>
        /// Rebuilds the rows for the selected serial: calibration records first, then validation
        /// records. Dates are stored as YearMonthDay and shown in the registry's date format.
        /// </summary>
        private void CalibrationSerialNumberToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                CalibrationListView.Items.Clear();
                // Index -1 means nothing is selected (empty or filtered-out list), so the list
                // stays empty.
                if (CalibrationSerialNumberToolStripComboBox.SelectedIndex == -1)
                {
                    return;
                }
                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

                // Exact, case-sensitive serial match. If no history entry matches, the exception
                // that follows is caught and logged, leaving the list empty.
                var unitCalibrationData = CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.CalibrationHistory.Find(
                        calibrationHistoryData => string.Compare(calibrationHistoryData.SerialNumber, CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString(), false) == 0).UnitCalibrationData;
                {
                    // Every calibration row is shown as "Pass"; calibration records carry no
                    // status here.
                    foreach (UnitCalibrationData calibration in unitCalibrationData)
                    {
                        // Example: IssueDate stored in YearMonthDay form is shown in the user's
                        // chosen format. Export and Delete convert it back to find the record.
                        string strDate = CALVERENCommon.CommonData.Date.ConvertStringDateFormat(
                            calibration.IssueDate, DateFormat.YearMonthDay, dateFormat);
                        ListViewItem listViewItem = CalibrationListView.Items.Add(strDate);

                        // Calibration rows are drawn in black, validation rows in the same colour
                        // the designer gives the record label, so the two kinds can be told apart.
                        listViewItem.ForeColor = System.Drawing.Color.Black;

                        string text;
                        // The type column holds localized text, and Export and Delete later match
                        // on that same text, so both must use the same tags.
                        text = LanguageData.Instance.GetTagFromName(
                            "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_CALIBRATION_TEXT_IDS",
                            "Calibration");

                        listViewItem.SubItems.Add(text);

                        string text1 = String.Empty;
                        text1 = LanguageData.Instance.GetTagFromName(
                            "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_PASS_TEXT_IDS",
                            "Pass");

                        listViewItem.SubItems.Add(text1);

                    }
                }

                // A second lookup of the same entry, this time for its validation records.
                var unitValidationData = CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.CalibrationHistory.Find(
                        calibrationHistoryData => string.Compare(calibrationHistoryData.SerialNumber, CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString(), false) == 0).UnitValidationData;
                foreach (UnitValidationData validation in unitValidationData)
                {
                    var uvd = validation;

                    string strDate = CALVERENCommon.CommonData.Date.ConvertStringDateFormat(
                       uvd.IssueDate, DateFormat.YearMonthDay, dateFormat);

                    ListViewItem listViewItem = CalibrationListView.Items.Add(strDate);
                    listViewItem.ForeColor = System.Drawing.Color.FromArgb(63,156,53);

                    string text;
                    text = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_VALIDATION_TEXT_IDS",
                        "Validation");

                    listViewItem.SubItems.Add(text);

                    string text1 = String.Empty;
                    // Each validation row's status comes from OverallStatus: true shows "Pass",
                    // false shows "Failed".
                    if (uvd.OverallStatus)
                        text1 = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_PASS_TEXT_IDS",
                        "Pass");
                    else
                        text1 = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_FAILED_TEXT_IDS",
                    "Failed");

                    listViewItem.SubItems.Add(text1);

                }

                // The list was cleared and nothing is selected, so calling the selection handler
                // disables Export and Delete.
                CalibrationListView_SelectedIndexChanged(this, new System.EventArgs());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationSerialNumberToolStripComboBox_SelectedIndexChanged",
                    ex);

            }
        }

        /// <summary>
        /// Opens the filter dialog with the current filter text; the dialog reports the chosen text
        /// through FilterEventHandler.
        /// </summary>
        private void CalibrationSerialNumberToolStripFindButton_Click(object sender, EventArgs e)
        {
            try
            {
                FilterForm.FilterForm filterForm = new FilterForm.FilterForm();
                filterForm.Initialise(mFilterText, FilterEventHandler);

                filterForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationSerialNumberToolStripFindButton_Click",
                    ex);

            }
        }

        /// <summary>
        /// Shared path for setting and clearing the filter. It updates the label and clear button,
        /// stores the text, and reloads the combo through LoadData.
        /// </summary>
        private void FilterEventHandler(object source, FilterEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.mszText))
                {
                    CalibrationFilterToolStripLabel.Text = string.Empty;
                    FilterClearToolStripButton.Visible = false;
                }
                else
                {
                    CalibrationFilterToolStripLabel.Text = e.mszText;
                    FilterClearToolStripButton.Visible = true;
                }

                // Must be stored before LoadData, which reads mFilterText to decide which serials
                // to keep.
                mFilterText = e.mszText;
                LoadData();

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::FilterEventHandler",
                    ex);
            }
        }

        /// <summary>
        /// Clearing reuses FilterEventHandler with an empty text, so label, button and list are
        /// reset the same way as from the dialog.
        /// </summary>
        private void FilterClearToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                FilterEventArgs filterEventArgs = new FilterEventArgs(string.Empty);
                FilterEventHandler(this, filterEventArgs);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::FilterClearToolStripButton_Click",
                    ex);

            }
        }

        /// <summary>
        /// Export and Delete, on both the toolbar and the context menu, are enabled only while a
        /// row is selected.
        /// </summary>
        private void CalibrationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                bool enabled = CalibrationListView.SelectedItems.Count > 0;
                CalibrationExportToolStripButton.Enabled = enabled;
                CalibrationDeleteToolStripButton.Enabled = enabled;

                exportToHTMLToolStripMenuItem1.Enabled = enabled;
                deleteToolStripMenuItem1.Enabled = enabled;

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationListView_SelectedIndexChanged",
                    ex);
            }
        }

        /// <summary>
        /// Toolbar Export, list double-click and the context-menu Export item all end in Export().
        /// </summary>
        private void CalibrationExportToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                Export();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationExportToolStripButton_Click",
                    ex);

            }
        }

        /// <summary>
        /// Double-clicking a row exports it like the Export button does.
        /// </summary>
        private void CalibrationListView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Export();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationListView_DoubleClick",
                    ex);

            }
        }

        private void exportToHTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Export();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::exportToHTMLToolStripMenuItem_Click",
                    ex);

            }
        }

        /// <summary>
        /// Exports the first selected row: finds its record by serial and issue date, writes it to
        /// HTML through SaveHtml, then opens the returned path through Process.Start, which
        /// launches the file's associated program.
        /// </summary>
        private void Export()
        {
            try
            {
                if (CalibrationListView.SelectedItems.Count == 0)
                {
                    return;
                }

                string serialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();

                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();
                // Reverses the display conversion. The row text is read in the registry's current
                // format and turned back to YearMonthDay, so it matches IssueDate.
                string date = CALVERENCommon.CommonData.Date.ConvertStringDateFormat(CalibrationListView.SelectedItems[0].Text, dateFormat, DateFormat.YearMonthDay);
                // Sub-item 1 is the type column, compared below against the same localized tags
                // used when the rows were built.
                string type = CalibrationListView.SelectedItems[0].SubItems[1].Text;
                string calibration = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_CALIBRATION_TEXT_IDS",
                    "Calibration");
                string validation = LanguageData.Instance.GetTagFromName(
                   "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_VALIDATION_TEXT_IDS",
                   "Validation");

                // Case-sensitive match. If the row text matches neither localized type, nothing is
                // exported.
                if (string.Compare(type, validation, false) == 0)
                {
                    // The file is reread so the lookup uses the data as stored, not what was
                    // loaded when the list was filled.
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadCalibrationFile();
                    var unitCalibrationHistoryData = CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.CalibrationHistory.Find(
                    calibrationHistoryData => string.Compare(calibrationHistoryData.SerialNumber, serialNumber, false) == 0);

                    // The first record with the same IssueDate is exported; when two records share
                    // a date, the first one wins.
                    var unitValidationData = unitCalibrationHistoryData.UnitValidationData.Find(
                    unitValidationData2 => string.Compare(unitValidationData2.IssueDate, date, false) == 0);

                    string filePath = string.Empty;
                    // SaveHtml gets the serial number and returns the written file's path through
                    // filePath.
                    unitValidationData.SaveHtml(ref filePath, serialNumber);

                    Process myProcess = new Process();
                    myProcess.StartInfo.FileName = filePath;
                    myProcess.Start();
                }
                else if (string.Compare(type, calibration, false) == 0)
                {
                    // Same path as for validation, but against the unit's calibration records.
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadCalibrationFile();
                    var unitCalibrationHistoryData = CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.CalibrationHistory.Find(
                    calibrationHistoryData => string.Compare(calibrationHistoryData.SerialNumber, serialNumber, false) == 0);

                    var unitCalibrationData = unitCalibrationHistoryData.UnitCalibrationData.Find(
                    unitCalibrationData2 => string.Compare(unitCalibrationData2.IssueDate, date, false) == 0);

                    string filePath = string.Empty;
                    unitCalibrationData.SaveHtml(ref filePath, serialNumber);

                    Process myProcess = new Process();
                    myProcess.StartInfo.FileName = filePath;
                    myProcess.Start();
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::Export",
                    ex);

            }
        }

        /// <summary>
        /// After confirmation, deletes each selected row's record, writes the file, reloads and
        /// restores a sensible combo selection.
        /// </summary>
        private void CalibrationDeleteToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CalibrationListView.SelectedItems.Count == 0)
                {
                    return;
                }

                string message = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_POPUP_DELETE_TEXT_IDS",
                    "Are you sure you wish to delete the selected results?");
                string caption = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_POPUP_DELETE_CAPTION_TEXT_IDS",
                    "Delete Calibration Results");

                // Nothing is deleted unless the user answers Yes.
                if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string calibration = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_CALIBRATION_TEXT_IDS",
                        "Calibration");
                    string validation = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ITEM_VALIDATION_TEXT_IDS",
                        "Validation");
                    // Serial and combo index are captured before LoadData rebuilds the combo and
                    // resets its selection.
                    string serialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                    int selectedSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedIndex;

                    // Deletions are applied to freshly read data, which Write then saves.
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadCalibrationFile();
                    DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

                    foreach (int item in CalibrationListView.SelectedIndices)
                    {
                        // Same display-to-YearMonthDay conversion as Export, so the date matches
                        // the stored IssueDate.
                        string date = CALVERENCommon.CommonData.Date.ConvertStringDateFormat(CalibrationListView.Items[item].Text, dateFormat, DateFormat.YearMonthDay);
                        string type = CalibrationListView.Items[item].SubItems[1].Text;

                        // Unlike Export, this comparison ignores case.
                        if (string.Compare(type, calibration, true) == 0)
                        {
                            CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.DeleteCalibration(serialNumber, date);
                        }
                        else if (string.Compare(type, validation, true) == 0)
                        {
                            CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.DeleteValidation(serialNumber, date);
                        }
                    }

                    // Checked before LoadData: whether the serial still has records, and how many
                    // serials remain, decide the selection restored below.
                    bool exists = CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.SerialNumberExists(serialNumber);
                    int serialNumberCount = CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.SerialNumberCount();

                    // Write must come before LoadData, because LoadData rereads the file.
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.Write();
                    LoadData();

                    if (exists)
                    {
                        // Example: serial at index 2 still has records, so index 2 is selected
                        // again, which fires SelectedIndexChanged and shows its remaining rows.
                        // This relies on LoadData producing the same order with the same filter.
                        CalibrationSerialNumberToolStripComboBox.SelectedIndex = selectedSerialNumber;
                    }
                    else
                    {
                        // If the serial's last record was deleted, the first remaining serial is
                        // selected, or none when no serials are left.
                        CalibrationSerialNumberToolStripComboBox.SelectedIndex = serialNumberCount > 0 ? 0 : -1;
                    }


                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationDeleteToolStripButton_Click",
                    ex);

            }



        }

        /// <summary>
        /// The context-menu Delete shares the toolbar handler, confirmation included.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CalibrationDeleteToolStripButton_Click(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::deleteToolStripMenuItem1_Click",
                    ex);

            }
        }

        /// <summary>
        /// Clicking the current sort column flips its order. Clicking another column sorts by it
        /// ascending. Example: sorted by column 1 ascending, clicking 1 gives descending, then
        /// clicking 2 gives column 2 ascending.
        /// </summary>
        private void CalibrationListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == mListViewCalibrationComparer.SortColumn)
            {
                if (mListViewCalibrationComparer.Order == SortOrder.Ascending)
                    mListViewCalibrationComparer.Order = SortOrder.Descending;
                else
                    mListViewCalibrationComparer.Order = SortOrder.Ascending;
            }
            else
            {
                mListViewCalibrationComparer.SortColumn = e.Column;
                mListViewCalibrationComparer.Order = SortOrder.Ascending;
            }

            CalibrationListView.Sort();
        }

        /// <summary>
        /// Creates the calibration events non-signalled, points the completion delegate at
        /// CalibrationThreadCompleted, and builds the reusable wait dialog with its text.
        /// </summary>
        private void InitialiseCalibrationThread()
        {
            try
            {
                mCalibrationThreadControlEvent = new ManualResetEvent(false);
                mFinishedEvent = new ManualResetEvent(false);
                mCalibrationThreadFinished = CalibrationThreadCompleted;
                mPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();
                string message = LanguageData.Instance.GetTagFromName(
                    "CALIBRATIONFORM_CALIBRATION_POPUP_CALIBRATING_TEXT_IDS",
                    "Calibrating...");
                mPleaseWaitForm.SetText(message);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::InitialiseCalibrationThread",
                    ex);
            }

        }
        /// <summary>
        /// False when no calibration thread has been created yet, otherwise the thread's IsAlive
        /// state.
        /// </summary>
        private bool mCalibrationThreadRunning()
        {
            if (mCalibrationThread != null)
            {
                return mCalibrationThread.IsAlive;
            }
            return false;
        }

        /// <summary>
        /// Runs on the worker thread. It hands CalibrationThread both events and this form, and
        /// catches everything so no exception is left unhandled on the thread, which would end the
        /// process.
        /// </summary>
        private void CalibrationThreadFunction()
        {
            try
            {
                CalibrationThread calibrationThread = new CalibrationThread(mCalibrationThreadControlEvent, mFinishedEvent, this);
                calibrationThread.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationThreadFunction",
                    ex);
            }
        }

        /// <summary>
        /// Closes the calibration wait dialog, using the same call that CalibrationThreadCompleted
        /// makes.
        /// </summary>
        private void ClosePleaseWaitForm()
        {
            mPleaseWaitForm.Close(true);
        }

        /// <summary>
        /// Ends a calibration run: closes the wait dialog, stops if the run's status is false,
        /// otherwise logs, stores the new calibration record and shows the unit's history.
        /// </summary>
        private void CalibrationThreadCompleted()
        {
            try
            {
                // Closing the dialog first lets the modal ShowDialog in FactoryCalibration return,
                // whatever the outcome.
                mPleaseWaitForm.Close(true);

                // A false status means no result is stored and the list is not touched.
                if (!CALVERENData.CalibrationData.Instance.Status)
                {
                    return;
                }

                // The activity message is sent only in the platform configuration state; it names
                // the user from the registry, the unit serial and the record's issue date.
                if (ValtaVanForm.CommsMenu.ConfigState == ApplicationConfig.ConfigStateEnum.CONFIG_STATE_PLatform)
                {
                    User user = new User();
                    user.ReadFromRegistry();
                    string data = string.Empty;

                    string message = string.Format(
                        "Carried out a factory calibration on the serial number {0} at {1}.",
                        ValtaVanForm.CommsMenu.CALVERENType.SerialNumber,
                        CALVERENData.CalibrationData.Instance.UnitCalibrationData.IssueDate);

                    LogWorker.Send(user.UserName + " " + message);

                }

                // Reread, add, then write, so the new record is added to the file's current
                // contents rather than to an older in-memory copy.
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadCalibrationFile();

                CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.Add(ValtaVanForm.CommsMenu.CALVERENType, CALVERENData.CalibrationData.Instance.UnitCalibrationData);
                CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.Write();

                LoadData();

                // This is read after LoadData, so it is whichever serial LoadData selected,
                // normally the first.
                string previousSerialNumber = String.Empty;
                if (CalibrationSerialNumberToolStripComboBox.SelectedIndex != -1)
                {
                    previousSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                }

                CalibrationSerialNumberToolStripComboBox.SelectedItem = ValtaVanForm.CommsMenu.CALVERENType.SerialNumber;

                // If that serial already is the unit's, assigning SelectedItem leaves the index
                // unchanged and raises no event, so the rows are rebuilt by calling the handler
                // directly.
                if(String.Compare(previousSerialNumber, ValtaVanForm.CommsMenu.CALVERENType.SerialNumber, false) == 0)
                {
                    CalibrationSerialNumberToolStripComboBox_SelectedIndexChanged(this, new System.EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::CalibrationThreadCompleted",
                    ex);
            }
        }

        /// <summary>
        /// Validation counterpart of InitialiseCalibrationThread: fresh events, the completion
        /// delegate, and the wait dialog with its text.
        /// </summary>
        private void InitialiseValidationThread()
        {
            try
            {
                mValidationThreadControlEvent = new ManualResetEvent(false);
                mValidationFinishedEvent = new ManualResetEvent(false);
                mValidationThreadFinished = ValidationThreadCompleted;
                mValidationPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();
                string message = LanguageData.Instance.GetTagFromName(
                        "CALIBRATIONFORM_CALIBRATION_POPUP_VALIDATING_TEXT_IDS",
                        "Validating...");

                mValidationPleaseWaitForm.SetText(message);

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::InitialiseValidationThread",
                    ex);
            }

        }
        /// <summary>
        /// False until a validation thread exists, then that thread's IsAlive state.
        /// </summary>
        private bool mValidationThreadRunning()
        {
            if (mValidationThread != null)
            {
                return mValidationThread.IsAlive;
            }
            return false;
        }

        /// <summary>
        /// Worker-thread entry for validation. It passes both validation events and this form to
        /// ValidationThread and logs any exception.
        /// </summary>
        private void ValidationThreadFunction()
        {
            try
            {
                ValidationThread validationThread = new ValidationThread(mValidationThreadControlEvent,
                    mValidationFinishedEvent, this);
                validationThread.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::ValidationThreadFunction",
                    ex);
            }
        }

        /// <summary>
        /// Closes the validation wait dialog, as ValidationThreadCompleted also does.
        /// </summary>
        private void ClosValidationPleaseWaitForm()
        {
            mValidationPleaseWaitForm.Close(true);
        }

        /// <summary>
        /// Ends an eCert run: closes the dialog, logs, charges one eCert on a pass, refreshes the
        /// device clock, writes the CalSafe data on a pass, then stores and shows the validation
        /// record.
        /// </summary>
        private void ValidationThreadCompleted()
        {
            try
            {
                // Closing first releases the modal ShowDialog in RunEcert before any further work.
                mValidationPleaseWaitForm.Close(true);
                if (!CALVERENData.CalibrationData.Instance.Status)
                {
                    return;
                }

                // Captured once, because it decides logging, eCert charging and the CalSafe write
                // below.
                bool validationStatus = CALVERENData.CalibrationData.Instance.UnitValidationData.OverallStatus;

                User user = new User();
                user.ReadFromRegistry();
                string data = string.Empty;


                if (ValtaVanForm.CommsMenu.ConfigState == ApplicationConfig.ConfigStateEnum.CONFIG_STATE_PLatform)
                {
                    string message = string.Format(
                    "Carried out an online eCert on the serial number {0}, overall status {1}.",
                    ValtaVanForm.CommsMenu.CALVERENType.SerialNumber,
                    validationStatus);

                    LogWorker.Send(user.UserName + " " + message);
                }

                uint ecertCount = 0;
                // The web-service flag is forced to Connected for the user lookup and edit; every
                // exit path below restores the saved value.
                WebServiceInterface.WebServiceConnectedEnum WebServiceConnected = WebServiceInterface.WebServiceConnected;
                WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.Connected;
                int value = 0;

                if (user.GetUserRecord())
                {
                    ecertCount = Convert.ToUInt32(user.EcertCount);

                    // Only a passed validation uses up an eCert. Example: count 5 and a pass
                    // leaves 4; a failed validation keeps 5.
                    if (validationStatus)
                    {
                        if (ecertCount >= 1)
                        {
                            ecertCount--;
                        }
                        else
                        {
                            string text = LanguageData.Instance.GetTagFromName(
                                "CALIBRATIONFORM_CALIBRATION_LIVEVIEW_ECERT_COUNT_ZERO_TEXT_IDS",
                                "Not enough Ecerts available.");
                            SytemMessageData.Instance.Text(text + " Remaining Ecerts : " + ecertCount.ToString(),
                            SytemMessageData.Message.Information);
                            SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                            WebServiceInterface.WebServiceConnected = WebServiceConnected;
                            return;
                        }

                        user.mszEcertCount = ecertCount.ToString();

                        // Sends the whole user record back with the decremented count. The current
                        // user name and password are passed as both the existing and the new
                        // credentials, so only the count changes.
                        value = WebServiceInterface.Instance.EditUserRecord(
                        user.mszUserName,
                        user.mszPassword,
                        user.mszUserName,
                        user.mszPassword,
                        user.mszRealName,
                        user.mszAccess,
                        user.mszCompany,
                        user.mszAddressLine1,
                        user.mszAddressLine2,
                        user.mszPostCode,
                        user.mszCounty,
                        user.mszCountry,
                        user.mszTelephone,
                        user.mszMobile,
                        user.mszEcertCount,
                        user.mszPrivilege,
                        user.mszNotification,
                        user.mszMarketingNotification,
                        ref data);

                        // A -1 result ends here after restoring the flag, so the label, the device
                        // and the stored history are left unchanged.
                        if (value == -1)
                        {
                            WebServiceInterface.WebServiceConnected = WebServiceConnected;
                            return;
                        }
                    }

                    // Only reached when the user record was fetched; if the fetch failed, the
                    // label keeps its old text.
                    CalibrationRecordToolStripLabel.Text = ecertCount.ToString();

                }

                WebServiceInterface.WebServiceConnected = WebServiceConnected;
                // If the lookup failed, ecertCount is still 0 here, so the Run Ecert button is
                // disabled.
                CalibrationRunEcertToolStripButton.Enabled = ecertCount != 0;

                // The unit's real-time clock is read into the shared deviceDateTime before
                // CheckRTC runs.
                TimeDate dateTime = new TimeDate();
                CommonMessage.ReadRTC(ref dateTime);

                ValtaVanForm.CommsMenu.deviceDateTime = dateTime;

                CommonMessage.CheckRTC();

                if (validationStatus)
                {
                    // The validity period is set to 366 and used as a number of days. ExpiryDate
                    // becomes today plus 366 days, written as yyyy-MM-dd.
                    ValtaVanForm.CommsMenu.displayEcertData.EcertValidityPeriod = 366;
                    CALVERENData.CalibrationData.Instance.UnitValidationData.ExpiryDate = DateTime.Now.Date.AddDays(ValtaVanForm.CommsMenu.displayEcertData.EcertValidityPeriod).ToString(
                        "yyyy-MM-dd");

                    // Dates are stored as seconds since the Unix epoch. Local midnight is
                    // subtracted from a UTC-kind epoch, and subtraction ignores Kind. Example: a
                    // day one day after the epoch gives 86400; the expiry adds 366 × 86400 =
                    // 31,622,400 seconds.
                    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    TimeSpan currenttimeSpan = (System.DateTime.Now.Date - epoch);
                    TimeSpan expirytimeSpan = (System.DateTime.Now.AddDays(ValtaVanForm.CommsMenu.displayEcertData.EcertValidityPeriod).Date - epoch);

                    // EcertDate is today's midnight. CalSafeDate and CalibrationValidToDate both
                    // get the expiry midnight, and the values are sent to the device through
                    // WriteCalSafe.
                    ValtaVanForm.CommsMenu.displayEcertData.EcertDate = (uint)currenttimeSpan.TotalSeconds;
                    ValtaVanForm.CommsMenu.displayEcertData.CalSafeDate = (uint)expirytimeSpan.TotalSeconds;
                    ValtaVanForm.CommsMenu.displayEcertData.CalibrationValidToDate = (uint)expirytimeSpan.TotalSeconds;

                    CommonMessage.WriteCalSafe(ValtaVanForm.CommsMenu.displayEcertData);
                }


                // Same reread-add-write order as for calibrations, so the record joins the file's
                // current contents.
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadCalibrationFile();

                CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.Add(ValtaVanForm.CommsMenu.CALVERENType, CALVERENData.CalibrationData.Instance.UnitValidationData);
                CALVERENCommon.CALVERENData.CALVERENData.Instance.CalibrationData.Write();

                LoadData();

                // Same as in CalibrationThreadCompleted: if LoadData already selected the unit's
                // serial, the handler is called directly because no index change event occurs.
                string previousSerialNumber = String.Empty;
                if (CalibrationSerialNumberToolStripComboBox.SelectedIndex != -1)
                {
                    previousSerialNumber = CalibrationSerialNumberToolStripComboBox.SelectedItem.ToString();
                }

                CalibrationSerialNumberToolStripComboBox.SelectedItem = ValtaVanForm.CommsMenu.CALVERENType.SerialNumber;

                if (String.Compare(previousSerialNumber, ValtaVanForm.CommsMenu.CALVERENType.SerialNumber, false) == 0)
                {
                    CalibrationSerialNumberToolStripComboBox_SelectedIndexChanged(this, new System.EventArgs());
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::ValidationThreadCompleted",
                    ex);
            }
        }


        /// <summary>
        /// Rewrites each row's date text from the old format to the new one. Export and Delete
        /// parse row text with the registry's current format, so the rows must follow format
        /// changes.
        /// </summary>
        public void DateTimeEvent(object source, DateTimeEventArgs e)
        {
            try
            {
                foreach (ListViewItem item in CalibrationListView.Items)
                {
                    string convertedText = CALVERENCommon.CommonData.Date.ConvertStringDateFormat(item.Text, e.mOldFormat, e.mNewFormat);
                    item.Text = convertedText;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::DateTimeEvent",
                    ex);
            }
        }

        /// <summary>
        /// The Refresh link rereads the user record from the web service into mUser's fields,
        /// updates the count label and posts an information message ending with the count.
        /// </summary>
        private void refreshToolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                string data = String.Empty;

                WebServiceInterface.WebServiceConnectedEnum WebServiceConnected = WebServiceInterface.WebServiceConnected;
                // Forced to Connected for this single call and restored afterwards, like in Open.
                WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.Connected;

                // The user name and password are sent in; all other fields are overwritten through
                // ref. Only a result other than -1 counts as success.
                if (WebServiceInterface.Instance.GetUserRecord(
                   mUser.mszUserName,
                    mUser.mszPassword,
                    ref mUser.mszRealName,
                    ref mUser.mszAccess,
                    ref mUser.mszCompany,
                    ref mUser.mszAddressLine1,
                    ref mUser.mszAddressLine2,
                    ref mUser.mszPostCode,
                    ref mUser.mszCounty,
                    ref mUser.mszCountry,
                    ref mUser.mszTelephone,
                    ref mUser.mszMobile,
                    ref mUser.mszEcertCount,
                    ref mUser.mszPrivilege,
                    ref mUser.mszNotification,
                    ref mUser.mszMarketingNotification,
                    ref data) != -1)
                {
                    // Only the label and cached count change here; the Run Ecert button keeps its
                    // current Enabled state.
                    mEcertCount = Convert.ToUInt32(mUser.EcertCount);
                    CalibrationRecordToolStripLabel.Text = mEcertCount.ToString();

                    string requestMessage = LanguageData.Instance.GetTagFromName(
                        "MANAGER_CALIBRATION_REQUEST_ECERT_CONNECTION_IDS",
                        "Request communication has been made in regards to the ecert connection, please contact system manager.");
                    requestMessage += (" " + mEcertCount.ToString());

                    SytemMessageData.Instance.Text(requestMessage, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }

                // Restored on both success and failure of the lookup, so the global flag keeps its
                // earlier value.
                WebServiceInterface.WebServiceConnected = WebServiceConnected;

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(
                       "ValidationForm::refreshToolStripButton1_Click",
                    ex);
            }
        }
    }
}
