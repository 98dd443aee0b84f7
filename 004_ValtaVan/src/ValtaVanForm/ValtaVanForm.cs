/*
 * Builds the main window, whose pages are hosted one per tab, and coordinates them. During startup
 * the constructor creates the pages and reads the baseline formats, Load localizes the window,
 * loads every page, shows the connection state and starts the internet watcher and the format
 * timer, and Shown runs the modal sign-in before the USB watcher starts. The USB, internet and
 * identify threads each share a stop event with the form. The form sets that event, and the
 * threads call back through UpdateUSBConnectionStatus, UpdateInternetConnectionStatus and the
 * identify-finished delegate. Messages from any thread reach the message pad through
 * MessageTextEvent, which marshals them to the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.ConnectionManager;
using ValtaVan.Event;
using ValtaVan.SystemMessageData;

namespace ValtaVan
{
    //==============================================================================
    // The main window: hosts the program's screens, one page each, and the
    // message pad that shows what SytemMessageData writes
    //==============================================================================
    public partial class ValtaVanForm : Form
    {
        /// <summary>
        /// Maximum wait in milliseconds for each thread in StopThread. Every call takes its own
        /// deadline, so closing can wait about 15 seconds if all three threads hang.
        /// </summary>
        private const int ThreadStopTimeout = 5000;

        /// <summary>
        /// The USB and internet stop events are never reset, so each of those threads can only be
        /// started and stopped once. Only the identify events are reset, in StartIdentifyThread.
        /// </summary>
        private ManualResetEvent mUSBConnectionStopEvent = new ManualResetEvent(false);
        private ManualResetEvent mUSBConnectionStoppedEvent = new ManualResetEvent(false);
        private Thread mUSBConnectionThread;
        private ManualResetEvent mInternetConnectionStopEvent = new ManualResetEvent(false);
        private ManualResetEvent mInternetConnectionStoppedEvent = new ManualResetEvent(false);
        private Thread mInternetConnectionThread;
        private ManualResetEvent mIdentifyStopEvent = new ManualResetEvent(false);
        private ManualResetEvent mIdentifyStoppedEvent = new ManualResetEvent(false);
        private Thread mIdentifyThread;

        public delegate void IdentifyThreadFinished();
        /// <summary>
        /// Bound to IdentifyThreadFinishedMethod in the constructor.
        /// </summary>
        public IdentifyThreadFinished mIdentifyThreadFinished;

        private UserAccountForm.UserAccountForm mUserAccountForm;
        private MenuForm.MenuForm mMenuForm;
        private DataLogForm.DataLogForm mDataLogForm;
        private DataLogForm.DataLogFormPcm mDataLogFormPcm;
        private SurveyForm.SurveyForm mSurveyForm;
        private ValidationForm.ValidationForm mValidationForm;
        private SoftwareForm.SoftwareForm mSoftwareForm;

        /// <summary>
        /// A multicast chain built in CreatePages that reaches the account, survey and validation
        /// pages. The depth event reaches only the survey page.
        /// </summary>
        private DateTimeEventHandler mDateTimeEvent;
        private DepthEventHandler mDepthEvent;
        private DateFormat mDateFormat;
        /// <summary>
        /// Starts empty because GetTimeZone fills it through a ref parameter.
        /// </summary>
        private string mszTimeZone = string.Empty;
        private DepthFormat mDepthFormat;

        public ValtaVanForm()
        {
            // The message event is registered before the pages are created. ReadFormats runs last
            // to set the baseline that the first timer tick compares against, and no tick can fire
            // before Load starts the timer.
            InitializeComponent();
            SytemMessageData.Instance.SetMessageEvent(new MessageTextEventHandler(MessageTextEvent));
            mIdentifyThreadFinished = new IdentifyThreadFinished(IdentifyThreadFinishedMethod);
            CreatePages();
            ReadFormats();
        }

        #region Pages
        //===========================================================================
        // The screens the program hosts, one page each
        //===========================================================================
        private void CreatePages()
        {
            // Tabs appear in the order of the AddPage calls, so the account page is index 0 and is
            // the page selected at start.
            mUserAccountForm = new UserAccountForm.UserAccountForm();
            AddPage(mUserAccountForm, "AccountPage", "Account");
            mUserAccountForm.SetEvents(new UpdateUserEventHandler(UserAccountUpdated), new DeleteAccountEventHandler(UserAccountDeleted));
            mMenuForm = new MenuForm.MenuForm();
            AddPage(mMenuForm, "MenuPage", "Menu");
            mDataLogForm = new DataLogForm.DataLogForm();
            AddPage(mDataLogForm, "DataLogPage", "Data Log");
            mDataLogFormPcm = new DataLogForm.DataLogFormPcm();
            AddPage(mDataLogFormPcm, "DataLogPcmPage", "PCM Data Log");
            mSurveyForm = new SurveyForm.SurveyForm();
            AddPage(mSurveyForm, "SurveyPage", "Survey");
            mValidationForm = new ValidationForm.ValidationForm();
            AddPage(mValidationForm, "CalibrationPage", "Calibration");
            mSoftwareForm = new SoftwareForm.SoftwareForm();
            AddPage(mSoftwareForm, "SoftwarePage", "Software");
            // Subscribed after all pages are added, so building the tabs does not call the page
            // Open methods.
            mMainTabControl.SelectedIndexChanged += new EventHandler(mMainTabControl_SelectedIndexChanged);
            mDateTimeEvent = new DateTimeEventHandler(mUserAccountForm.DateTimeEvent);
            mDateTimeEvent += new DateTimeEventHandler(mSurveyForm.DateTimeEvent);
            mDateTimeEvent += new DateTimeEventHandler(mValidationForm.DateTimeEvent);
            mDepthEvent = new DepthEventHandler(mSurveyForm.DepthEvent);
        }

        //===========================================================================
        // The date format, time zone and depth unit are shared settings that the
        // data viewer's options change: the pages re-format what they show for
        // each one that changed
        //===========================================================================
        private void mFormatTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The old values are kept so each event carries both the previous and the new
                // setting. For example, if only the date format changes between two one-second
                // ticks, the date/time event fires with (old format, new format, the same zone
                // twice) and the depth event does not fire.
                DateFormat oldDateFormat = mDateFormat;
                string szOldTimeZone = mszTimeZone;
                DepthFormat oldDepthFormat = mDepthFormat;
                ReadFormats();
                // A change to the date format or to the time zone each raises the single date/time
                // event.
                if (mDateFormat != oldDateFormat || mszTimeZone != szOldTimeZone)
                {
                    mDateTimeEvent(this, new DateTimeEventArgs(oldDateFormat, mDateFormat, szOldTimeZone, mszTimeZone));
                }
                if (mDepthFormat != oldDepthFormat)
                {
                    mDepthEvent(this, new DepthEventArgs(oldDepthFormat, mDepthFormat));
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.mFormatTimer_Tick", ex);
            }
        }

        private void ReadFormats()
        {
            mDateFormat = CALVERENRegistry.Instance.GetDateFormat();
            CALVERENRegistry.Instance.GetTimeZone(ref mszTimeZone);
            mDepthFormat = CALVERENRegistry.Instance.GetDepthFormat();
        }

        //===========================================================================
        // A page that is shown brings its data up to date
        //===========================================================================
        private void mMainTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TabPage tabPage = mMainTabControl.SelectedTab;
                // SelectedTab is null when the control has no pages.
                if (tabPage == null)
                {
                    return;
                }
                // Only the validation and software pages reload when they are selected; selecting
                // any other page does nothing here.
                if (tabPage.Contains(mValidationForm))
                {
                    mValidationForm.Open();
                }
                else if (tabPage.Contains(mSoftwareForm))
                {
                    mSoftwareForm.Open();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.mMainTabControl_SelectedIndexChanged", ex);
            }
        }

        private TabPage AddPage(Control page, string szTag, string szText)
        {
            // The tab caption is the localized text for szTag, with szText as the fallback. The
            // tab's Name is the tag, so the tab can be looked up by its key.
            TabPage tabPage = new TabPage(LanguageData.Instance.GetTagFromName(szTag, szText));
            tabPage.Name = szTag;
            page.Dock = DockStyle.Fill;
            tabPage.Controls.Add(page);
            mMainTabControl.TabPages.Add(tabPage);
            return tabPage;
        }

        //===========================================================================
        // Let every page load once, so each has read its data before the unit
        // is identified
        //===========================================================================
        private void LoadPages()
        {
            TabPage current = mMainTabControl.SelectedTab;
            foreach (TabPage tabPage in mMainTabControl.TabPages)
            {
                // Each selection raises SelectedIndexChanged, so the validation and software pages
                // also run Open during this pass.
                mMainTabControl.SelectedTab = tabPage;
            }
            // The original selection is restored afterwards, which can raise the event once more.
            mMainTabControl.SelectedTab = current;
        }

        //===========================================================================
        // The identification calls this when it has read the configuration and
        // again when it is done: first the menu data is rebuilt, then the unit's
        // settings are shown
        //===========================================================================
        private void IdentifyThreadFinishedMethod()
        {
            try
            {
                // The ReadLocatorSetting flag picks the phase. When it is false, the configuration
                // has only been read and the menu data is rebuilt. When it is true, every page
                // reopens with the unit's settings and survey reading is enabled.
                if (ValtaVan.Classes.Hardware.Locator.LocatorSetting.Instance.ReadLocatorSetting)
                {
                    mMenuForm.Open();
                    mDataLogForm.Open();
                    mDataLogFormPcm.Open();
                    mValidationForm.Open();
                    mSoftwareForm.Open();
                    mSurveyForm.ReadSurveyMeasurementsToolStripButton.Enabled = true;
                    mSurveyForm.Open();
                }
                else
                {
                    mMenuForm.CreateMenuEditorDataStructure();
                    mMenuForm.CreateModelList();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.IdentifyThreadFinishedMethod", ex);
            }
        }
        #endregion

        private void ValtaVanForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The pages are localized before LoadPages, so each page first shows itself with
                // localized text.
                LanguageUpdate();
                SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("ValtaVanStarted", "ValtaVan started"), SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                LoadPages();
                // Sets both status labels once before any watcher thread runs. If no unit is
                // connected, this call runs the full disconnected reset.
                UpdateUSBConnectionStatus();
                UpdateInternetConnectionStatus();
                StartInternetConnectionThread();
                mFormatTimer.Start();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.ValtaVanForm_Load", ex);
            }
        }

        //===========================================================================
        // Once the window is up, ask who signs in; then watch the unit, so that
        // no page opens its wait dialog under the login
        //===========================================================================
        private void ValtaVanForm_Shown(object sender, EventArgs e)
        {
            // ShowDialog blocks until the login closes, so the USB watcher, and any identification
            // it triggers, starts only after sign-in.
            SignIn();
            StartUSBConnectionThread();
        }

        //===========================================================================
        // The login, over the main window so that its message pad shows why a
        // sign-in is refused; then the signed-in user's account and credits
        //===========================================================================
        private void SignIn()
        {
            using (LoginForm.LoginForm login = new LoginForm.LoginForm())
            {
                login.ShowDialog(this);
            }
            // The account page and the credits are refreshed whether or not the login succeeded.
            mUserAccountForm.Open();
            RefreshCredits();
        }

        //===========================================================================
        // The calibration page shows the signed-in user's credits from the service
        //===========================================================================
        private void RefreshCredits()
        {
            CALVERENCommon.CommonData.User user = new CALVERENCommon.CommonData.User();
            user.ReadFromRegistry();
            // The user is read from the registry first, so GetUserRecord works with the stored
            // credentials.
            user.GetUserRecord();
            mValidationForm.Refresh(user);
        }

        private void ValtaVanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer stops first so no format event reaches a page while it is closing. The
            // threads stop next, before any page is closed, because their callbacks update pages.
            mFormatTimer.Stop();
            StopConnectionThreads();
            mUserAccountForm.Close();
            mMenuForm.Close();
            mDataLogForm.Close();
            mDataLogFormPcm.Close();
            mSurveyForm.Close();
            mValidationForm.Close();
            mSoftwareForm.Close();
        }

        #region Connection threads
        //===========================================================================
        // Start the threads that watch the unit and the internet
        //===========================================================================
        private void StartUSBConnectionThread()
        {
            USBConnectionThread usbConnection = new USBConnectionThread(mUSBConnectionStopEvent, mUSBConnectionStoppedEvent, this);
            mUSBConnectionThread = new Thread(new ThreadStart(usbConnection.Run));
            mUSBConnectionThread.Name = "USBConnectionThread";
            // Background threads do not keep the process alive if one is still running after
            // StopThread gives up.
            mUSBConnectionThread.IsBackground = true;
            mUSBConnectionThread.Start();
        }

        private void StartInternetConnectionThread()
        {
            InternetConnectionThread internetConnection = new InternetConnectionThread(mInternetConnectionStopEvent, mInternetConnectionStoppedEvent, this);
            mInternetConnectionThread = new Thread(new ThreadStart(internetConnection.Run));
            mInternetConnectionThread.Name = "InternetConnectionThread";
            mInternetConnectionThread.IsBackground = true;
            mInternetConnectionThread.Start();
        }

        //===========================================================================
        // Ask each thread to stop and wait for it; a thread waiting for this
        // window to answer an Invoke is let go by the window's messages
        //===========================================================================
        private void StopConnectionThreads()
        {
            // The internet thread is signalled before the USB wait begins, so it can wind down
            // during that wait. Setting its event again in StopThread has no further effect.
            mInternetConnectionStopEvent.Set();
            StopThread(mUSBConnectionThread, mUSBConnectionStopEvent);
            StopThread(mInternetConnectionThread, mInternetConnectionStopEvent);
            StopThread(mIdentifyThread, mIdentifyStopEvent);
        }

        //===========================================================================
        // Identify the unit that was plugged in
        //===========================================================================
        private void StartIdentifyThread()
        {
            // A repeated connect notice while identification is running does not start a second
            // identify thread.
            if (mIdentifyThread != null && mIdentifyThread.IsAlive)
            {
                return;
            }
            // Both events are reset so a new thread does not see the signal left from the previous
            // disconnect.
            mIdentifyStopEvent.Reset();
            mIdentifyStoppedEvent.Reset();
            IdentifyThread identify = new IdentifyThread(mIdentifyStopEvent, mIdentifyStoppedEvent, this);
            mIdentifyThread = new Thread(new ThreadStart(identify.Run));
            mIdentifyThread.Name = "IdentifyThread";
            mIdentifyThread.IsBackground = true;
            mIdentifyThread.Start();
        }

        private void StopThread(Thread thread, ManualResetEvent stopEvent)
        {
            try
            {
                stopEvent.Set();
                DateTime deadline = DateTime.Now.AddMilliseconds(ThreadStopTimeout);
                // The loop ends as soon as the thread exits, or immediately when the thread is
                // null (for example, identify never ran). Otherwise it ends at the deadline, and
                // the thread is left running. A thread that exits after 120 ms takes about three
                // 50 ms Join rounds.
                while (thread != null && thread.IsAlive && DateTime.Now < deadline)
                {
                    // Pumping messages lets a worker that is blocked on an Invoke to this window
                    // get its answer and reach its exit.
                    Application.DoEvents();
                    thread.Join(50);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.StopThread", ex);
            }
        }

        //===========================================================================
        // Show whether the unit is plugged in; USBConnectionThread calls it on
        // every change
        //===========================================================================
        public void UpdateUSBConnectionStatus()
        {
            try
            {
                if (ConnectionStatusData.USBConnectionStatus == ConnectionStatus.Connected)
                {
                    mUSBStatusLabel.Text = LanguageData.Instance.GetTagFromName("USB_CONNECTED", "PCM connected");
                    SytemMessageData.Instance.Text(mUSBStatusLabel.Text, SytemMessageData.Message.Information);
                    // A connect notice is written to the message pad and starts identification. A
                    // disconnect only changes the label.
                    StartIdentifyThread();
                }
                else
                {
                    mUSBStatusLabel.Text = LanguageData.Instance.GetTagFromName("USB_DISCONNECTED", "PCM not connected");
                    // Asks any identification in progress to stop, then clears the stored unit
                    // data so the pages below reload without a unit.
                    mIdentifyStopEvent.Set();
                    ProductTypeInfo.Instance.InitConnectedState();
                    mDataLogForm.Open();
                    mDataLogFormPcm.Open();
                    mSoftwareForm.Clear();
                    mSurveyForm.ReadSurveyMeasurementsToolStripButton.Enabled = false;
                    // Credits are refreshed from the service on every disconnect.
                    RefreshCredits();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.UpdateUSBConnectionStatus", ex);
            }
        }

        //===========================================================================
        // Show whether the web service answers and let the screens that ask
        // WebServiceConnected know; InternetConnectionThread calls it on every change
        //===========================================================================
        public void UpdateInternetConnectionStatus()
        {
            try
            {
                if (ConnectionData.Instance.InternetConnection == ConnectionData.ChangeStatus.Connected)
                {
                    // Sets the static WebServiceConnected value, which CommsMenuData.ConfigState
                    // reads to report the platform or standalone mode.
                    WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.Connected;
                    mInternetStatusLabel.Text = LanguageData.Instance.GetTagFromName("INTERNET_CONNECTED", "Online");
                }
                else
                {
                    WebServiceInterface.WebServiceConnected = WebServiceInterface.WebServiceConnectedEnum.NotConnected;
                    mInternetStatusLabel.Text = LanguageData.Instance.GetTagFromName("INTERNET_DISCONNECTED", "Offline");
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.UpdateInternetConnectionStatus", ex);
            }
        }
        //===========================================================================
        // The signed-in user changed their details
        //===========================================================================
        private void UserAccountUpdated(object source, UserEventArgs e)
        {
            // The updated user comes with the event, so the credits are shown without reading the
            // registry again.
            mValidationForm.Refresh(e.mUser);
        }

        //===========================================================================
        // The signed-in user deleted their account: delete it at the web service,
        // sign them out, show nobody on the account page and ask who signs in now
        //===========================================================================
        private void UserAccountDeleted(object source, EventArgs e)
        {
            try
            {
                CALVERENCommon.CommonData.User user = new CALVERENCommon.CommonData.User();
                user.ReadFromRegistry();
                string szError = string.Empty;
                // A return of -1 means the service refused or failed the delete. szError then
                // holds its reason, which is shown as a warning.
                if (WebServiceInterface.Instance.DeleteUserRecord(user.UserName, user.Password, ref szError) == -1)
                {
                    SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("AccountNotDeleted", "The account was not deleted: ") + szError, SytemMessageData.Message.Warning);
                }
                // Writing a fresh User to the registry signs the user out locally even when the
                // service delete failed. The account page then reopens empty and the login is
                // shown again.
                new CALVERENCommon.CommonData.User().WriteToRegistry();
                mUserAccountForm.Open();
                SignIn();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.UserAccountDeleted", ex);
            }
        }
        #endregion

        private void LanguageUpdate()
        {
            Text = LanguageData.Instance.GetTagFromName("ValtaVanTitle", "ValtaVan");
            mHelpMenuItem.Text = LanguageData.Instance.GetTagFromName("HelpMenu", "&Help");
            mAboutMenuItem.Text = LanguageData.Instance.GetTagFromName("AboutMenu", "&About");
            // Each page's SetLanguages has the event handler signature, so the form passes itself
            // and EventArgs.Empty.
            mUserAccountForm.SetLanguages(this, EventArgs.Empty);
            mMenuForm.SetLanguages(this, EventArgs.Empty);
            mDataLogForm.SetLanguages(this, EventArgs.Empty);
            mDataLogFormPcm.SetLanguages(this, EventArgs.Empty);
            mSurveyForm.SetLanguages(this, EventArgs.Empty);
            mValidationForm.SetLanguages(this, EventArgs.Empty);
            mSoftwareForm.SetLanguages(this, EventArgs.Empty);
        }

        #region Message pad
        //===========================================================================
        // Append a line to the message pad in its colour; messages may come from
        // worker threads
        //===========================================================================
        private void MessageTextEvent(object source, MessageTextEventArgs e)
        {
            try
            {
                // A call from a worker thread is re-posted to the UI thread with the same
                // arguments. BeginInvoke does not wait, so the worker is not held up by the
                // window.
                if (mMessagePad.InvokeRequired)
                {
                    mMessagePad.BeginInvoke(new MessageTextEventHandler(MessageTextEvent), source, e);
                    return;
                }
                // Moving the selection to the end makes the colour apply only to the text appended
                // next. ScrollToCaret keeps the newest line visible.
                mMessagePad.SelectionStart = mMessagePad.TextLength;
                mMessagePad.SelectionColor = e.mColor;
                mMessagePad.AppendText(e.mszText + Environment.NewLine);
                mMessagePad.ScrollToCaret();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.MessageTextEvent", ex);
            }
        }
        #endregion

        private void mAboutMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Modal over the main window and disposed when it closes.
                using (AboutForm.AboutForm aboutForm = new AboutForm.AboutForm())
                {
                    aboutForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.mAboutMenuItem_Click", ex);
            }
        }
    }
}
