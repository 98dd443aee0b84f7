/*
 * Handles the context-menu and menu actions for the message list and the extended-warranty list.
 * For messages these are marking read or unread, deleting, printing, recovering deleted messages
 * and column sorting; for warranty records they are adding, viewing and deleting. Each per-message
 * action reads the record id and message id from sub-items 5 and 6 and passes a status word to the
 * web service's EditMessageToRecord, then calls RefreshUserMessages. Printing writes the message
 * text to a file in the data folder and opens prReader on it. The page handler pulls lines from
 * prReader until the document is done, and PrintFile then closes it. Warranty registration runs on
 * its own thread, reset through prConnectDoneEvent and prEndEvent, behind a modal please-wait
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using ValtaVan.CALVERENConfigurationData;
using System.IO;
using System.Windows.Forms;
using ValtaVan.PleaseWaitForm;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CommonData;
using System.Drawing.Printing;
using ValtaVan.Event;

namespace ValtaVan.UserAccountForm
{
    public partial class UserAccountForm : UserControl
    {
        /// <summary>
        /// Holds the sort column and direction. UserMessagesListColumnClick changes it before each
        /// MessagesListView.Sort call.
        /// </summary>
        private ListViewMsgComparer oMsgComparer;
        /// <summary>
        /// The print font; it sets both the line height and the drawn text in
        /// PrintDocumentPrintPage.
        /// </summary>
        private Font prFont;
        /// <summary>
        /// Open only between PrintFile creating it and closing it. PrintDocumentPrintPage reads
        /// lines from it during Print, so it must not be closed before printing finishes.
        /// </summary>
        private StreamReader prReader;

        /// <summary>
        /// The registration worker thread. A new Thread is created on every RegisterEvent call.
        /// </summary>
        private Thread prThread = null;
        /// <summary>
        /// Both events are reset before each worker start so an old signal cannot carry over.
        /// </summary>
        private ManualResetEvent prEndEvent = null;
        private ManualResetEvent prConnectDoneEvent = null;

        /// <summary>
        /// Shown modally by RegisterEvent; the caller stays blocked until it closes.
        /// </summary>
        PleaseWaitForm.PleaseWaitForm prPleaseWaitForm;


        #region GUI Components

        /// <summary>
        /// Messages list; its sub-item positions 1 to 7 are read by the print, mark and delete
        /// handlers.
        /// </summary>
        private ListView MessagesListView;
        /// <summary>
        /// Extended-warranty rows: region in the main text, start date, end date, network id and
        /// network guid in sub-items 1 to 4.
        /// </summary>
        private ListView ExtWarListView;
        /// <summary>
        /// Enabled only when at least one selected message is not marked "Read".
        /// </summary>
        private ToolStripMenuItem prReadToolStripMenuItem;
        /// <summary>
        /// Enabled only when at least one selected message is marked "Read".
        /// </summary>
        private ToolStripMenuItem prUnreadToolStripMenuItem;
        private ToolStripMenuItem prDeleteToolStripMenuItem;
        private ToolStripMenuItem prPrintToolStripMenuItem;
        private ToolStripMenuItem prCopyToolStripMenuItem;

        /// <summary>
        /// Printed only after the print dialog returns OK. The page handler below draws its pages
        /// from prReader.
        /// </summary>
        private PrintDocument prPrintDocument;
        private PrintDialog prPrintDialog;

        #endregion GUI Components

        #region Event Handlers

        /// <summary>
        /// Method to handdle the ReadToolStripMenuItemClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void ReadToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                // Each selected row changes on screen before the server call: status text "Read",
                // image 0 and green, the style the timer gives non-Inbox messages. A new User is
                // read from the registry for every row.
                foreach (ListViewItem listViewItem in this.MessagesListView.SelectedItems)
                {
                    User user = new User();
                    user.ReadFromRegistry();

                    listViewItem.SubItems[4].Text = "Read";
                    listViewItem.ImageIndex = 0;
                    listViewItem.ForeColor = Color.FromArgb(63, 156, 53);

                    // Sub-items 5 and 6 hold the record id and message id. Non-numeric text
                    // throws, which stops the loop, leaves later rows unchanged and skips the
                    // refresh.
                    int id = Convert.ToInt32(listViewItem.SubItems[5].Text);
                    int messageId = Convert.ToInt32(listViewItem.SubItems[6].Text);
                    string message = string.Empty;

                    CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.EditMessageToRecord(id, messageId, user.UserName, "Read", ref message);
                }

                RefreshUserMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.ReadToolStripMenuItemClick()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the UnreadToolStripMenuItemClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void UnreadToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem listViewItem in this.MessagesListView.SelectedItems)
                {
                    User user = new User();
                    user.ReadFromRegistry();

                    // Restores the unread look, image 1 in black, which matches what the timer
                    // gives Inbox messages.
                    listViewItem.SubItems[4].Text = "Unread";
                    listViewItem.ImageIndex = 1;
                    listViewItem.ForeColor = Color.Black;

                    int id = Convert.ToInt32(listViewItem.SubItems[5].Text);
                    int messageId = Convert.ToInt32(listViewItem.SubItems[6].Text);
                    string message = string.Empty;

                    CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.EditMessageToRecord(id, messageId, user.UserName, "Unread", ref message);
                }

                RefreshUserMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.UnreadToolStripMenuItemClick()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the DeleteToolStripMenuItemClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void DeleteToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem listViewItem in this.MessagesListView.SelectedItems)
                {
                    User user = new User();
                    user.ReadFromRegistry();

                    // The server record is marked "Delete" first; the row leaves the list only
                    // after that call returns.
                    int id = Convert.ToInt32(listViewItem.SubItems[5].Text);
                    int messageId = Convert.ToInt32(listViewItem.SubItems[6].Text);
                    string message = string.Empty;

                    CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.EditMessageToRecord(id, messageId, user.UserName, "Delete", ref message);
                    this.MessagesListView.Items.Remove(listViewItem);
                }

                // Clearing the selected indices keeps rows still selected out of later menu
                // actions.
                this.MessagesListView.SelectedIndices.Clear();
                RefreshUserMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.RefreshUserMessages()", exception);
            }
        }

        /// <summary>
        /// Builds the printable text from one row in four blocks separated by blank lines: sender,
        /// header, result and body. The header holds the registry user name, the date from sub-item
        /// 3 and the sender again from sub-item 1. The result block uses the subject from sub-item
        /// 2, and the body comes from sub-item 7. Any error is logged and an empty string is
        /// returned, so the caller then writes an empty file.
        /// </summary>
        private string GetMessageToPrint(ListViewItem lvi)
        {
            string messagesUp = String.Empty;

            try
            {
                User user = new User();
                user.ReadFromRegistry();

                string sentBy = string.Format("Sent by: {0}" + Environment.NewLine, lvi.SubItems[1].Text);
                string sentInfo = string.Format("[{0}]" + Environment.NewLine +
                                                "Sent On: {1}" + Environment.NewLine +
                                                "Generated By: {2}" + Environment.NewLine,
                                                user.UserName, lvi.SubItems[3].Text, lvi.SubItems[1].Text);
                string result = string.Format("Result Message: {0}" + Environment.NewLine, lvi.SubItems[2].Text);
                string message = string.Format("{0}", lvi.SubItems[7].Text);

                /// Connecting all the communication parts
                messagesUp = sentBy + Environment.NewLine +
                             sentInfo + Environment.NewLine +
                             result + Environment.NewLine +
                             message;
            }
            catch (Exception oExc)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.GetMessageToPrint()", oExc);
                messagesUp = String.Empty;
            }

            return messagesUp;
        }

        /// <summary>
        /// Print the file.
        /// </summary>
        private void PrintFile()
        {
            // Prints only the first selected message, because of the break. The message text is
            // written to a uniquely named file, and a reader on that file feeds the page handler.
            try
            {
                foreach (ListViewItem lvi in this.MessagesListView.SelectedItems)
                {
                    string dataFolder = string.Empty;
                    CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref dataFolder);
                    DateFormat dateFormat = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDateFormat();

                    // UTC to seconds.
                    DateTime utcString = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    // The whole-second count since the 1970 epoch only makes the file name differ
                    // between prints. For example, 1000000000 seconds gives
                    // MessageToPrint1000000000.txt.
                    ulong seconds = (ulong)(DateTime.Now - utcString).TotalSeconds;

                    string fileWithPath = dataFolder + "MessageToPrint" + seconds.ToString() + ".txt";
                    File.WriteAllText(fileWithPath, GetMessageToPrint(lvi));
                    this.prReader = new StreamReader(fileWithPath);
                    // With no printer installed, the file path goes to PrintToFile and no dialog
                    // appears. Otherwise nothing prints unless the dialog returns OK.
                    if (PrinterSettings.InstalledPrinters.Count == 0)
                    {
                        PrintToFile(fileWithPath);
                    }
                    else if (this.prPrintDialog.ShowDialog() == DialogResult.OK)
                    {
                        this.prPrintDocument.Print();
                    }
                    // The reader is closed after either branch, so Print must have finished
                    // reading before this point.
                    this.prReader.Close();
                    break;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.PrintFile()", ex);
            }
        }

        /// <summary>
        /// Method to handdle the PrintTootStripMenuItemClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void PrintTootStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                // Create File.
                PrintFile();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.PrintTootStripMenuItemClick()", exception);
            }
        }

        /// <summary>
        /// This event handler deals with the PrintPageEvent. Print the file.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void PrintDocumentPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                float linesPerPage = 0;
                float yPos = 0;
                float leftMargin = e.MarginBounds.Left;
                float topMargin = e.MarginBounds.Top;
                int count = 0;
                String line = string.Empty;

                // Lines per page is the margin height divided by the font's line height. For
                // example, 900 / 15 gives 60 lines.
                linesPerPage = e.MarginBounds.Height / this.prFont.GetHeight(e.Graphics);

                while (count < linesPerPage && ((line = this.prReader.ReadLine()) != null))
                {
                    yPos = topMargin + (count * this.prFont.GetHeight(e.Graphics));
                    e.Graphics.DrawString(line, this.prFont, Brushes.Black, leftMargin, yPos, new StringFormat());
                    count++;
                }
                // If the page filled up while lines remain, line still holds text and another
                // PrintPage call follows. Once ReadLine returns null, printing ends.
                e.HasMorePages = (line != null);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.PrintDocumentPrintPage()", ex);
            }
        }

        /// <summary>
        /// Method to handdle the RecoverDeletedMessagesClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void RecoverDeletedMessagesClick(object sender, System.EventArgs e)
        {
            try
            {
                // These lookups pass a section name then a tag name, a different argument pattern
                // from the calls in the handlers file.
                string messageTag = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("UserAccountForm", "RecoverMessagesMessage");
                string titleTag = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Common", "ConfirmationTitle");

                if (MessageBox.Show(messageTag, titleTag, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    User user = new User();
                    user.ReadFromRegistry();

                    string message = string.Empty;
                    // Restores the user's deleted messages on the server. StartMessageThread then
                    // reloads the list, blocking behind the progress dialog until it closes.
                    CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.RecoverMessageToRecordsForUser(user.UserName, ref message);

                    StartMessageThread(user);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.RecoverDeletedMessages()", ex);
            }
        }

        /// <summary>
        /// Method to handdle the RefreshUserMessagesClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void RefreshUserMessagesClick(object sender, System.EventArgs e)
        {
            try
            {
                RefreshUserMessages();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.RefreshUserMessages()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the MarkAsReadClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void MarkAsReadClick(object sender, System.EventArgs e)
        {
            try
            {
                // The button and the context menu share one handler, so both mark messages the
                // same way.
                ReadToolStripMenuItemClick(sender, e);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.MarkAsReadClick()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the MarkAsUnreadClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void MarkAsUnreadClick(object sender, System.EventArgs e)
        {
            try
            {
                UnreadToolStripMenuItemClick(sender, e);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.MarkAsUnreadClick()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the DeleteMessageClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void DeleteMessageClick(object sender, System.EventArgs e)
        {
            try
            {
                DeleteToolStripMenuItemClick(sender, e);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.DeleteMessageClick()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the PrintMessageClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void PrintMessageClick(object sender, System.EventArgs e)
        {
            try
            {
                PrintFile();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.PrintMessageClick()", exception);
            }
        }

        /// <summary>
        /// Method to handdle the ExtWarListSelectedIndexChange event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void ExtWarListSelectedIndexChange(object sender, CancelEventArgs e)
        {
            // Sets the context menu from the messages list selection. If two messages are
            // selected, one "Read" and one "Unread", both mark items are enabled. With nothing
            // selected, both are disabled.
            try
            {
                if (this.MessagesListView.SelectedItems.Count > 0)
                {
                    bool unreadSelectedMessage = false;
                    bool readSelectedMessage = false;

                    // Right click menu.
                    // Check if we have 'read' or 'unread' type messages.
                    foreach (ListViewItem lvi in this.MessagesListView.SelectedItems)
                    {
                        // Any text other than exactly "Read", including a folder name, counts as
                        // unread here.
                        string text = lvi.SubItems[4].Text;
                        if (String.Compare(text, "Read") == 0)
                        {
                            // we have 'read' type messages
                            readSelectedMessage = true;
                        }
                        else
                        {
                            // we have 'unread' type messages
                            unreadSelectedMessage = true;
                        }
                    }
                    this.prUnreadToolStripMenuItem.Enabled = readSelectedMessage;
                    this.prReadToolStripMenuItem.Enabled = unreadSelectedMessage;
                }
                else
                {
                    this.prUnreadToolStripMenuItem.Enabled = false;
                    this.prReadToolStripMenuItem.Enabled = false;
                }

                // Delete and copy need exactly one selected message; print needs at least one.
                this.prDeleteToolStripMenuItem.Enabled = (this.MessagesListView.SelectedItems.Count == 1);
                this.prPrintToolStripMenuItem.Enabled = (this.MessagesListView.SelectedItems.Count > 0);
                this.prCopyToolStripMenuItem.Enabled = (this.MessagesListView.SelectedItems.Count == 1);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.ExtWarListSelectedIndexChange()", exception);
            }
        }

        /// <summary>
        /// Event handler.  Called by UserMessagesList for Column click events.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void UserMessagesListColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted
            if (e.Column == this.oMsgComparer.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (this.oMsgComparer.Order == SortOrder.Ascending)
                {
                    this.oMsgComparer.Order = SortOrder.Descending;
                }
                else
                {
                    this.oMsgComparer.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Sort the clicked column ascending
                this.oMsgComparer.SortColumn = e.Column;
                this.oMsgComparer.Order = SortOrder.Ascending;
            }

            // Perfom the sort with these new sort options.
            this.MessagesListView.Sort();
        }

        /// <summary>
        /// Method to handdle the RegisterEquipment Add Extended Warranty Record Register Event - Event.
        /// </summary>
        /// <param name="user">The user who registered in the system.</param>
        private void RegisterEvent(User user)
        {
            try
            {
                // Start the register thread that runs through the data. 
                this.prConnectDoneEvent.Reset();
                this.prEndEvent.Reset();
                this.prThread = new Thread(new ThreadStart(this.StartExWarrantyListReadThread));
                this.prThread.Name = "UserAccountForm_StartingOperation";
                this.prThread.Start();

                // Show the please wait form. 
                this.prPleaseWaitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.RegisterEvent()", ex);
            }
        }

        /// <summary>
        /// Method to handdle the AddExtendedWarrantyRecordClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void AddExtendedWarrantyRecordClick(object sender, System.EventArgs e)
        {
            try
            {
                RegistrationForm.RegistrationForm newRegForm = new RegistrationForm.RegistrationForm();
                // A networks unit manager gets the connected unit filled in from the connected
                // device's serial number, with the box locked. Every other level can edit the box.
                if (ConfigurationData.Instance.CurrentUserLevel == UserLevel.UserLevelEnum.NetworksUnitManager)
                {
                    // Only a Network Assembly User can only register a replacement device for a connect replay box they have connected to.
                    newRegForm.ConnectedUnit = ConfigurationData.Instance.ConnectReplayEmit.SerialNumber;
                    newRegForm.EnableConnectedUnitTextBox(false);
                }
                else
                {
                    newRegForm.EnableConnectedUnitTextBox(true);
                }
                // Registration completes through RegisterForExtendedWarrant_Event once the user
                // submits the form.
                newRegForm.SetRegisterEvent(new RegisterEventHandler(this.RegisterForExtendedWarrant_Event));

                newRegForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.AddExtendedWarrantyRecordClick()", ex);
            }
        }

        /// <summary>
        /// Event handler.  Called by DeleteExtendedWarrantyListClick for Column Selection.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void DeleteExtendedWarrantyListClick(object sender, System.EventArgs e)
        {
            try
            {
                string message = string.Empty;

                // Exactly one selected row uses the singular confirmation text. Zero or two or
                // more use the plural one.
                if (this.ExtWarListView.SelectedItems.Count == 1)
                {
                    message = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("UserAccountForm", "DeleteExtWarRecMessage");
                }
                else
                {
                    message = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("UserAccountForm", "DeleteExtWarRecMessages");
                }

                string additionalMessage = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Common", "AdminDeleteMessage");
                string titleTag = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Common", "ConfirmationTitle");

                if (MessageBox.Show(message + System.Environment.NewLine + System.Environment.NewLine + additionalMessage, titleTag, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DateFormat dateFormat = CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDateFormat();

                    foreach (ListViewItem listViewItem in this.ExtWarListView.SelectedItems)
                    {
                        // Get Region, Network & Start/End Dates.
                        string sRegion = listViewItem.Text;
                        // Dates are converted from the user's display format to year-month-day
                        // before they are sent. Region, dates, network id and guid together
                        // identify the server record.
                        string startDate = Date.ConvertStringDateFormat(listViewItem.SubItems[1].Text, dateFormat, DateFormat.YearMonthDay);
                        string endDate = Date.ConvertStringDateFormat(listViewItem.SubItems[2].Text, dateFormat, DateFormat.YearMonthDay);

                        // Get Network.
                        string exceptionString = string.Empty;
                        int nNetworkID = Convert.ToInt32(listViewItem.SubItems[3].Text);
                        string networkGuid = listViewItem.SubItems[4].Text;

                        // Any error text from the server is returned in exceptionString. The row
                        // is removed below regardless.
                        CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.DeleteExtendedWarrantyRecord(nNetworkID, networkGuid, sRegion, startDate, endDate, ref exceptionString);

                        this.ExtWarListView.Items.Remove(listViewItem);
                        this.ExtWarListView.SelectedIndices.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.DeleteExtendedWarrantyListClick()", ex);
            }
        }

        /// <summary>
        /// Method to handdle the ViewExtendedWarrantyRecordClick event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void ViewExtendedWarrantyRecordClick(object sender, System.EventArgs e)
        {
            try
            {
                ExtendedWarrantyInformationForm.ExtendedWarrantyInformationForm newExtWarForm = new ExtendedWarrantyInformationForm.ExtendedWarrantyInformationForm();

                // Opens the warranty information dialog with no selection or data passed in.
                newExtWarForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in UserAccountForm.ViewExtendedWarrantyRecordClick()", ex);
            }
        }
        #endregion Event Handlers
    }
}
