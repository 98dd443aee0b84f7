using System;
using System.Threading;
using System.Windows.Forms;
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
        private const int ThreadStopTimeout = 5000;

        private ManualResetEvent mUSBConnectionStopEvent = new ManualResetEvent(false);
        private ManualResetEvent mUSBConnectionStoppedEvent = new ManualResetEvent(false);
        private Thread mUSBConnectionThread;
        private ManualResetEvent mInternetConnectionStopEvent = new ManualResetEvent(false);
        private ManualResetEvent mInternetConnectionStoppedEvent = new ManualResetEvent(false);
        private Thread mInternetConnectionThread;

        public ValtaVanForm()
        {
            InitializeComponent();
            SytemMessageData.Instance.SetMessageEvent(new MessageTextEventHandler(MessageTextEvent));
        }

        private void ValtaVanForm_Load(object sender, EventArgs e)
        {
            try
            {
                LanguageUpdate();
                SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("ValtaVanStarted", "ValtaVan started"), SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                UpdateUSBConnectionStatus();
                UpdateInternetConnectionStatus();
                StartConnectionThreads();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.ValtaVanForm_Load", ex);
            }
        }

        private void ValtaVanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopConnectionThreads();
        }

        #region Connection threads
        //===========================================================================
        // Start the threads that watch the unit and the internet
        //===========================================================================
        private void StartConnectionThreads()
        {
            USBConnectionThread usbConnection = new USBConnectionThread(mUSBConnectionStopEvent, mUSBConnectionStoppedEvent, this);
            mUSBConnectionThread = new Thread(new ThreadStart(usbConnection.Run));
            mUSBConnectionThread.Name = "USBConnectionThread";
            mUSBConnectionThread.IsBackground = true;
            mUSBConnectionThread.Start();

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
            mInternetConnectionStopEvent.Set();
            StopThread(mUSBConnectionThread, mUSBConnectionStopEvent);
            StopThread(mInternetConnectionThread, mInternetConnectionStopEvent);
        }

        private void StopThread(Thread thread, ManualResetEvent stopEvent)
        {
            try
            {
                stopEvent.Set();
                DateTime deadline = DateTime.Now.AddMilliseconds(ThreadStopTimeout);
                while (thread != null && thread.IsAlive && DateTime.Now < deadline)
                {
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
                }
                else
                {
                    mUSBStatusLabel.Text = LanguageData.Instance.GetTagFromName("USB_DISCONNECTED", "PCM not connected");
                    ProductTypeInfo.Instance.InitConnectedState();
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
        #endregion

        private void LanguageUpdate()
        {
            Text = LanguageData.Instance.GetTagFromName("ValtaVanTitle", "ValtaVan");
            mHelpMenuItem.Text = LanguageData.Instance.GetTagFromName("HelpMenu", "&Help");
            mAboutMenuItem.Text = LanguageData.Instance.GetTagFromName("AboutMenu", "&About");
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
                if (mMessagePad.InvokeRequired)
                {
                    mMessagePad.BeginInvoke(new MessageTextEventHandler(MessageTextEvent), source, e);
                    return;
                }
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
