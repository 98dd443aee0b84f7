/*
 * A Windows Forms user control that shows the signed-in user's account panel across three tabs:
 * account details, messages and frequency reports. SetLanguages fills every caption and tooltip
 * from LanguageData, with English text as the fallback for each key. Open reads the configuration,
 * builds a User, fills the account details, counts read and unread messages from the web service
 * and starts timerMessage; Close stops that timer again. DateTimeEvent rewrites the dates already
 * shown in the message, frequency-report and warranty lists when the time zone or date format changes.
 * Switching tabs reloads only the data for the selected tab, and every public method logs its
 * exceptions instead of letting them reach the caller.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon.CommonData;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.Utilities;
using System.Data;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.Constants;
using ValtaVan.Event;
using System.Drawing;

namespace ValtaVan.UserAccountForm
{
    public partial class UserAccountForm : UserControl
    {
        /// <summary>
        /// Set all the text for the child controls in the current language
        /// </summary>        
        public void SetLanguages(object sender, EventArgs e)
        {
            // The captions are set one after another, so an exception partway through leaves the
            // earlier controls translated and the later ones with their previous text.
            try
            {
                // The fallback text starts with a newline, so when no translation exists the
                // caption begins on the label's second line.
                labelUserName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelUserName", "\nUser Name:");
                labelEmailAddress.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelEmailAddress", "Email Address:");
                labelFirstName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelFirstName", "First Name:");
                labelLastName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelLastName", "Last Name:");
                labelTelephone.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelTelephone", "Telephone:");
                labelCell.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelCell", "Cell:");
                labelWeb.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelWeb", "Web:");
                labelAdditionalInfo.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelAdditionalInfo", "Additional Info:");
                labelTimeZone.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelTimeZone", "Time Zone:");
                tabPageAccountInformation.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_tabPageAccountInformation", "Account Information");
                tabPageViewAllMessages.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_tabPageViewAllMessages", "View All Messages");
                tabPageFrequencyReports.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_tabPageFrequencyReports", "Frequency Reports");
                columnHeaderFrequencies.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderFrequencies", "Associated Frequencies");
                columnHeaderLocations.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderLocations", "Associated Locations");
                linkLabelChangePassword.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_linkLabelChangePassword", "Change");
                // One ToolTip component holds the tips for several controls; a second SetToolTip
                // call for the same control replaces that control's earlier tip text.
                mTipAdministrator.SetToolTip(linkLabelChangePassword, LanguageData.Instance.GetTagFromName("UserAccountForm_mTipChangePassword", "Change Password"));
                // Only the prefix is set here; Open appends the counts to this same prefix, so
                // running SetLanguages after Open shows just the prefix until Open runs again.
                labelInbox.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelInbox", "Inbox (total: ");
                columnHeaderSubjected.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderSubjected", "Subject");
                columnHeaderSent.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderSent", "Sent");
                columnHeaderFrom.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderFrom", "From");
                columnHeaderMessage.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderMessage", "Message");
                columnHeaderNumber.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderNumber", "Number");
                columnHeaderGroupName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderGroupName", "Group");
                columnHeaderName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderName", "Name");
                columnHeaderFirstName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderFirstName", "First Name");
                columnHeaderLastName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderLastName", "Last Name");
                columnHeaderRole.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderRole", "Role");
                columnHeaderOrganization.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderOrganization", "Organization");

                // Tooltip texts
                columnHeaderSubjected.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextViewUserAC", "View Details");
                columnHeaderFrom.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextDeleteUserAC", "Delete");
                columnHeaderMessage.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextSendEmailUserAC", "Send Message");
                columnHeaderNumber.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextResetPasswordUserAC", "Reset Password");
                columnHeaderName.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextManageModuleAccess", "Manage Module Access");
                columnHeaderFirstName.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextReactivateAccessAccount", "Re-activate Access Account");
                columnHeaderLastName.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextResendActivationEmailAccessAccount", "Resend Account Activation Email");
                columnHeaderRole.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextResetPasswordAccessAccount", "Reset Password And Email Reset Link");
                columnHeaderOrganization.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextSetExpirationAccessAccount", "Set Expiration");
                columnHeaderCaseNumber.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderCaseNumber", "Case #");
                columnHeaderCaseName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderCaseName", "Case Name");
                columnHeaderLicenseeName.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderLicenseeName", "Licensee Name");
                columnHeaderFrequency.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderFrequency", "Frequency");
                labelUserCasesJustStarted.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelUserCasesJustStarted", "Cases you started");
                labelUserCasesAssociated.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelUserCasesAssociated", "Cases associated to you");
                labelUserCasesManagedForOthers.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelUserCasesManagedForOthers", "Cases managed for others");
                labelUserCasesManagedByOthers.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelUserCasesManagedByOthers", "Cases being managed by others");
                columnHeaderFeature.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderFeature", "Feature");
                columnHeaderEnabled.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderEnabled", "Enabled");
                columnHeaderactivationStatus.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderactivationStatus", "Activation Status");
                columnHeaderAccessLevel.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_columnHeaderAccessLevel", "Access Level");
                columnHeaderEnabled.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextEnabled", "Enabled");
                columnHeaderactivationStatus.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextActivationStatus", "Activation Status");
                columnHeaderAccessLevel.ToolTipText = LanguageData.Instance.GetTagFromName("UserAccountForm_ToolTipTextAccessLevel", "Access Level");
                buttonUserInboxEmail.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_buttonUserInboxEmail", "Email");
                buttonUserInboxDelete.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_buttonUserInboxDelete", "Delete");
                buttonUserInboxArchive.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_buttonUserInboxArchive", "Archive");
            }
            catch(Exception error)
            {
                // Errors are logged with an empty message and not rethrown, so callers never learn
                // that translation failed.
                ExceptionLog.Instance.Write("", error);
            }
        }

        /// <summary>
        /// Refresh control.
        /// </summary>        
        /// <param name="user"> user detail </param>
        public void Refresh(User user)
        {
            // Refresh only delegates to RefreshCorporateInformation; any exception from it is
            // logged and swallowed.
            try
            {
                UpdateView(user);
            }
            catch (Exception error)
            {
                ExceptionLog.Instance.Write("", error);
            }
        }

        /// <summary>
        /// Open the control
        /// </summary>        
        public void Open()
        {
            try
            {
                // The configuration is read before the User is built and before the web service
                // call, so both run after this step.
                global::CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadConfigFile();

                // A new User is built on every Open and filled by two calls in this order before
                // its UserName is used below.
                User user = new User();
                user.ReadFromRegistry();
                user.GetUserRecord();

                UpdateView(user);
                RegisterEvent(user);
                MessagesListView.Items.Clear();

                DataTable allMessages = new DataTable();
                allMessages.TableName = "AllMessages";
                string sErrorDescription = string.Empty;
                // The web service fills allMessages and sErrorDescription through ref parameters;
                // the loop below reads only the rows of the filled table.
                int nMessageCount = WebServiceInterface.Instance.GetAllMessageToRecordsForUser(
                    user.UserName,
                    ref allMessages,
                    ref sErrorDescription);

                int unreadMessageCount = 0;
                int readMessageCount = 0;
                // Column 3 holds the message status, compared as a whole string with
                // case-sensitive string.Compare; a row matching neither status counts toward
                // neither total. Example: 2 READ rows, 2 NOT_READ rows and 1 other row give 2
                // unread of 4 messages.
                foreach (DataRow myMessageRow in allMessages.Rows)
                {
                    if (string.Compare(myMessageRow[3].ToString(), Constants.MessageStatus.READ) == 0)
                    {
                        readMessageCount++;
                    }
                    else if (string.Compare(myMessageRow[3].ToString(), Constants.MessageStatus.NOT_READ) == 0)
                    {
                        unreadMessageCount++;
                    }
                }
                // The rows are dropped once counted; only the two totals are kept.
                allMessages.Clear();

                // The closing parenthesis pairs with the "(total: " in the caption prefix, for
                // example "Inbox (total: 2 unread of 4 messages)". The words in this format string
                // stay in English whatever the language.
                String sInbox = String.Format(
                    "{0} unread of {1} messages)",
                    unreadMessageCount,
                    unreadMessageCount + readMessageCount);
                labelInbox.Text = LanguageData.Instance.GetTagFromName("UserAccountForm_labelInbox", "Inbox (total: ") + sInbox;
                // The timer is started only after the inbox caption is set; Close is the matching
                // call that stops it.
                this.timerMessage.Start();
            }
            catch (Exception error)
            {
                ExceptionLog.Instance.Write("", error);
            }
        }

        /// <summary>
        /// Close the control
        /// </summary>        
        public void Close()
        {
            try
            {
                // Stops the timer started in Open, so Close is meant to follow Open.
                timerMessage.Stop();
            }
            catch (Exception error)
            {
                ExceptionLog.Instance.Write("", error);
            }
        }

        /// <summary>
        /// Handle event when change date and time.
        /// </summary>        
        /// <param name="source"> object that raise the event </param>
        /// <param name="e"> date and time argment</param>
        public void DateTimeEvent(object source, DateTimeEventArgs e)
        {
            try
            {
                // Both zones come from strings carried by the event, so a conversion needs the
                // zone that was in force before the change as well as the new one.
                TimeZoneInfo oldTimeZone = Utilities.GetTimeZoneFromString(e.mOldTimeZone);
                TimeZoneInfo newTimeZone = Utilities.GetTimeZoneFromString(e.mNewTimeZone);

                foreach (ListViewItem item in this.MessagesListView.Items)
                {
                    // Column 3 of each message row must hold a date and a time separated by a
                    // space. Without a space, dateTimes[1] throws, and the outer catch ends the
                    // loop for all remaining rows.
                    string dateTimeString = item.SubItems[3].Text;
                    string[] dateTimes = dateTimeString.Split(' ');
                    Date oldDate = new Date();
                    Time oldTime = new Time();
                    // The stored date is parsed with the old format, because the text on screen
                    // was written with that format.
                    oldDate.ConvertStringToDate(dateTimes[0], e.mOldFormat);
                    oldTime.ConvertStringToTime(dateTimes[1]);
                    Date newDate = new Date();
                    Time newTime = new Time();
                    // ConvertTimeZone writes its results into newDate and newTime through the ref
                    // parameters; the cell is rebuilt from both.
                    Utilities.ConvertTimeZone(
                        oldDate,
                        oldTime,
                        oldTimeZone,
                        newTimeZone,
                        ref newDate,
                        ref newTime);
                    // The converted date in the new format is joined to the converted time with a
                    // space, as the list writes it.
                    item.SubItems[3].Text = newDate.ConvertDateToString(e.mNewFormat) + " " + newTime.AsString();
                }

                // Columns 1 and 2 of a frequency report hold the start and end dates. Only their
                // format is changed; no time-zone conversion is applied to them.
                foreach (ListViewItem item in this.listViewFrequencyReport.Items)
                {
                    string startDate = item.SubItems[1].Text;
                    item.SubItems[1].Text = Date.ConvertStringDateFormat(startDate, e.mOldFormat, e.mNewFormat);
                    string endDate = item.SubItems[2].Text;
                    item.SubItems[2].Text = Date.ConvertStringDateFormat(endDate, e.mOldFormat, e.mNewFormat);
                }

                // The extended-warranty list shows its purchase and registration dates the same way.
                foreach (ListViewItem item in this.ExtWarListView.Items)
                {
                    item.SubItems[1].Text = Date.ConvertStringDateFormat(item.SubItems[1].Text, e.mOldFormat, e.mNewFormat);
                    item.SubItems[2].Text = Date.ConvertStringDateFormat(item.SubItems[2].Text, e.mOldFormat, e.mNewFormat);
                }
            }
            catch (Exception error)
            {
                // Rows converted before an exception keep their new text while later rows keep the
                // old text, so the lists can be left in mixed formats.
                ExceptionLog.Instance.Write("", error);
            }
        }

        /// <summary>
        /// Runs when the selected tab changes. It builds a User from the registry each time and
        /// loads only the selected tab's data; an index other than 0, 1 or 2 does nothing.
        /// </summary>
        private void UserAccountTabChanged(object sender, EventArgs e)
        {
            try
            {
                User user = new User();
                user.ReadFromRegistry();

                switch(mAccountTabControl.SelectedIndex)
                {
                    case 0:
                        {
                            // Only the account tab fetches the full user record; the other tabs
                            // pass on the User as read from the registry.
                            user.GetUserRecord();
                            UpdateView(user);
                            break;
                        }
                    case 1:
                        {
                            // Each visit to the messages tab assigns a new regular 10-point
                            // Verdana font to fontRead.
                            this.fontRead = new System.Drawing.Font("Verdana", 10, FontStyle.Regular);
                            MessagesListView.SmallImageList = imageListMessageType;
                            // Clearing the selection and then calling the handler directly makes
                            // the handler run even when nothing was selected, in which case
                            // clearing alone would not raise the event.
                            MessagesListView.SelectedItems.Clear();
                            MessagesListView_SelectedIndexChanged(sender, e);
                            StartMessageThread(user);
                            break;
                        }
                    case 2:
                        {
                            // As with the message list, the selection handler is called directly
                            // so it runs for an empty selection before the reports are reloaded.
                            listViewFrequencyReport.SelectedItems.Clear();
                            ListViewFrequencyReport_SelectedIndexChanged(sender, e);
                            LoadFrequencyReport(user);
                            break;
                        }
                }
            }
            catch(Exception error)
            {
                ExceptionLog.Instance.Write("", error);
            }
        }

        private void buttonGroupList_Click(object sender, EventArgs e)
        {

        }
    }
}
