/*
 * Shows one inbox message built from the values the opener passes to the constructor. After
 * building and translating the controls, the constructor copies the message into fields and
 * labels. If the status is not READ, it asks the web service to mark the message read. Reply,
 * Customer support and Service request only raise the callbacks given to SetCallbacks, through
 * Raise, which skips null handlers and logs exceptions. Delete moves the record to the Deleted
 * folder through the web service, and only if that succeeds does it close the form and raise the
 * message-list callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.SystemMessageData;

namespace ValtaVan.ReadMessageForm
{
    //==============================================================================
    // One message of the inbox. Opening it marks it read; the page that opened it
    // gives the callbacks its buttons raise: the message list changed (the message
    // was deleted), reply to the sender, a customer support request and a service
    // request.
    //==============================================================================
    public class ReadMessageForm : Form
    {
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Label lFrom;
        private Label lDate;
        private Label lSubject;
        private Label mFromText;
        private Label mDateText;
        private Label mSubjectText;
        private RichTextBox mBodyText;
        private Button mReplyBtn;
        private Button mDeleteBtn;
        private Button mCustomerSupportBtn;
        private Button mServiceRequestBtn;
        private Button mCloseBtn;
        #endregion

        #region Data
        /// <summary>
        /// The user, mnID and mnMessageID together name the record in both web service calls, the
        /// one that marks it read and the one that deletes it.
        /// </summary>
        private string mszUser;
        private string mszFrom;
        private string mszSubject;
        private string mszBody;
        private int mnID;
        private int mnMessageID;

        /// <summary>
        /// All four are null until SetCallbacks runs. Raise skips a null handler, so clicks made
        /// before SetCallbacks do nothing.
        /// </summary>
        private EventHandler mUpdateMessagesEvent;
        private EventHandler mReceiveSupportCustomerTicketsEvent;
        private EventHandler mReplaceEmailAddressEvent;
        private EventHandler mServiceRequestEvent;
        #endregion

        public ReadMessageForm(string szUser, string szFrom, string szSubject, string szDateTime, string szStatus, int nID, int nMessageID, string szBody)
        {
            try
            {
                // InitializeComponent has to run first because SetLanguages writes to the controls
                // it creates.
                InitializeComponent();
                SetLanguages();

                mszUser = szUser;
                mszFrom = szFrom;
                mszSubject = szSubject;
                mszBody = szBody;
                mnID = nID;
                mnMessageID = nMessageID;

                mFromText.Text = szFrom;
                mDateText.Text = szDateTime;
                mSubjectText.Text = szSubject;
                mBodyText.Text = szBody;
                Text = szSubject;

                // string.Compare is case-sensitive. A status that already equals READ returns 0
                // and makes no web call. Any other status, null included, marks the message read
                // each time it is opened.
                if (string.Compare(szStatus, CALVERENCommon.Constants.Constants.MessageStatus.READ) != 0)
                {
                    string szError = string.Empty;
                    // Only -1 counts as a failure: szError carries the reason, which is shown as a
                    // warning, and the form still opens.
                    if (WebServiceInterface.Instance.EditMessageToRecord(mnID, mnMessageID, mszUser, CALVERENCommon.Constants.Constants.MessageStatus.READ, ref szError) == -1)
                    {
                        SytemMessageData.Instance.Text(szError, SytemMessageData.Message.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the constructor returns, so the form can still be
                // shown with only the fields set before the failure.
                ExceptionLog.Instance.Write("ReadMessageForm.ReadMessageForm", ex);
            }
        }

        #region Public
        // The message, for a reply
        public string From { get { return mszFrom; } }
        public string Subject { get { return mszSubject; } }
        public string Body { get { return mszBody; } }

        /// <summary>
        /// The argument order matters: the Reply button raises the third callback,
        /// replaceEmailAddressEvent, not the first. Any argument may be null.
        /// </summary>
        public void SetCallbacks(EventHandler updateMessagesEvent, EventHandler receiveSupportCustomerTicketsEvent,
            EventHandler replaceEmailAddressEvent, EventHandler serviceRequestEvent)
        {
            mUpdateMessagesEvent = updateMessagesEvent;
            mReceiveSupportCustomerTicketsEvent = receiveSupportCustomerTicketsEvent;
            mReplaceEmailAddressEvent = replaceEmailAddressEvent;
            mServiceRequestEvent = serviceRequestEvent;
        }
        #endregion

        #region Events
        private void SetLanguages()
        {
            lFrom.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_lFrom", "From:");
            lDate.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_lDate", "Sent:");
            lSubject.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_lSubject", "Subject:");
            mReplyBtn.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_bReply", "Reply");
            mDeleteBtn.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_bDelete", "Delete");
            mCustomerSupportBtn.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_bCustomerSupport", "Customer support");
            mServiceRequestBtn.Text = LanguageData.Instance.GetTagFromName("ReadMessageForm_bServiceRequest", "Service request");
            mCloseBtn.Text = LanguageData.Instance.GetTagFromName("bClose", "Close");
        }

        /// <summary>
        /// The form stays open. The handler gets this form as sender and can read From, Subject and
        /// Body from it.
        /// </summary>
        private void mReplyBtn_Click(object sender, EventArgs e)
        {
            Raise(mReplaceEmailAddressEvent, "ReadMessageForm.mReplyBtn_Click");
        }

        private void mDeleteBtn_Click(object sender, EventArgs e)
        {
            try
            {
                string szError = string.Empty;
                // The record is not removed; its status is set to the Deleted folder value.
                if (WebServiceInterface.Instance.EditMessageToRecord(mnID, mnMessageID, mszUser, CALVERENCommon.Folder.Instance.Deleted, ref szError) == -1)
                {
                    SytemMessageData.Instance.Text(szError, SytemMessageData.Message.Warning);
                    // On failure the form stays open and no list update is raised.
                    return;
                }
                // The form closes before the list callback runs, and it closes only after the web
                // service reports success.
                Close();
                Raise(mUpdateMessagesEvent, "ReadMessageForm.mDeleteBtn_Click");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ReadMessageForm.mDeleteBtn_Click", ex);
            }
        }

        private void mCustomerSupportBtn_Click(object sender, EventArgs e)
        {
            Raise(mReceiveSupportCustomerTicketsEvent, "ReadMessageForm.mCustomerSupportBtn_Click");
        }

        private void mServiceRequestBtn_Click(object sender, EventArgs e)
        {
            Raise(mServiceRequestEvent, "ReadMessageForm.mServiceRequestBtn_Click");
        }

        /// <summary>
        /// This button is also the form's CancelButton with DialogResult.Cancel, so pressing Esc
        /// closes the form as well.
        /// </summary>
        private void mCloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// szWhere is the caller's name, used in the exception log, so an exception thrown by any
        /// callback is logged there instead of escaping the click handler.
        /// </summary>
        private void Raise(EventHandler handler, string szWhere)
        {
            try
            {
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(szWhere, ex);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lFrom = new Label();
            this.lDate = new Label();
            this.lSubject = new Label();
            this.mFromText = new Label();
            this.mDateText = new Label();
            this.mSubjectText = new Label();
            this.mBodyText = new RichTextBox();
            this.mReplyBtn = new Button();
            this.mDeleteBtn = new Button();
            this.mCustomerSupportBtn = new Button();
            this.mServiceRequestBtn = new Button();
            this.mCloseBtn = new Button();
            this.SuspendLayout();
            // 
            // captions and values
            // 
            this.lFrom.Location = new Point(12, 12);
            this.lFrom.Name = "lFrom";
            this.lFrom.Size = new Size(70, 18);
            this.lFrom.Text = "From:";
            this.mFromText.Location = new Point(88, 12);
            this.mFromText.Name = "mFromText";
            this.mFromText.Size = new Size(480, 18);
            this.lDate.Location = new Point(12, 34);
            this.lDate.Name = "lDate";
            this.lDate.Size = new Size(70, 18);
            this.lDate.Text = "Sent:";
            this.mDateText.Location = new Point(88, 34);
            this.mDateText.Name = "mDateText";
            this.mDateText.Size = new Size(480, 18);
            this.lSubject.Location = new Point(12, 56);
            this.lSubject.Name = "lSubject";
            this.lSubject.Size = new Size(70, 18);
            this.lSubject.Text = "Subject:";
            this.mSubjectText.Location = new Point(88, 56);
            this.mSubjectText.Name = "mSubjectText";
            this.mSubjectText.Size = new Size(480, 18);
            // 
            // mBodyText
            // 
            this.mBodyText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mBodyText.BackColor = Color.White;
            this.mBodyText.Location = new Point(12, 80);
            this.mBodyText.Name = "mBodyText";
            this.mBodyText.ReadOnly = true;
            this.mBodyText.Size = new Size(556, 240);
            this.mBodyText.TabIndex = 0;
            // 
            // buttons
            // 
            this.mReplyBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mReplyBtn.Location = new Point(12, 330);
            this.mReplyBtn.Name = "mReplyBtn";
            this.mReplyBtn.Size = new Size(80, 23);
            this.mReplyBtn.TabIndex = 1;
            this.mReplyBtn.Text = "Reply";
            this.mReplyBtn.Click += new EventHandler(this.mReplyBtn_Click);
            this.mDeleteBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mDeleteBtn.Location = new Point(98, 330);
            this.mDeleteBtn.Name = "mDeleteBtn";
            this.mDeleteBtn.Size = new Size(80, 23);
            this.mDeleteBtn.TabIndex = 2;
            this.mDeleteBtn.Text = "Delete";
            this.mDeleteBtn.Click += new EventHandler(this.mDeleteBtn_Click);
            this.mCustomerSupportBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mCustomerSupportBtn.Location = new Point(184, 330);
            this.mCustomerSupportBtn.Name = "mCustomerSupportBtn";
            this.mCustomerSupportBtn.Size = new Size(120, 23);
            this.mCustomerSupportBtn.TabIndex = 3;
            this.mCustomerSupportBtn.Text = "Customer support";
            this.mCustomerSupportBtn.Click += new EventHandler(this.mCustomerSupportBtn_Click);
            this.mServiceRequestBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mServiceRequestBtn.Location = new Point(310, 330);
            this.mServiceRequestBtn.Name = "mServiceRequestBtn";
            this.mServiceRequestBtn.Size = new Size(120, 23);
            this.mServiceRequestBtn.TabIndex = 4;
            this.mServiceRequestBtn.Text = "Service request";
            this.mServiceRequestBtn.Click += new EventHandler(this.mServiceRequestBtn_Click);
            this.mCloseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mCloseBtn.DialogResult = DialogResult.Cancel;
            this.mCloseBtn.Location = new Point(488, 330);
            this.mCloseBtn.Name = "mCloseBtn";
            this.mCloseBtn.Size = new Size(80, 23);
            this.mCloseBtn.TabIndex = 5;
            this.mCloseBtn.Text = "Close";
            this.mCloseBtn.Click += new EventHandler(this.mCloseBtn_Click);
            // 
            // ReadMessageForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(152, 180, 194);
            this.CancelButton = this.mCloseBtn;
            this.ClientSize = new Size(580, 365);
            this.Controls.Add(this.lFrom);
            this.Controls.Add(this.mFromText);
            this.Controls.Add(this.lDate);
            this.Controls.Add(this.mDateText);
            this.Controls.Add(this.lSubject);
            this.Controls.Add(this.mSubjectText);
            this.Controls.Add(this.mBodyText);
            this.Controls.Add(this.mReplyBtn);
            this.Controls.Add(this.mDeleteBtn);
            this.Controls.Add(this.mCustomerSupportBtn);
            this.Controls.Add(this.mServiceRequestBtn);
            this.Controls.Add(this.mCloseBtn);
            this.MinimizeBox = false;
            this.Name = "ReadMessageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Message";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
