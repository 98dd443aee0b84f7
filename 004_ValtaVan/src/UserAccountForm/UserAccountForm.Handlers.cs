/*
 * Fills the account labels from a User record and opens the help, account-edit, service-request
 * and customer-support dialogs; the edit, service and support dialogs are gated on build type and
 * edition. It also keeps MessagesListView in step with the web service's message records on a
 * timer. The password is held in mPassword while the label shows the mBullText mask, and mouse
 * down/up on the toggle swaps between them. SetEvents must run before UpdateUserEvent forwards
 * anything to OnUpdateUser. MessageTimer_Elapsed reaches the list view only through Invoke,
 * disables timerMessage while it polls, and re-enables it in finally. It writes each list item's
 * sub-items in a fixed order: from, subject, date/time, folder, record id, message id, body.
 * ViewEmail and DeleteSelected_Click read the items back by those indexes.
 */
using ValtaVan.ReadMessageForm;
using ValtaVan.ServiceRequestForm;
using ValtaVan.UserDetailsForm;
using System.Security.Cryptography;
using ValtaVan.WriteMessageForm;
using CALVERENCommon.DatabaseInterface;
using System.Diagnostics;
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValtaVan.Event;
using CALVERENCommon.CommonData;
using ValtaVan.CustomerSupportForm;
using CALVERENCommon.LanguageData;

namespace ValtaVan.UserAccountForm
{
    public partial class UserAccountForm : UserControl
    {
        /// <summary>
        /// Copies the record into the labels, with EmailLabel taking UserName. The real password
        /// goes into mPassword so the show-password toggle can reveal it later. An exception, such
        /// as one from a null user, is only logged, and the labels set before it keep their new
        /// text.
        /// </summary>
        private void UpdateView(User user)
        {
            try
            {
                UserNameLabel.Text = user.RealName;
                EmailLabel.Text = user.UserName;
                mPassword = user.Password;
                PasswordLabel.Text = mBullText;
                EcertsLabel.Text = user.EcertCount;
                CompanyLabel.Text = user.Company;
                // Joins five address parts with newlines. An empty part still adds its line break,
                // so the label keeps a blank line in that position.
                AddressLabel.Text = user.AddressLine1 + Environment.NewLine + user.AddressLine2 + Environment.NewLine + user.County + Environment.NewLine + user.Country + Environment.NewLine + user.PostCode;
                TelephoneLabel.Text = user.Telephone;
                MobileLabel.Text = user.Mobile;

                // The compare ignores case, so "TRUE" and "true" both match StaticTrue. Any other
                // value, including null, falls to the localized "No".
                if (String.Compare(user.Notification, CALVERENCommon.DatabaseInterface.TableName.StaticTrue, true) == 0)
                {
                    NotificationLabel.Text = LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.Yes, ApplicationName.TagPrefix);   
                }              
                else
                {
                    NotificationLabel.Text = LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.No, ApplicationName.TagPrefix);
                }

