/*
 * Shows the device's installed and available software versions and lets the user start writing the
 * new software. The constructor builds the layout, then creates two unsignalled ManualResetEvents
 * and a please-wait dialog; Load then fills the captions from LanguageData. Open either reads both
 * versions from DeviceCommunication (data mode) or clears the screen. A click resets the events,
 * starts a background thread running SoftwareWriteThread, and shows the dialog modally.
 * WriteSoftwareThread_Finished, stored in the public delegate field, closes that dialog and
 * refreshes the installed version after a successful write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CALVERENCommon.LanguageData;
using CALVERENCommon.ExceptionLog;

using ValtaVan.CALVERENData;
using ValtaVan.CALVERENDevice;
using ValtaVan.CALVERENThread;
using ValtaVan.PleaseWaitForm;

namespace ValtaVan.SoftwareForm
{
    #region SoftwareForm class
    /// <summary>
    /// this class is the Software Setup form 
    /// </summary>
    public class SoftwareForm : UserControl
    {
        /// <summary>
        /// Parameterless, void signature used for mWriteSoftwareThreadFinished, which holds
        /// WriteSoftwareThread_Finished once SetupSoftwareFormData has run.
        /// </summary>
        public delegate void WriteSoftwareThreadFinished();

        #region Private Data Members
        /// <summary>
        /// required designer variable.
        /// </summary>
        private IContainer components = null;
        //Controls
        private TableLayoutPanel tableLayoutPanel1;
        private Label lbSoftwareVersion;
        /// <summary>
        /// Value cell (row 0, column 1) showing the installed version; written through
        /// SoftwareCurrentVersionValueLabel.
        /// </summary>
        private Label lbCurrentVersionValue;
        /// <summary>
        /// Caption cell (row 0, column 0) beside lbCurrentVersionValue.
        /// </summary>
        private Label lbCurrentSoftwareVersion;
        /// <summary>
        /// Value cell (row 1, column 1) showing the available version; written through
        /// SoftwareUpgradeVersionValueLabel.
        /// </summary>
        private Label UpgradeCapLabel;
        private Panel panel1;
        private Label label1;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbtnWriteSoftware;
        //Threads
        private Thread OpenCommandsThread;
        //Thread Events
        private ManualResetEvent SoftwareThreadState;
        /// <summary>
        /// Same lifecycle as SoftwareThreadState; both are passed to SoftwareWriteThread together.
        /// </summary>
        private ManualResetEvent KillCommandThreadState;
        //This variable is used to handle the delegate for closing the download Complete dialog
        //after it has opened in a seperate thread.
        public WriteSoftwareThreadFinished mWriteSoftwareThreadFinished;
        //Caption displayed while connecting to did
        private PleaseWaitForm.PleaseWaitForm ConnectingToDIDMessageForm;
        #endregion

        #region Constructor
        /// <summary>
        /// Failures are logged, not thrown, so a failed setup can leave the events or the dialog
        /// null; Dispose checks each for null for that reason.
        /// </summary>
        public SoftwareForm()
        {
            try
            {
                //######Startup Methods#######
                // Required for Windows.Forms Class Composition Designer support
                InitializeComponent();
                //Set up the screen data and event control
                SetupSoftwareFormData();
                //######End Startup Methods#######
            }
            catch (Exception ex)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, ex);
            }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// The setters only swap the field, not the control in the layout. PopulateScreen, Clear
        /// and the finished handler write through these properties, so a replaced label gets the
        /// text instead of the visible one.
        /// </summary>
        public ToolStripButton WriteSoftwareToolStripButton
        {
            get { return this.tsbtnWriteSoftware; }
            set { this.tsbtnWriteSoftware = value; }
        }

        public Label SoftwareCurrentVersionValueLabel
        {
            get { return this.lbCurrentVersionValue; }
            set { this.lbCurrentVersionValue = value; }
        }

        public Label SoftwareUpgradeVersionValueLabel
        {
            get { return this.UpgradeCapLabel; }
            set { this.UpgradeCapLabel = value; }
        }

        #endregion

        #region Protected Members
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Both wait handles and the please-wait dialog are not held in components, so they are
            // released here explicitly.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (SoftwareThreadState != null)
                {
                    SoftwareThreadState.Close();
                }
                if (KillCommandThreadState != null)
                {
                    KillCommandThreadState.Close();
                }
                if (ConnectingToDIDMessageForm != null)
                {
                    ConnectingToDIDMessageForm.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Componenet Code
        /// <summary>
        /// This method initialises all of the components on the form
        /// </summary>
        private void InitializeComponent()
        {
            #region Create UI elements
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.UpgradeCapLabel = new Label();
            this.lbCurrentVersionValue = new Label();
            this.lbSoftwareVersion = new Label();
            this.lbCurrentSoftwareVersion = new Label();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.toolStrip1 = new ToolStrip();
            this.tsbtnWriteSoftware = new ToolStripButton();
            //Suspend UI layouts
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            #endregion

            #region tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel1.Controls.Add(this.UpgradeCapLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbCurrentVersionValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbSoftwareVersion, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbCurrentSoftwareVersion, 0, 0);
            this.tableLayoutPanel1.Font = new Font(Resources.STR_DEFAULTFONT, 9F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.tableLayoutPanel1.Location = new Point(11, 68);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new Size(389, 56);
            this.tableLayoutPanel1.TabIndex = 80;
            //
            // UpgradeCapLabel
            //
            this.UpgradeCapLabel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.UpgradeCapLabel.AutoSize = true;
            this.UpgradeCapLabel.BackColor = Color.White;
            this.UpgradeCapLabel.ForeColor = SystemColors.ControlText;
            this.UpgradeCapLabel.Location = new Point(234, 28);
            this.UpgradeCapLabel.Margin = new Padding(1);
            this.UpgradeCapLabel.Name = "UpgradeCapLabel";
            this.UpgradeCapLabel.Size = new Size(154, 27);
            this.UpgradeCapLabel.TabIndex = 0;
            this.UpgradeCapLabel.Text = "---";
            this.UpgradeCapLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lbCurrentVersionValue
            //
            this.lbCurrentVersionValue.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lbCurrentVersionValue.AutoSize = true;
            this.lbCurrentVersionValue.BackColor = Color.White;
            this.lbCurrentVersionValue.ForeColor = SystemColors.ControlText;
            this.lbCurrentVersionValue.Location = new Point(234, 1);
            this.lbCurrentVersionValue.Margin = new Padding(1);
            this.lbCurrentVersionValue.Name = "SoftwareUpgradeVersionValueLabel";
            this.lbCurrentVersionValue.Size = new Size(154, 25);
            this.lbCurrentVersionValue.TabIndex = 2;
            this.lbCurrentVersionValue.Text = "---";
            this.lbCurrentVersionValue.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lbSoftwareVersion
            //
            this.lbSoftwareVersion.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lbSoftwareVersion.AutoSize = true;
            this.lbSoftwareVersion.BackColor = Color.White;
            this.lbSoftwareVersion.ForeColor = SystemColors.ControlText;
            this.lbSoftwareVersion.Location = new Point(1, 28);
            this.lbSoftwareVersion.Margin = new Padding(1);
            this.lbSoftwareVersion.Name = "lbSoftwareVersion";
            this.lbSoftwareVersion.Size = new Size(231, 27);
            this.lbSoftwareVersion.TabIndex = 1;
            this.lbSoftwareVersion.Text = "New Software Version Available :";
            this.lbSoftwareVersion.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lbCurrentSoftwareVersion
            //
            this.lbCurrentSoftwareVersion.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lbCurrentSoftwareVersion.AutoSize = true;
            this.lbCurrentSoftwareVersion.BackColor = Color.White;
            this.lbCurrentSoftwareVersion.ForeColor = Color.Black;
            this.lbCurrentSoftwareVersion.Location = new Point(1, 1);
            this.lbCurrentSoftwareVersion.Margin = new Padding(1);
            this.lbCurrentSoftwareVersion.Name = "SoftwareCurrentVersionValueLabel";
            this.lbCurrentSoftwareVersion.Size = new Size(231, 25);
            this.lbCurrentSoftwareVersion.TabIndex = 0;
            this.lbCurrentSoftwareVersion.Text = "Current Software version :";
            this.lbCurrentSoftwareVersion.TextAlign = ContentAlignment.MiddleLeft;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.label1);
            this.panel1.Font = new Font(Resources.STR_DEFAULTFONT, 9F, FontStyle.Regular, GraphicsUnit.Point,
                                        ((Byte)(0)));
            this.panel1.Location = new Point(11, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(388, 21);
            this.panel1.TabIndex = 79;
            //
            // label1
            //
            this.label1.BackColor = Color.DimGray;
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Dock = DockStyle.Fill;
            this.label1.ForeColor = Color.WhiteSmoke;
            this.label1.Location = new Point(0, 0);
            this.label1.Margin = new Padding(1);
            this.label1.Name = "label1";
            this.label1.Size = new Size(388, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Software Version :  ";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            //
            // toolStrip1
            //
            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[]
                                               {
                                                   this.tsbtnWriteSoftware
                                               });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.System;
            this.toolStrip1.Size = new Size(403, 28);
            this.toolStrip1.TabIndex = 81;
            this.toolStrip1.Text = "toolStrip1";
            //
            // tsbtnWriteSoftware
            //
            this.tsbtnWriteSoftware.Image = Resources.WriteSoftware;
            this.tsbtnWriteSoftware.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbtnWriteSoftware.ImageTransparentColor = Color.Transparent;
            this.tsbtnWriteSoftware.Name = "tsbtnWriteSoftware";
            this.tsbtnWriteSoftware.Size = new Size(81, 25);
            this.tsbtnWriteSoftware.Text = "WS....";
            this.tsbtnWriteSoftware.Click += new EventHandler(tsbtnWriteSoftware_Click);
            #endregion
            #region SoftwareForm Control
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(((Int32)(((Byte)(152)))), ((Int32)(((Byte)(180)))),
                                                             ((Int32)(((Byte)(194)))));
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Name = "SoftwareForm";
            this.Size = new Size(403, 127);
            this.Load += new EventHandler(SoftwareForm_Load);
            //resume UI layouts
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            #endregion
        }

        /// <summary>
        /// Has the EventHandler signature so it can be attached to an event as well as called from
        /// Load. Each lookup passes a default used when the tag isn't found. The second caption's
        /// default is the same literal the designer puts on that label.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                tsbtnWriteSoftware.Text = LanguageData.Instance.GetTagFromName(Resources.LANGUAGE_TAG_WRITESW, Resources.LANGUAGE_TAG_WRITESW_DEFAULT);
                tsbtnWriteSoftware.ToolTipText = LanguageData.Instance.GetTagFromName(Resources.LANGUAGE_TAG_WRITESW_TOOLTIP, Resources.LANGUAGE_TAG_WRITESW_TOOLTIP_DEFAULT);
                label1.Text = LanguageData.Instance.GetTagFromName(Resources.ASC_SW_LABEL1, Resources.ASC_SW_LABEL1_DEFAULT);
                lbCurrentSoftwareVersion.Text = LanguageData.Instance.GetTagFromName(Resources.ASC_SW_LABEL2, "Current Software version :");
                lbSoftwareVersion.Text = LanguageData.Instance.GetTagFromName(Resources.ASC_SW_LABEL3, Resources.ASC_SW_LABEL3_DEFAULT);
            }
            catch (Exception setLanguagesException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, setLanguagesException);
            }
        }
        #endregion
        #region Public Methods
        public void Open()
        {
            try
            {
                // Versions are read only while the port is in data mode; in any other mode the
                // screen is cleared, so values from a previous device aren't shown.
                if (DeviceCommunication.Instance.CommsPortMode == ECommsPortDataMode.DATA_MODE)
                {
                    //Populate so the version labels are correct
                    //for the device and not left over from the last time
                    //it was opened.
                    PopulateScreen();
                }
                else
                {
                    //Just clear the form
                    Clear();
                }
            }
            catch (Exception OpenException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, OpenException);
            }
        }

        /// <summary>
        /// this method populates the software setup screen 
        /// </summary>
        public void PopulateScreen()
        {
            try
            {
                // Both version values pass through the same STR_S resource format before going
                // into their labels.
                string SoftwareCurrentVersionValueString = String.Format(Resources.STR_S, DeviceCommunication.Instance.ExistingSoftware.OverallVersion.ToString());
                SoftwareCurrentVersionValueLabel.Text = SoftwareCurrentVersionValueString;

                string SWString = String.Format(Resources.STR_S, DeviceCommunication.Instance.NewSoftware.OverallVersion.ToString());
                SoftwareUpgradeVersionValueLabel.Text = SWString;

                //Only save enabled if a software upgrade is available
                tsbtnWriteSoftware.Enabled = false;
                // Strictly greater: equal versions leave writing disabled, and only a newer
                // available version enables it.
                if (DeviceCommunication.Instance.NewSoftware.OverallVersion > DeviceCommunication.Instance.ExistingSoftware.OverallVersion)
                {
                    //Enable the write button
                    tsbtnWriteSoftware.Enabled = true;
                }
                
            }
            catch (Exception PopulateScreenException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, PopulateScreenException);
            }
        }

        /// <summary>
        /// Does nothing; the dialog and wait handles are released in Dispose instead.
        /// </summary>
        public void Close()
        {
            //Software Form doesnt need to close anything
        }

        public void Clear()
        {
            try
            {
                //Clear 
                SoftwareCurrentVersionValueLabel.Text = "---";
                // Both labels go back to the "---" placeholder set in InitializeComponent, and the
                // button is disabled as before any device read.
                SoftwareUpgradeVersionValueLabel.Text = "---";
                tsbtnWriteSoftware.Enabled = false;
            }
            catch (Exception e)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, e);
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// This method opens up the pleasewaitform and sets off the thread to write the software data
        /// </summary>
        private void WriteSoftwareData()
        {
            try
            {
                //Reset thread state to blocking state
                SoftwareThreadState.Reset();
                // Both events are reset before the thread starts, so it never begins with a signal
                // left over from a previous write.
                KillCommandThreadState.Reset();
                //Open commands thread                
                OpenCommandsThread = new Thread(DoSoftwareThread_Thread);
                // Each click creates a new Thread and overwrites OpenCommandsThread, so
                // CheckThreadStatus only sees the latest one.
                OpenCommandsThread.Name = Resources.THREAD_NAME_SOFTWARETHREAD_W_SETTINGS;
                // The thread must start before ShowDialog, because ShowDialog blocks the UI thread
                // until the dialog is closed.
                OpenCommandsThread.Start();
                string ProgMessage = LanguageData.Instance.GetTagFromName(Resources.LANGUAGE_TAG_CONNECTINGTODEVICE, Resources.LANGUAGE_TAG_CONNECTINGTODEVICE_DEFAULT);
                ConnectingToDIDMessageForm.SetText(ProgMessage);                
                // Returns only when the dialog is closed, for example by
                // WriteSoftwareThread_Finished.
                ConnectingToDIDMessageForm.ShowDialog();
            }
            catch (ObjectDisposedException OpenCommsDumpObjectException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, OpenCommsDumpObjectException);
                //This can happen when a connecting to did message is already open
                //recreate connecting to did message then retry.
                ConnectingToDIDMessageForm = new PleaseWaitForm.PleaseWaitForm();
                //Set the text
                String ProgMessage =
                    LanguageData.Instance.GetTagFromName(Resources.LANGUAGE_TAG_CONNECTINGTODEVICE,
                                                         Resources.LANGUAGE_TAG_CONNECTINGTODEVICE_DEFAULT);
                // Only the dialog is rebuilt and shown here; the thread, if already started above,
                // is not started again.
                ConnectingToDIDMessageForm.SetText(ProgMessage);
                ConnectingToDIDMessageForm.ShowDialog();
            }
            catch (Exception WriteSoftwareDataException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, WriteSoftwareDataException);
            }
        }
        #endregion

        #region EventHandler Methods
        /// <summary>
        /// Captions are applied on Load rather than in the constructor, so the localized text
        /// replaces the designer defaults once the control is loaded.
        /// </summary>
        private void SoftwareForm_Load(object sender, EventArgs e)
        {
            try
            {
                //Default the language
                SetLanguages(sender, e);
            }
            catch (Exception SoftwareForm_LoadException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, SoftwareForm_LoadException);
            }
        }

        /// <summary>
        ///  Event handler for the write software button, this method starts writing the software
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbtnWriteSoftware_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs on the UI thread and stays inside WriteSoftwareData while the modal dialog
                // is open.
                WriteSoftwareData();
            }
            catch (Exception tsbtnWriteSoftwareException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, tsbtnWriteSoftwareException);
            }
        }

        /// <summary>
        /// This method sets up the softwareform with all the event controls and data
        /// that are required.
        /// </summary>
        private void SetupSoftwareFormData()
        {
            try
            {
                //This is the reset state (using ManualResetEvent)
                SoftwareThreadState = new ManualResetEvent(false);
                // Both events start unsignalled; WriteSoftwareData resets them again before each
                // use.
                KillCommandThreadState = new ManualResetEvent(false);
                //register delegate for closing the write form
                //as it shows from another thread we need to use this mechanism.                                               
                mWriteSoftwareThreadFinished =
                    WriteSoftwareThread_Finished;

                //Setup this variable so it does not produce a null exception
                //later on
                ConnectingToDIDMessageForm = new PleaseWaitForm.PleaseWaitForm();
                //Set the text
                String ProgMessage =
                    LanguageData.Instance.GetTagFromName(Resources.LANGUAGE_TAG_CONNECTINGTODEVICE,
                                                         Resources.LANGUAGE_TAG_CONNECTINGTODEVICE_DEFAULT);
                ConnectingToDIDMessageForm.SetText(ProgMessage);               
            }
            catch (Exception SetupSoftwareFormDataException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, SetupSoftwareFormDataException);
            }
        }
        #endregion

        /// <summary>
        /// This method returns a bool as to wether the software write thread is alive.
        /// </summary>
        /// <returns>true - the software write thread is alive, false - it is not</returns>
        private Boolean CheckThreadStatus()
        {
            // Returns false when no write has been started yet, and false after the latest thread
            // has ended.
            if (OpenCommandsThread != null)
            {
                return OpenCommandsThread.IsAlive;
            }
            return false;
        }

        #region Thread Methods
        /// <summary>
        /// This method contains the logic that runs in the software update thread
        /// </summary>
        private void DoSoftwareThread_Thread()
        {
            try
            {
                // The worker receives both events and this control. It runs on the background
                // thread, so any access it makes to this control's UI must be marshalled to the UI
                // thread.
                SoftwareWriteThread MySoftwareWriteThread = new SoftwareWriteThread(SoftwareThreadState, KillCommandThreadState, this);
                MySoftwareWriteThread.Run();
            }
            catch (Exception DoSoftwareThread_ThreadException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, DoSoftwareThread_ThreadException);
            }
        }

        /// <summary>
        /// this method closes the PleaseWaitProgress box
        /// </summary>
        private void CloseProgressBox()
        {
            //Close the progress form
            ConnectingToDIDMessageForm.Close(true);
        }

        /// <summary>
        /// This method closes the write progress form
        /// </summary>
        private void WriteSoftwareThread_Finished()
        {
            // Touches the dialog and a label, so it must run on the UI thread that owns them.
            try
            {
                //Close the write progress form
                ConnectingToDIDMessageForm.Close(true);           
                //Check if writing was successful
                if (!SoftwareData.Instance.Status)
                {
                    // On failure only the dialog is closed; both labels and the write button keep
                    // their current state.
                    return;
                }
                // Only the installed-version label is refreshed; the available-version label and
                // the button's enabled state are left as PopulateScreen last set them.
                String SoftwareCurrentVersionValueString = String.Format(Resources.STR_S, DeviceCommunication.Instance.ExistingSoftware.OverallVersion.ToString());
                SoftwareCurrentVersionValueLabel.Text = SoftwareCurrentVersionValueString;
            }
            catch (Exception WriteSoftwareThread_FinishedException)
            {
                //Write to log
                ExceptionLog.Instance.Write(Resources.EXMSG_WSETTINGSENCENT, WriteSoftwareThread_FinishedException);
            }
        }
        #endregion
    }
    #endregion
}
