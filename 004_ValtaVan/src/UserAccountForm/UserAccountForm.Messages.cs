/*
 * Builds the account page and holds the message-tab helpers that the other pieces of the partial
 * class call. The constructor installs the message sorter, prepares both list readers with their
 * wait forms, and forces the window handle. Message helpers rebuild or query MessagesListView,
 * whose rows keep the status at sub-item 4 and the message id at sub-item 6. Printing without a
 * printer draws each page into a PNG through the same page handler used for paper. The warranty
 * helper mails the registration information after RegisterForExtendedWarrant_Event adds a new
 * record.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.Email;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using ValtaVan.Event;
using ValtaVan.SystemMessageData;

namespace ValtaVan.UserAccountForm
{
    //==============================================================================
    // The account page's constructor and the members its pieces call that none of
    // them holds. The message list has one reader (MessageListReadThread, run on
    // mMessageThread by StartMessageThread); the timer adds new messages between
    // two reads. The warranty list's reader runs on prThread (RegisterEvent).
    //==============================================================================
    public partial class UserAccountForm : UserControl
    {
        #region Data
        /// <summary>
        /// SetUpMessageListThread points this at ReadMessageListThreadFinished_Event; it stays null
        /// if that setup throws before the assignment.
        /// </summary>
        public ReadMessageListThreadFinished mReadMessageListThreadFinished;
        /// <summary>
        /// SetUpDBListThread points this at ReadExtendedWarrantyListThreadFinished_Event, by the
        /// same rule as the message delegate above.
        /// </summary>
        public ReadExtendedWarrantyListThreadFinished mReadExtendedWarrantyListThreadFinished;

        public event UpdateUserEventHandler OnUpdateUser;
        public event DeleteAccountEventHandler OnDeleteAccount;

        private string mPassword = string.Empty;
        private string mBullText = "\u25CF\u25CF\u25CF\u25CF\u25CF\u25CF\u25CF\u25CF";
        private bool mUpdateUserEvent = false;

        /// <summary>
        /// Thread of the message reader; MessageListReadThreadIsAlive treats null as not running.
        /// </summary>
        private Thread mMessageThread = null;
        /// <summary>
        /// SetUpMessageListThread creates both events unsignalled, and the same two instances go to
        /// every MessageListReadThread that StartMessageListReadThread builds.
        /// </summary>
        private ManualResetEvent mStopThreadEvent = null;
        private ManualResetEvent mThreadDoneEvent = null;
        /// <summary>
        /// One wait form serves all message reads: it is created in SetUpMessageListThread and
        /// closed with Close(true) when a read finishes or StopMessageListReadThread runs.
        /// </summary>
        private PleaseWaitForm.PleaseWaitForm mProgressForm;
        #endregion

        public UserAccountForm()
        {
            try
            {
                InitializeComponent();
                // InitializeComponent must have created MessagesListView first, and the comparer
                // must exist before it is set as the sorter.
                oMsgComparer = new ListViewMsgComparer();
                MessagesListView.ListViewItemSorter = oMsgComparer;
                prFont = new Font("Arial", 10);
                // The message reader is set up before the warranty reader; both setups only build
                // events, delegates and wait forms, and start no thread.
                SetUpMessageListThread();
                SetUpDBListThread();

                // The list readers report back through this control's handle, which
                // must be there before the page is first shown
                IntPtr handle = Handle;
            }
            catch (Exception ex)
            {
                // A failure anywhere above is only logged, so the control can exist with later
                // steps not done, e.g. with no sorter if InitializeComponent threw.
                ExceptionLog.Instance.Write("UserAccountForm.UserAccountForm", ex);
            }
        }

        #region Messages
        //===========================================================================
        // Read the signed-in user's messages again
        //===========================================================================
        private void RefreshUserMessages()
        {
            User user = new User();
            // The user is read from the registry on every refresh, so the read follows whoever is
            // signed in at that moment.
            user.ReadFromRegistry();
            StartMessageThread(user);
        }

        //===========================================================================
        // Whether the list shows the message with this message id
        //===========================================================================
        private bool MessageInList(int nMessageID)
        {
            // ReadMessageListAndSetupListNonThreaded writes MessageID into sub-item 6 as text, so
            // the id is compared as text; e.g. 42 matches only the exact text "42".
            string szMessageID = nMessageID.ToString();
            foreach (ListViewItem item in MessagesListView.Items)
            {
                // Rows with six sub-items or fewer are skipped rather than indexed, and the first
                // match ends the search.
                if (item.SubItems.Count > 6 && string.Compare(item.SubItems[6].Text, szMessageID) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        //===========================================================================
        // After the timer added messages: the buttons follow the selection and the
        // recover button whether there are deleted messages
        //===========================================================================
        private void RefreshMessagesView()
        {
            try
            {
                SetUpDeleteButtons();
                UpdateRecoverButton();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("UserAccountForm.RefreshMessagesView", ex);
            }
        }

        private void SetUpDeleteButtons()
        {
            // The selection handler is reused with this control as sender, so the delete buttons
            // follow the same rules as on a user's click.
            MessagesListView_SelectedIndexChanged(this, new EventArgs());
        }

        //===========================================================================
        // The read and unread counts of the list in the inbox caption, as Open
        // writes them
        //===========================================================================
        private void UpdateMessageCountLabels()
        {
            try
            {
                int unreadMessageCount = 0;
                int readMessageCount = 0;
                // Sub-item 4 holds the status text; a status equal to neither constant is counted
                // in neither total.
                foreach (ListViewItem item in MessagesListView.Items)
                {
                    if (string.Compare(item.SubItems[4].Text, CALVERENCommon.Constants.Constants.MessageStatus.READ) == 0)
                    {
                        readMessageCount++;
                    }
                    else if (string.Compare(item.SubItems[4].Text, CALVERENCommon.Constants.Constants.MessageStatus.NOT_READ) == 0)
                    {
                        unreadMessageCount++;
                    }
                }
                // Only the prefix comes from language data and the rest is fixed English; e.g. 2
                // unread and 3 read give "2 unread of 5 messages)" after the prefix.
                labelInbox.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelInbox", "Inbox (total: ") +
                    String.Format("{0} unread of {1} messages)", unreadMessageCount, unreadMessageCount + readMessageCount);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("UserAccountForm.UpdateMessageCountLabels", ex);
            }
        }

        //===========================================================================
        // Reply to the message ReadMessageForm shows
        //===========================================================================
        private void ReplaceEmailAddrssEvent(object source, EventArgs e)
        {
            try
            {
                ReadMessageForm.ReadMessageForm message = source as ReadMessageForm.ReadMessageForm;
                // Events from any source other than a ReadMessageForm are ignored.
                if (message == null)
                {
                    return;
                }
                // The reply starts from the shown message's sender, subject and body; using
                // disposes it once the modal dialog closes.
                using (WriteMessageForm.WriteMessageForm reply = new WriteMessageForm.WriteMessageForm(message.From, message.Subject, message.Body))
                {
                    reply.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("UserAccountForm.ReplaceEmailAddrssEvent", ex);
            }
        }

        //===========================================================================
        // Print where no printer is installed: each page as an image beside the
        // message's text file, <file>-<page>.png
        //===========================================================================
        private void PrintToFile(string szFileWithPath)
        {
            try
            {
                // Each bitmap is 827 by 1169 pixels, and the margin box leaves 100 on every side:
                // 100 + 627 + 100 = 827 and 100 + 969 + 100 = 1169.
                Rectangle pageBounds = new Rectangle(0, 0, 827, 1169);
                Rectangle marginBounds = new Rectangle(100, 100, 627, 969);
                string szPages = string.Empty;
                int nPage = 0;
                bool bMorePages = true;
                while (bMorePages)
                {
                    // Page numbers start at 1 and the extension is dropped first, e.g.
                    // C:\Data\msg.txt gives C:\Data\msg-1.png, then C:\Data\msg-2.png and so on.
                    string szPageFile = Path.ChangeExtension(szFileWithPath, null) + "-" + (++nPage).ToString() + ".png";
                    using (Bitmap page = new Bitmap(pageBounds.Width, pageBounds.Height))
                    using (Graphics graphics = Graphics.FromImage(page))
                    {
                        // A new bitmap starts transparent, so it is filled white before the page
                        // handler draws on it.
                        graphics.Clear(Color.White);
                        PrintPageEventArgs args = new PrintPageEventArgs(graphics, marginBounds, pageBounds, new PageSettings());
                        // The PrintPage handler used for paper printing draws into the bitmap and
                        // decides, through HasMorePages, whether another page follows.
                        PrintDocumentPrintPage(prPrintDocument, args);
                        page.Save(szPageFile, ImageFormat.Png);
                        bMorePages = args.HasMorePages;
                    }
                    // Each written file is added on its own line to the list shown in the notice
                    // at the end.
                    szPages += Environment.NewLine + szPageFile;
                }
                string szMessage = LanguageData.Instance.GetTagFromName("UserAccountForm_PrintedToFile", "No printer is installed; the message was printed to:");
                SytemMessageData.Instance.Text(szMessage + szPages, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
            }
            catch (Exception ex)
            {
                // If a page fails, the files already written stay on disk and no notice is shown.
                ExceptionLog.Instance.Write("UserAccountForm.PrintToFile", ex);
            }
        }
        #endregion

        #region Extended warranty
        //===========================================================================
        // Mail the user the extended-warranty information (with its document when
        // the data folder holds it) after a registration
        //===========================================================================
        private void SendExtendedWarrantyEmail(User user)
        {
            try
            {
                string szMailServer = string.Empty;
                // Each registry value stays an empty string if its getter does not fill it.
                CALVERENRegistry.Instance.GetMailServer(ref szMailServer);
                string szSupportEmail = string.Empty;
                CALVERENRegistry.Instance.GetSupportEmail(ref szSupportEmail);
                string szDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);

                // The attachment's file name depends on the current language and sits under
                // SetupPlugins\ExtendedWarranty in the data folder.
                string szDocument = szDataFolder + "\\SetupPlugins\\ExtendedWarranty" + "\\" + LanguageData.Instance.CurrentLanguage + " (Please fax to 1-800-555-0100)" + ".doc";
                string szSubject = LanguageData.Instance.GetTagFromName("ExtendedWarrantyInformationForm", "Extended Warranty Information");
                string szBody = LanguageData.Instance.GetTagFromName("extended_warranty_information_title",
                    "The radio requires extended information prior to an update." + Environment.NewLine + "Fax form IBWC3.5353MA to 1-800-555-0100.");
                // Line breaks become <br/> for the mail body; when the language document is
                // missing, an empty string is passed instead of an attachment path.
                EmailWorker.Send(szMailServer, szSupportEmail, user.UserName, szSubject, szBody.Replace(Environment.NewLine, "<br/>"),
                    File.Exists(szDocument) ? szDocument : string.Empty);
            }
            catch (Exception ex)
            {
                // Mail failures are only logged, and RegisterForExtendedWarrant_Event carries on
                // with RegisterEvent afterwards.
                ExceptionLog.Instance.Write("UserAccountForm.SendExtendedWarrantyEmail", ex);
            }
        }
        #endregion

        #region Frequency reports
        //===========================================================================
        // The web service keeps no frequency reports, so the tab's list stays
        // empty and its selection enables nothing
        //===========================================================================
        private void LoadFrequencyReport(User user)
        {
            listViewFrequencyReport.Items.Clear();
        }

        private void ListViewFrequencyReport_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