                // Same case-insensitive test as above. Here the two outcomes are the localized
                // Accept and Rejected tags.
                if (String.Compare(user.MarketingNotification, CALVERENCommon.DatabaseInterface.TableName.StaticTrue, true) == 0)
                {
                    MarketingNotificationLabel.Text = LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.Accept, ApplicationName.TagPrefix);                      
                }               
                else
                {
                    MarketingNotificationLabel.Text = LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.Rejected, ApplicationName.TagPrefix);
                }

                // The Privilege field, not a separate ticket flag, decides the Yes/No shown for
                // receiving support tickets.
                if (String.Compare(user.Privilege, CALVERENCommon.DatabaseInterface.TableName.StaticTrue, true) == 0)
                {
                    ReceiveSupportCustomerTickets.Text = LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.Yes, ApplicationName.TagPrefix);
                }
                else
                {
                    ReceiveSupportCustomerTickets.Text = LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.No, ApplicationName.TagPrefix);
                }
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.UpdateView ", err);
            }
        }

        /// <summary>
        /// Opens the PDF user guide for the current language: the data directory, then TextFiles,
        /// then the guide file name with the language code appended. For language "en" the name
        /// ends in "_guide_en.pdf". The file opens through a process start on the document path. If
        /// that throws, for a missing file or no handler, the error goes to the console and a
        /// localized "can't find help file" error plus a divider goes to the system message area.
        /// </summary>
        private void EditAccountLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The data folder is concatenated directly with the sub-path, so it is expected to
                // end with a path separator.
                string dataDirectory = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref dataDirectory);
                string helpfile = dataDirectory + "TextFiles\\CalveRen_ecert_uitgifte_software_user_guide_" + CALVERENCommon.LanguageData.LanguageData.Instance.CurrentLanguage + ".pdf";
                Process MRXhelp = new Process();
                MRXhelp.StartInfo.FileName = helpfile;
                MRXhelp.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("EditAccountLinkLabel_LinkClicked {0}", ex.Message);

                string tag = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName(CALVERENLanguageTags.CantFindHelpFile, CALVERENCommon.LanguageData.ApplicationName.General);
                SystemMessageData.SytemMessageData.Instance.Text(tag, SystemMessageData.SytemMessageData.Message.Error);
                SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Error);
            }
        }

        /// <summary>
        /// Opens the account-details dialog only when the build is not the employer build and the
        /// edition is not the viewer edition. Passing UpdateUserEvent makes the dialog's saved
        /// changes come back through this control.
        /// </summary>
        private void EditAccountLinkLabel_LinkClicked2(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.EmployerBuild != CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.CurrentBuild &&
                    CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.ViewerEdition != CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.CurrentEdition)
                {
                    ValtaVan.UserDetailsForm.UserDetailsForm editAccountForm = new ValtaVan.UserDetailsForm.UserDetailsForm();
                    editAccountForm.SetUpdateUserEvent(UpdateUserEvent);
                    editAccountForm.ShowDialog();
                }
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.EditAccountLinkLabel_LinkClicked ", err);
            }
        }

        /// <summary>
        /// Runs when the details dialog reports an updated user. It passes the update outward
        /// first, then redraws the labels from e.mUser, so the view refreshes even when no outside
        /// handler exists.
        /// </summary>
        public void UpdateUserEvent(object source, UserEventArgs e)
        {
            try
            {
                // mUpdateUserEvent is set only by SetEvents, so until that call the forward to
                // OnUpdateUser is skipped.
                if (mUpdateUserEvent)
                {
                    OnUpdateUser(source, e);
                }

                UpdateView(e.mUser);
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.UpdateUserEvent ", err);
            }
        }

        /// <summary>
        /// Subscribes the caller's handlers to this control's update and delete events. Calling it
        /// twice adds each handler twice, and then each one fires twice per event.
        /// </summary>
        public void SetEvents(UpdateUserEventHandler updateUserEvent, DeleteAccountEventHandler deleteAccountEvent)
        {
            try
            {
                mUpdateUserEvent = true;
                OnUpdateUser += updateUserEvent.Invoke;
                OnDeleteAccount += deleteAccountEvent.Invoke;
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.SetEvents ", err);
            }
        }

        /// <summary>
        /// Shows two localized confirmation messages separated by a blank line. Only a Yes answer
        /// raises OnDeleteAccount; the actual deletion is left to whoever subscribed through
        /// SetEvents.
        /// </summary>
        private void DeleteAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string message = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("delete_confirmation_message1", CALVERENCommon.LanguageData.ApplicationName.General);
                string message2 = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("delete_confirmation_message2", CALVERENCommon.LanguageData.ApplicationName.General);
                string title = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("delete_confirmation_title", CALVERENCommon.LanguageData.ApplicationName.General);
                if (MessageBox.Show(message + Environment.NewLine + Environment.NewLine + message2, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    OnDeleteAccount(this, new EventArgs());
                }
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.DeleteAccount_LinkClicked ", err);
            }
        }

        /// <summary>
        /// Holding the mouse down over the toggle shows the stored password in plain text.
        /// </summary>
        private void ShowPasswordToggle_OnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                PasswordLabel.Text = mPassword;
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.ShowPasswordToggle_OnMouseDown ", err);
            }
        }

        /// <summary>
        /// Releasing the mouse puts the mask text back.
        /// </summary>
        private void ShowPasswordToggle_OnMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                PasswordLabel.Text = mBullText;
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.ShowPasswordToggle_OnMouseUp ", err);
            }
        }

        /// <summary>
        /// Polls the server for the user's message records and adds any message not yet in the
        /// list. System.Timers raises Elapsed on a worker thread unless a synchronizing object is
        /// set, so every list-view access below goes through Invoke.
        /// </summary>
        private void MessageTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // While the message-list read thread runs, this tick is skipped so the two don't
                // both add items. The return sits inside try, so finally still sets the timer
                // enabled.
                if (MessageListReadThreadIsAlive())
                {
                    return;
                }

                // Disabling the timer stops another tick from starting while this poll is still
                // working. The finally block turns it back on even after an exception.
                timerMessage.Enabled = false;

                User user = new User();
                user.ReadFromRegistry();
                user.GetUserRecord();
                // The recover flag is cleared before the scan. It becomes true again only if at
                // least one row sits in the Deleted folder.
                ValtaVan.CALVERENData.MessageListData.Instance.FilesToRecover = false;

                DataTable table = new DataTable();
                table.TableName = "UserMessages";
                string error = string.Empty;
                // Column 0 is the record id, column 1 the message id and column 3 the folder name;
                // the loop reads each of these.
                CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.GetAllMessageToRecordsForUser(user.UserName, ref table, ref error);

                DateFormat dateFormat = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDateFormat();

                foreach (DataRow row in table.Rows)
                {
                    // Deleted messages are never listed. They only mark that there are files to
                    // recover.
                    if (string.Compare(row[3].ToString(), CALVERENCommon.Folder.Instance.Deleted) == 0)
                    {
                        ValtaVan.CALVERENData.MessageListData.Instance.FilesToRecover = true;
                    }
                    else
                    {
                        int messageId = System.Convert.ToInt32(row[1]);
                        bool found = false;

                        // MessageInList touches the list view, so it runs on the UI thread. Invoke
                        // waits for the delegate, so the captured found flag is set before it is
                        // tested.
                        this.Invoke(new MethodInvoker(delegate()
                        {
                            found = MessageInList(messageId);
                        }));

                        if (!found)
                        {
                            string to = string.Empty;
                            string from = string.Empty;
                            int day = 0;
                            int month = 0;
                            int year = 0;
                            int hour = 0;
                            int minute = 0;
                            int second = 0;
                            string subject = string.Empty;
                            string body = string.Empty;

                            // One extra web-service call per new message fetches the sender,
                            // subject, timestamp parts and body.
                            CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.GetMessageRecordForID(messageId, ref to, ref from, ref day, ref month, ref year, ref hour, ref minute, ref second, ref subject, ref body, ref error);

                            ListViewItem item = new ListViewItem(string.Empty);
                            item.SubItems.Add(from);
                            item.SubItems.Add(subject);

                            CALVERENCommon.CommonData.Date date = new CALVERENCommon.CommonData.Date((byte)day, (byte)month, (short)year);
                            string dateText = date.ConvertDateToString(dateFormat);
                            // Each time part is zero-padded to two digits, so hour 9, minute 5,
                            // second 0 gives "09:05:00".
                            string timeText = string.Format("{0}:{1}:{2}", hour.ToString("00"), minute.ToString("00"), second.ToString("00"));
                            item.SubItems.Add(dateText + " " + timeText);

                            // Inbox rows get image 1 in black. All other folders get image 0 in
                            // green, the same pair the read and unread menu handlers use.
                            if (string.Compare(row[3].ToString(), CALVERENCommon.Folder.Instance.Inbox) == 0)
                            {
                                item.ImageIndex = 1;
                                item.ForeColor = Color.Black;
                            }
                            else
                            {
                                item.ImageIndex = 0;
                                item.ForeColor = Color.FromArgb(63, 156, 53);
                            }

                            // The order of these sub-items is a contract: ViewEmail and
                            // DeleteSelected_Click read folder, record id, message id and body at
                            // indexes 4, 5, 6 and 7.
                            item.SubItems.Add(row[3].ToString());
                            item.SubItems.Add(row[0].ToString());
                            item.SubItems.Add(row[1].ToString());
                            item.SubItems.Add(body);

                            this.Invoke(new MethodInvoker(delegate()
                            {
                                MessagesListView.Items.Add(item);
                            }));
                        }
                    }
                }

                UpdateMessageCount();

                // The counts and the final view refresh both run on the UI thread, after all new
                // items have been added.
                this.Invoke(new MethodInvoker(RefreshMessagesView));

                table.Clear();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.MessageTimer_Elapsed ", err);
            }
            finally
            {
                timerMessage.Enabled = true;
            }
        }

        private void UpdateMessageCount()
        {
            try
            {
                // Invoke blocks until the count labels are updated, so the method can be called
                // from the timer thread.
                this.Invoke(new MethodInvoker(UpdateMessageCountLabels));
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.UpdateMessageCount ", err);
            }
        }

        private void UserAccountForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both events are reset before the read thread starts, so any wait on them does not see a
        /// signal left from an earlier run. ShowDialog then blocks this caller until the progress
        /// form closes.
        /// </summary>
        private void StartMessageThread(User user)
        {
            try
            {
                mStopThreadEvent.Reset();
                mThreadDoneEvent.Reset();
                mMessageThread = new System.Threading.Thread(new System.Threading.ThreadStart(StartMessageListReadThread));
                mMessageThread.Name = "MessageThread";
                mMessageThread.Start();
                mProgressForm.ShowDialog();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.StartMessageThread ", err);
            }
        }

        private void MessagesListView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                ViewEmail();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.MessagesListView_DoubleClick ", err);
            }
        }

        private void MessagesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Single-item actions, view and the one-item delete button, need exactly one
                // selection. The bulk delete buttons need at least one.
                buttonUserInboxDelete.Enabled = (MessagesListView.SelectedItems.Count == 1);
                DeleteSelectedButton.Enabled = (MessagesListView.SelectedItems.Count > 0);
                DeleteAllButton.Enabled = (MessagesListView.SelectedItems.Count > 0);
                ViewEmailButton.Enabled = (MessagesListView.SelectedItems.Count == 1);
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.MessagesListView_SelectedIndexChanged ", err);
            }
        }

        private void ViewEmailButton_Click(object sender, EventArgs e)
        {
            try
            {
                ViewEmail();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.ViewEmailButton_Click ", err);
            }
        }

        /// <summary>
        /// Opens only the first selected message, because of the break, and builds the reader from
        /// sub-items 1 to 7. Non-numeric ids at indexes 5 or 6 make Convert throw, and that is
        /// logged. The list is refreshed before the dialog opens. The callbacks let the dialog
        /// trigger a refresh, a support request, an address-replace event or a service request. The
        /// selection is cleared after the dialog closes.
        /// </summary>
        private void ViewEmail()
        {
            try
            {
                foreach (ListViewItem item in MessagesListView.SelectedItems)
                {
                    User user = new User();
                    user.ReadFromRegistry();

                    ValtaVan.ReadMessageForm.ReadMessageForm readMessageForm = new ValtaVan.ReadMessageForm.ReadMessageForm(user.UserName, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text, item.SubItems[4].Text, System.Convert.ToInt32(item.SubItems[5].Text), System.Convert.ToInt32(item.SubItems[6].Text), item.SubItems[7].Text);
                    RefreshUserMessagesClick(this, new EventArgs());
                    readMessageForm.SetCallbacks(RefreshUserMessagesClick, CustomerSupportRequest_Click, ReplaceEmailAddrssEvent, ServiceRequestLabel_Click);
                    readMessageForm.ShowDialog();

                    break;
                }

                MessagesListView.SelectedItems.Clear();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.ViewEmail ", err);
            }
        }

        private void WriteMessageForm_Click(object sender, EventArgs e)
        {
            try
            {
                ValtaVan.WriteMessageForm.WriteMessageForm writeMessageForm = new ValtaVan.WriteMessageForm.WriteMessageForm();
                writeMessageForm.ShowDialog();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.WriteMessageForm_Click ", err);
            }
        }

        private void ServiceRequestLabel_Click(object sender, EventArgs e)
        {
            try
            {
                // This test is the exact complement of the one in
                // EditAccountLinkLabel_LinkClicked2. Employer builds and viewer editions simply
                // return without opening the dialog.
                if (CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.EmployerBuild == CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.CurrentBuild ||
                    CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.ViewerEdition == CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.CurrentEdition)
                {
                    return;
                }
                ValtaVan.ServiceRequestForm.ServiceRequestForm serviceRequestForm = new ValtaVan.ServiceRequestForm.ServiceRequestForm();
                serviceRequestForm.ShowDialog();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.ServiceRequestLabel_Click ", err);
            }
        }

        private void CustomerSupportRequest_Click(object sender, EventArgs e)
        {
            try
            {
                // Same build and edition gate as the service request. Either condition suppresses
                // the support dialog.
                if (CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.EmployerBuild == CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.CurrentBuild ||
                    CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.ViewerEdition == CALVERENCommon.ApplicationBuildType.ApplicationBuildType.Instance.CurrentEdition)
                {
                    return;
                }
                CustomerSupportForm.CustomerSupportForm customerSupportForm = new CustomerSupportForm.CustomerSupportForm();
                customerSupportForm.ShowDialog();
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.CustomerSupportRequest_Click ", err);
            }
        }

        /// <summary>
        /// Scans the folder sub-item of every selected message. A Sent message enables deleting
        /// from the folder, and any other folder enables deleting all received messages. With no
        /// selection, both stay disabled; with a mixed selection, both are enabled.
        /// </summary>
        private void DeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                bool sentItems = false;
                bool recievedItems = false;

                foreach (ListViewItem item in MessagesListView.SelectedItems)
                {
                    string folder = item.SubItems[4].Text;

                    if (string.Compare(folder, CALVERENCommon.Folder.Instance.Sent) == 0)
                    {
                        sentItems = true;
                    }
                    else
                    {
                        recievedItems = true;
                    }
                }

                DeleteAllFolderMessages.Enabled = recievedItems;
                DeleteEmailFromFolder.Enabled = sentItems;
            }
            catch (Exception err)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm.DeleteSelected_Click ", err);
            }
        }
    }
}
