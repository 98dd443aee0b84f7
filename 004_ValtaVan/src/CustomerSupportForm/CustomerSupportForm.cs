/*
 * A dialog where the user signed in to the web service writes to customer support. On load it
 * reads the user from the registry, fetches the user record and shows their real name and user
 * name as the sender. Send reads the support address from the registry and hands the message to
 * MessageWorker, with MessageComplete as its callback. It then logs the subject and body through
 * LogWorker and closes the form at once. MessageComplete later reports success or failure in the
 * system messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.Event;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.SystemMessageData;

namespace ValtaVan.CustomerSupportForm
{
    //==============================================================================
    // A customer support request: the signed-in user writes a subject and a
    // message, sent through the web service to the support address (registry
    // SupportEmail) and logged, as the service request beside it is
    //==============================================================================
    public class CustomerSupportForm : Form
    {
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Label lFrom;
        private Label mFromText;
        private Label lSubject;
        private TextBox mSubjectText;
        private Label lMessage;
        private RichTextBox mMessageText;
        private Button mSendBtn;
        private Button mCancelBtn;
        #endregion

        /// <summary>
        /// Filled in Load; empty until then.
        /// </summary>
        private User mUser = new User();

        public CustomerSupportForm()
        {
            try
            {
                // The designer sets English texts; the lines after it replace them with the
                // localized ones.
                InitializeComponent();
                Text = LanguageData.Instance.GetTagFromName("CustomerSupportForm", "Customer Support");
                lFrom.Text = LanguageData.Instance.GetTagFromName("CustomerSupportForm_lFrom", "From:");
                lSubject.Text = LanguageData.Instance.GetTagFromName("CustomerSupportForm_lSubject", "Subject:");
                lMessage.Text = LanguageData.Instance.GetTagFromName("CustomerSupportForm_lMessage", "How can we help?");
                mSendBtn.Text = LanguageData.Instance.GetTagFromName("titleSend", "Send");
                mCancelBtn.Text = LanguageData.Instance.GetTagFromName("bCancel", "Cancel");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CustomerSupportForm.CustomerSupportForm", ex);
            }
        }

        #region Events
        private void CustomerSupportForm_Load(object sender, EventArgs e)
        {
            try
            {
                mUser.ReadFromRegistry();
                // A failed lookup only adds a warning; the From line is still built from mUser's
                // fields as they stand.
                if (!mUser.GetUserRecord())
                {
                    string szMessage = LanguageData.Instance.GetTagFromName("CustomerSupportForm_NoUser", "Your details could not be read from the web service.");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Warning);
                }
                mFromText.Text = mUser.RealName + " <" + mUser.UserName + ">";
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CustomerSupportForm.CustomerSupportForm_Load", ex);
            }
        }

        private void mSendBtn_Click(object sender, EventArgs e)
        {
            try
            {
                string szSupportEmail = string.Empty;
                // The address comes back through the ref argument.
                CALVERENRegistry.Instance.GetSupportEmail(ref szSupportEmail);
                string szSubject = mSubjectText.Text;
                string szBody = mMessageText.Text;
                // Sending is handed off with a callback, so its result arrives in MessageComplete
                // rather than here.
                MessageWorker.Send(mUser.RealName, mUser.UserName, new string[] { szSupportEmail }, szSubject, szBody, new MessageEventHandler(MessageComplete));
                // The log entry carries the user name, the subject and the full body.
                LogWorker.Send(string.Format("{0} sent a customer support request, subject: [{1}], body:\r\n{2}", mUser.UserName, szSubject, szBody));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CustomerSupportForm.mSendBtn_Click", ex);
            }
            // Outside the try, so the form closes even when sending or logging throws.
            Close();
        }

        /// <summary>
        /// Writes only to the system messages, never to this form's controls, so it does not depend
        /// on the form still being open.
        /// </summary>
        private void MessageComplete(object sender, MessageEventArgs e)
        {
            try
            {
                if (e.mbSuccess)
                {
                    string szMessage = LanguageData.Instance.GetTagFromName("CustomerSupportForm_Sent", "The customer support request was sent.");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }
                else
                {
                    string szMessage = LanguageData.Instance.GetTagFromName("CustomerSupportForm_NotSent", "The customer support request could not be sent.");
                    SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CustomerSupportForm.MessageComplete", ex);
            }
        }

        /// <summary>
        /// Pressing Escape also ends here, since this button is the form's CancelButton.
        /// </summary>
        private void mCancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Send and Cancel stay at the bottom right, and the message box stretches
        /// with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.lFrom = new Label();
            this.mFromText = new Label();
            this.lSubject = new Label();
            this.mSubjectText = new TextBox();
            this.lMessage = new Label();
            this.mMessageText = new RichTextBox();
            this.mSendBtn = new Button();
            this.mCancelBtn = new Button();
            this.SuspendLayout();
            // 
            // lFrom, mFromText
            // 
            this.lFrom.Location = new Point(12, 15);
            this.lFrom.Name = "lFrom";
            this.lFrom.Size = new Size(70, 18);
            this.lFrom.Text = "From:";
            this.mFromText.Location = new Point(88, 15);
            this.mFromText.Name = "mFromText";
            this.mFromText.Size = new Size(430, 18);
            // 
            // lSubject, mSubjectText
            // 
            this.lSubject.Location = new Point(12, 42);
            this.lSubject.Name = "lSubject";
            this.lSubject.Size = new Size(70, 18);
            this.lSubject.Text = "Subject:";
            this.mSubjectText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.mSubjectText.Location = new Point(88, 39);
            this.mSubjectText.Name = "mSubjectText";
            this.mSubjectText.Size = new Size(430, 20);
            this.mSubjectText.TabIndex = 0;
            // 
            // lMessage, mMessageText
            // 
            this.lMessage.Location = new Point(12, 68);
            this.lMessage.Name = "lMessage";
            this.lMessage.Size = new Size(300, 18);
            this.lMessage.Text = "How can we help?";
            this.mMessageText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mMessageText.Location = new Point(12, 90);
            this.mMessageText.Name = "mMessageText";
            this.mMessageText.Size = new Size(506, 200);
            this.mMessageText.TabIndex = 1;
            // 
            // mSendBtn, mCancelBtn
            // 
            this.mSendBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mSendBtn.Location = new Point(362, 300);
            this.mSendBtn.Name = "mSendBtn";
            this.mSendBtn.Size = new Size(75, 23);
            this.mSendBtn.TabIndex = 2;
            this.mSendBtn.Text = "Send";
            this.mSendBtn.Click += new EventHandler(this.mSendBtn_Click);
            this.mCancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mCancelBtn.DialogResult = DialogResult.Cancel;
            this.mCancelBtn.Location = new Point(443, 300);
            this.mCancelBtn.Name = "mCancelBtn";
            this.mCancelBtn.Size = new Size(75, 23);
            this.mCancelBtn.TabIndex = 3;
            this.mCancelBtn.Text = "Cancel";
            this.mCancelBtn.Click += new EventHandler(this.mCancelBtn_Click);
            // 
            // CustomerSupportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(152, 180, 194);
            this.CancelButton = this.mCancelBtn;
            this.ClientSize = new Size(530, 335);
            this.Controls.Add(this.lFrom);
            this.Controls.Add(this.mFromText);
            this.Controls.Add(this.lSubject);
            this.Controls.Add(this.mSubjectText);
            this.Controls.Add(this.lMessage);
            this.Controls.Add(this.mMessageText);
            this.Controls.Add(this.mSendBtn);
            this.Controls.Add(this.mCancelBtn);
            this.MinimizeBox = false;
            this.Name = "CustomerSupportForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Customer Support";
            this.Load += new EventHandler(this.CustomerSupportForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
