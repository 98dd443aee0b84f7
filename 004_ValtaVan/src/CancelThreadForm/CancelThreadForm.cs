/*
 * Shows a small progress window with an elapsed-time clock and an optional Cancel button. Once the
 * form loads, its timer ticks every 1000 ms, and each tick adds one second to a counter shown as
 * HH:MM:SS. Clicking Cancel raises the handlers registered through SetCancelThreadEvent, but only
 * if at least one was registered. Closing the form stops the clock. Ctrl+F2 opens help for the
 * form's Tag, and Ctrl+F3 posts the Tag to the system messages.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.Utilities;
using ValtaVan.Event;
using ValtaVan.SystemMessageData;

namespace ValtaVan.CancelThreadForm
{
    /// <summary>
    /// Progress dialog that shows the elapsed time of a running task and lets the user cancel it.
    /// </summary>
    public partial class CancelThreadForm : Form
    {
        /// <summary>
        /// Stays null until SetCancelThreadEvent is called; mbCancelSet records that call so the
        /// click handler never invokes a null delegate.
        /// </summary>
        private CancelThreadEventHandler CancelThreadEvent;
        private string mLastTask = string.Empty;
        private bool mbCancelSet = false;
        /// <summary>
        /// Elapsed seconds, one added per timer tick.
        /// </summary>
        private float mTimeSpan = (float)0.0;

        public CancelThreadForm()
        {
            InitializeComponent();
            mbCancelSet = false;
            mLastTask = string.Empty;
            mTimeSpan = (float)0.0;
        }

        public CancelThreadForm(bool bCancelVisible)
        {
            InitializeComponent();
            // With the button hidden, the form only shows elapsed time.
            this.m_button_Cancel.Visible = bCancelVisible;
            mbCancelSet = false;
            mLastTask = string.Empty;
            mTimeSpan = (float)0.0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void CancelThreadForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The counter is reset here as well as in the constructor, so every load starts
                // the clock at 00:00:00.
                mTimeSpan = (float)0.0;
                m_label_TimeSpan_.Text = "00:00:00";
                CancelThreadForm_LoadLanguage(this, new System.EventArgs());
                // Now for the timer
                m_timer_.Enabled = true;
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in CancelThreadForm-CancelThreadForm_Load.", exception);
            }
        }
        private void CancelThreadForm_LoadLanguage(object sender, System.EventArgs e)
        {

            try
            {
                this.Text = LanguageData.Instance.GetTagFromName("Header_A1147C7FC756458B83950356A5D20A4E", "Processing");
                m_button_Cancel.Text = LanguageData.Instance.GetTagFromName("CancelTxt", m_button_Cancel.Text);
                m_label_Description.Text = LanguageData.Instance.GetTagFromName("Txt_30C0BC5D00F340CDB8F132471A3BB6DC", m_label_Description.Text);
                string msg2 = LanguageData.Instance.GetTagFromName("Msg_E268965D32944845895048BAECADA282", "");
                m_tooltip_.SetToolTip(m_button_Cancel, msg2);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in CancelThreadForm-CancelThreadForm_LoadLanguage.", exception);
            }
        }

        public void SetTaskName(string szTask)
        {
            mLastTask = szTask;
            // Load sets the caption from language data, so a name set before the form loads is
            // replaced there; mLastTask still keeps it.
            this.Text = szTask;
        }

        public void SetCancelThreadEvent(CancelThreadEventHandler cancelThreadEvent)
        {
            try
            {
                // Handlers accumulate: calling this twice registers both, and one click invokes
                // each in order.
                mbCancelSet = true;
                CancelThreadEvent += new CancelThreadEventHandler(cancelThreadEvent);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in CancelThreadForm-SetCancelThreadEvent.", exception);
            }
        }

        /// <summary>
        /// Because the button's DialogResult is Cancel, a click also ends the dialog when the form
        /// is shown modally.
        /// </summary>
        private void m_button_Cancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (mbCancelSet == true)
                {
                    System.EventArgs args = new EventArgs();
                    CancelThreadEvent(this, args);
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in CancelThreadForm-m_button_Cancel_Click.", exception);
            }
        }

        private void m_timer__Tick(object sender, System.EventArgs e)
        {
            try
            {
                // Example: at 3725 seconds, hours = 3725/3600 = 1, minutes = (3725 % 3600)/60 =
                // 125/60 = 2, seconds = 125 % 60 = 5, giving "01:02:05".
                mTimeSpan = mTimeSpan + 1f;
                int iHours = (int)((mTimeSpan / 1f) / 3600f);
                int iMinutes = (int)((mTimeSpan % 3600f) / 60f);
                int iSeconds = (int)((mTimeSpan % 3600f) % 60f);

                m_label_TimeSpan_.Text = string.Format("{0}:{1}:{2}", iHours.ToString("00"), iMinutes.ToString("00"), iSeconds.ToString("00"));
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in CancelThreadForm-m_timer__Tick_", exception);
            }

        }

        private void CancelThreadForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Stops the clock so no tick runs while the form is closing.
            m_timer_.Enabled = false;
        }

        private void CancelThreadForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // KeyPreview is set on the form, so these shortcuts reach it before the focused
                // control; e.Handled stops further processing of the key.
                if (e.Control == true)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        CALVERENCommon.Utilities.Utilities.LaunchHelp(Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        SytemMessageData.Instance.Text(Tag.ToString(), SytemMessageData.Message.Information);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in CancelThreadForm-CancelThreadForm_KeyDown.", exception);
            }
        }
    }
}
