using System;
using System.Windows.Forms;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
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
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValtaVanForm.ValtaVanForm_Load", ex);
            }
        }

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
