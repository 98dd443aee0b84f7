/*
 * Handles extended-warranty registration and the setup and completion of the two background list
 * reads. A registration request first passes SerialNumberIsValid and then a web-service check for
 * an existing registration. Only a new registration adds the record, mails the warranty
 * information and rereads the warranty list; if the user record loads, it also sends a summary
 * mail whose result error_Event reports. The SetUp methods, called from the constructor, create
 * each reader's pair of unsignalled events, its finished delegate and its wait form, and the Start
 * methods hand those events and this control to a new reader object. Each finished handler
 * rebuilds its list and then closes that reader's wait form.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using CALVERENCommon;
using CALVERENCommon.CommonData;
using CALVERENCommon.CALVERENConfigData;

using ExceptionLog = CALVERENCommon.ExceptionLog;
using WebServiceInterface = CALVERENCommon.WebServiceInterface;

using ValtaVan.Event;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENThread;
using ValtaVan.SystemMessageData;
using ValtaVan.PleaseWaitForm;


#endregion

namespace ValtaVan.UserAccountForm
{
	public partial class UserAccountForm : System.Windows.Forms.UserControl
    {
        #region Private methods

        /// <summary>
        /// The serial, purchase date and registration date arrive as text in the event args and are
        /// passed on unchanged.
        /// </summary>
        private void RegisterForExtendedWarrant_Event(object _source_, RegisterEventArgs _eventArgs_)
        {
            try
            {
                string sszSerialNumber = _eventArgs_.mszSerialNumber;
                string sszRegistrationDate = _eventArgs_.mszRegistrationDate;
                string sszPurchaseDate = _eventArgs_.mszPurchaseDate;

                // SerialNumberIsValid has already reported an invalid serial, so nothing else
                // happens in that case.
                if (SerialNumberIsValid(sszSerialNumber))
                {

                    User user = new User();
                    // The signed-in user comes from the registry, and its UserName keys both
                    // web-service calls.
                    user.ReadFromRegistry();

                    string sszErrorMessage = String.Empty;
                    bool bRegistrationExists = false;

                    // The flag starts false, so if the call leaves it unset the code goes on to
                    // add the record.
                    WebServiceInterface.WebServiceInterface.Instance.RegistrationExists(user.UserName, sszSerialNumber, ref bRegistrationExists, ref sszErrorMessage);

                    if (bRegistrationExists)
                    {
                        string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.RegisterExtendedWarrantyTitle");
                        string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.SerialNumberExistsMessage");

                        SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Text(sszMessage, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    }
                    else
                    {
                        // The record is added first, then the warranty mail is sent, then
                        // RegisterEvent rereads the warranty list; all three run whether or not
                        // the user record loads below.
                        WebServiceInterface.WebServiceInterface.Instance.AddExtendedWarrantyRecord(user.UserName, sszSerialNumber, sszPurchaseDate, sszRegistrationDate, ref sszErrorMessage);

                        SendExtendedWarrantyEmail(user);
                        RegisterEvent(user);

                        // The summary mail and the confirmation need the full user record; if it
                        // fails to load, neither is sent and no message says so.
                        if (user.GetUserRecord())
                        {

                            string sszSubject = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Email.RegisterExtendedWarrantyTitle");

                            // The body holds the user name and real name, then the postal lines,
                            // then the serial, purchase date and registration date, each as a
                            // localized label with a colon and tabs and the value on the next
                            // line.
                            string sszText = user.UserName + Environment.NewLine + Environment.NewLine +
                                             user.RealName + Environment.NewLine + Environment.NewLine +
                                             user.Company + Environment.NewLine +
                                             user.AddressLine1 + Environment.NewLine +
                                             user.AddressLine2 + Environment.NewLine +
                                             user.County + Environment.NewLine +
                                             user.Country + Environment.NewLine +
                                             user.PostCode + Environment.NewLine + Environment.NewLine +
                                             global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Data.Serial") + ":\t\t" + Environment.NewLine + sszSerialNumber + Environment.NewLine +
                                             global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Data.Purchased") + ":\t\t" + Environment.NewLine + sszPurchaseDate + Environment.NewLine +
                                             global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Data.Registered") + ":\t\t" + Environment.NewLine + sszRegistrationDate + Environment.NewLine;

                            // The outcome of this send is reported through error_Event.
                            SendRegistrationEmail(user, sszSubject, sszText);


                            string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Message.RegsiteredForExtendedWarrntyTitle");
                            SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Information);
                            SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                        }
                    }
                }
            }
            catch (Exception _eException)
            {
                // Any web-service or mail exception stops the sequence at that step and is only
                // logged.
                ExceptionLog.ExceptionLog.Instance.Write("Error While trying to Register for Extended Warrant", _eException);
            }
        }

        /// <summary>
        /// Accepts product-digits, where the product part may carry a -Pro suffix; every outcome,
        /// good or bad, also posts a system message.
        /// </summary>
        private bool SerialNumberIsValid(string _sszSerialNumber_)
        {
            bool bReturn = false;

            try
            {
                // Null or empty input is reported and rejected before any parsing.
                if (String.IsNullOrEmpty(_sszSerialNumber_))
                {
                    string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.RegisterExtendedWarrantyTitle");
                    string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.EnterSerialNumberMessage");

                    SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(sszMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

                    return false;
                }

                bool bDivider = false;
                bool bProductOk = false;
                bool bSerialOk = false;

                // The last dash splits the product from the serial, so dashes inside the product
                // part are allowed.
                int iDivider = _sszSerialNumber_.LastIndexOf('-');

                if (iDivider != -1)
                {
                    bDivider = true;

                    string sszBase = _sszSerialNumber_.Substring(0, iDivider);

                    string sszProduct = sszBase;

                    // The cut is made at the last -Pro, compared case-insensitively, wherever it
                    // sits; e.g. ABC-Pro-1234 has base ABC-Pro and product ABC.
                    if (sszBase.ToUpper().LastIndexOf("-Pro".ToUpper()) >= 0)
                    {
                        sszProduct = sszBase.Substring(0, sszBase.ToUpper().LastIndexOf("-Pro".ToUpper()));
                    }

                    foreach (ConfigData _cConfigData in global::CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigData)
                    {
                        // Products from the config data match regardless of case.
                        if (String.Compare(sszProduct.ToUpper(), _cConfigData.Product.ToUpper()) == 0)
                        {
                            bProductOk = true;

                            break;
                        }
                    }

                    // Bases listed here are accepted without a config entry; the compare uses the
                    // whole base, not the -Pro-stripped product, and is case-sensitive, so a
                    // lowercase c does not match here.
                    string[] szQXOptions = 
                    {
                        "B",
                        "C",
                        "CPlus",
                        "D",
                        "E",
                        "F",
                        "G"
                    };

                    foreach (string _sOption in szQXOptions)
                    {
                        if (String.Compare(sszBase, _sOption) == 0)
                        {
                            bProductOk = true;

                            break;
                        }
                    }

                    string sszSerial = _sszSerialNumber_.Substring(iDivider + 1);

                    // An empty part after the dash fails, e.g. ABC-.
                    bSerialOk = sszSerial.Length > 0;

                    // Only the characters 0 to 9 pass; a letter, space or sign fails the serial,
                    // e.g. ABC-12a4.
                    foreach (char _cCharacter in sszSerial)
                    {
                        if (_cCharacter < '0' || _cCharacter > '9')
                        {
                            bSerialOk = false;

                            break;
                        }
                    }
                }
                else
                {
                    bDivider = false;
                }

                // This parses as (bProductOk && bDivider) ? bSerialOk : false, so all three checks
                // must pass.
                bool bFound = bProductOk && bDivider ? bSerialOk : false;

                // Failures are reported in this order and only the first is shown; input without a
                // dash never sets bProductOk, so e.g. ABC1234 gets the invalid-product message.
                if (!bProductOk)
                {
                    string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.RegisterExtendedWarrantyTitle");
                    string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.InvalidProductMessage");

                    SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(sszMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
                else if (!bDivider)
                {
                    string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.RegisterExtendedWarrantyTitle");
                    string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.NoSerialNumberDividerMessage");

                    SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(sszMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
                else if (!bSerialOk)
                {
                    string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.RegisterExtendedWarrantyTitle");
                    string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.InvalidSerialNumberMessage");

                    SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(sszMessage, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
                else if (bFound)
                {
                    // A valid serial also posts an information message before the caller goes on
                    // to the web service.
                    string sszTitle = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Message.RegisterExtendedWarrantyTitle");
                    string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Message.SerialNumberIsOkMessage");

                    SytemMessageData.Instance.Text(sszTitle, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }

                // An exception above skips this line and leaves bReturn false, so the request is
                // treated as invalid.
                bReturn = bFound;
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while executing 'SerialNumberIsValid'", _eException);
            }

            return bReturn;
        }

        private void FavouritesListView_SelectionChanged(object _source_, EventArgs _eventArgs_)
        {
            try
            {
                // The delete button is enabled only while ExtWarListView has a selection.
                if (ExtWarListView.SelectedItems.Count > 0)
                {
                    DeleteExtendedWarrantyButton.Enabled = true;
                }
                else
                {
                    DeleteExtendedWarrantyButton.Enabled = false;
                }
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while executing 'ProdListView_SelectionChanged'", _eException);
            }
        }

        /// <summary>
        /// This callback is passed to MessageWorker.Send in SendRegistrationEmail; mbSuccess
        /// chooses between an information message and an error message, each a single localized
        /// title.
        /// </summary>
        void error_Event(object source, CALVERENCommon.Event.MessageEventArgs e)
        {
            try
            {
                if (e.mbSuccess)
                {
                    string sszSendMessageSucceeded = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Email.RegisterExtendedWarrantyTitle");
                    SytemMessageData.Instance.Text(sszSendMessageSucceeded, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }
                else
                {
                    string sszSendMessageFailed = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Error.RegisterExtendedWarrantyTitle");
                    SytemMessageData.Instance.Text(sszSendMessageFailed, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while sending message.", ex);
            }

        }

        private void SendRegistrationEmail(User _cUser_, string _sszSubject_, string _sszBody_)
        {
            try
            {
                string sszMessage = string.Empty;
                string sszSerialNumber = string.Empty;
                // The system record read under SERIAL_NUMBER_SENDER becomes Send's second argument
                // and stays empty if the lookup does not fill it.
                WebServiceInterface.WebServiceInterface.Instance.GetSystemRecord(CALVERENSystem.SERIAL_NUMBER_SENDER, ref sszSerialNumber, ref sszMessage);
                // The user's name is the only entry in this list.
                string[] sszBCCMesageList =
                    {
                          _cUser_.UserName
                    };

                CALVERENCommon.WebServiceInterface.MessageWorker.Send(_cUser_.RealName, sszSerialNumber, sszBCCMesageList, _sszSubject_, _sszBody_, new CALVERENCommon.Event.MessageEventHandler(error_Event));
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while sending user registration email", _eException);
            }
        }

        private void SetUpMessageListThread()
        {
            try
            {
                // Both events start unsignalled; they are created only here, so every later read
                // shares them.
                mStopThreadEvent = new ManualResetEvent(false);
                mThreadDoneEvent = new ManualResetEvent(false);

                this.mReadMessageListThreadFinished = new ReadMessageListThreadFinished(this.ReadMessageListThreadFinished_Event);

                // The wait form is made before any read, and its text is set once from language
                // data.
                mProgressForm = new PleaseWaitForm.PleaseWaitForm();

                string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Message.DownlaodingMessageListTitle");
                this.mProgressForm.SetText(sszMessage);
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while trying to set up reading registration list thread", _eException);
            }
        }

        private bool MessageListReadThreadIsAlive()
        {
            // Returns false when no thread has been assigned or when the thread has ended.
            return this.mMessageThread != null && this.mMessageThread.IsAlive;
        }

        private void StartMessageListReadThread()
        {
            try
            {
                // A new reader object is built on every start from the shared events and this
                // control, and then Run is called on it.
                MessageListReadThread cMessageListReadThread = new MessageListReadThread(mStopThreadEvent, mThreadDoneEvent, this);

                cMessageListReadThread.Run();
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while starting reading message list thread", _eException);
            }
        }

        private void StopMessageListReadThread()
        {
            // Closes the wait form with Close(true); the shared events are left as they are.
            mProgressForm.Close(true);
        }

        private void ReadMessageListThreadFinished_Event()
        {
            try
            {
                // The list is rebuilt first and the wait form closed after; the rebuild catches
                // its own exceptions, so the form still closes.
                this.ReadMessageListAndSetupListNonThreaded();

                this.mProgressForm.Close(true);
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception in 'ReadMessageListThreadFinished_Event'", _eException);
            }
        }

        private void ReadMessageListAndSetupListNonThreaded()
        {
            try
            {
                // ID
                if (!MessagesListView.Columns.Contains(columnHeaderID))
                {
                    // The four hidden columns are added only if absent and removed again once the
                    // rows are filled, so the view never keeps them, while their sub-items stay on
                    // each row.
                    this.MessagesListView.Columns.Add(columnHeaderID);
                }

                // message ID
                if (!MessagesListView.Columns.Contains(columnHeaderMessageID))
                {
                    this.MessagesListView.Columns.Add(columnHeaderMessageID);
                }

                // body
                if (!MessagesListView.Columns.Contains(columnHeaderBody))
                {
                    MessagesListView.Columns.Add(columnHeaderBody);
                }                

                // an empty column
                if (!MessagesListView.Columns.Contains(columnHeaderEmpty))
                {
                    MessagesListView.Columns.Add(columnHeaderEmpty);
                }

                // Every rebuild replaces all rows, so any row already in the view, including one
                // the timer added, is dropped.
                this.MessagesListView.Items.Clear();

                foreach (MessageListRecord _cMessageListRecord in MessageListData.Instance.MessageList)
                {
                    // Sub-item layout: 0 empty text, 1 From, 2 Subject, 3 DateTimeStamp, 4 Status,
                    // 5 ID, 6 MessageID, 7 Body; MessageInList relies on 6 and
                    // UpdateMessageCountLabels on 4.
                    ListViewItem lviNewItem = new ListViewItem(String.Empty);

                    lviNewItem.SubItems.Add(_cMessageListRecord.From);
                    lviNewItem.SubItems.Add(_cMessageListRecord.Subject);
                    lviNewItem.SubItems.Add(_cMessageListRecord.DateTimeStamp);

                    // A record whose status equals NEW_MESSAGE gets image 1 in black; every other
                    // status gets image 0 in green (63, 156, 53).
                    if (String.Compare(_cMessageListRecord.Status, MessageListRecord.NEW_MESSAGE) == 0)
                    {
                        lviNewItem.ImageIndex = 1;
                        lviNewItem.ForeColor = Color.Black;
                    }
                    else
                    {
                        lviNewItem.ImageIndex = 0;
                        lviNewItem.ForeColor = Color.FromArgb(63, 156, 53);
                    }

                    lviNewItem.SubItems.Add(_cMessageListRecord.Status);
                    ListViewItem.ListViewSubItem lviID= lviNewItem.SubItems.Add(_cMessageListRecord.ID.ToString());
                    lviNewItem.SubItems.Add(_cMessageListRecord.MessageID.ToString());
                    lviNewItem.SubItems.Add(_cMessageListRecord.Body);

                    this.MessagesListView.Items.Add(lviNewItem);

                }

                if (MessagesListView.Columns.Contains(columnHeaderID))
                {
                    MessagesListView.Columns.Remove(columnHeaderID);
                }
                if (MessagesListView.Columns.Contains(columnHeaderMessageID))
                {
                    MessagesListView.Columns.Remove(columnHeaderMessageID);
                }
                if (MessagesListView.Columns.Contains(columnHeaderBody))
                {
                    MessagesListView.Columns.Remove(columnHeaderBody);
                }                
                if (MessagesListView.Columns.Contains(columnHeaderEmpty))
                {
                    MessagesListView.Columns.Remove(columnHeaderEmpty);
                }                

                // The buttons, counts and recover button are refreshed after all rows are in,
                // since each reads the finished list or MessageListData.
                SetUpDeleteButtons();
                UpdateMessageCountLabels();
                recoverButton.Enabled = MessageListData.Instance.FilesToRecover;
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while trying to list UserRegistration", _eException);
            }
        }

        // Extended Warrant Registry List 
        private void SetUpDBListThread()
        {
            try
            {
                // Same setup as for the message reader, with separate events and a separate wait
                // form for the warranty list.
                prEndEvent = new ManualResetEvent(false);
                prConnectDoneEvent = new ManualResetEvent(false);

                this.mReadExtendedWarrantyListThreadFinished = new ReadExtendedWarrantyListThreadFinished(this.ReadExtendedWarrantyListThreadFinished_Event);

                prPleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();

                string sszMessage = global::CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Message.DownlaodingExtendedWarrantyListTitle");
                this.prPleaseWaitForm.SetText(sszMessage);
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while trying to set up reading extended warrenty list thread", _eException);
            }
        }

        private bool ExWarrantyListReadThreadThreadIsAlive()
        {
            // Returns false when prThread has not been assigned or has ended.
            return this.prThread != null && this.prThread.IsAlive;
        }

        private void StartExWarrantyListReadThread()
        {
            try
            {
                // A new warranty reader is built on every start from the shared events and this
                // control, and then Run is called on it.
                ExtendedWarrantyListReadThread cExtendedWarrantyListReadThread = new ExtendedWarrantyListReadThread(prEndEvent, prConnectDoneEvent, this);

                cExtendedWarrantyListReadThread.Run();
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception while starting reading extended warrenty list thread", _eException);
            }
        }

        private void StopExWarrantyListReadThread()
        {
            prPleaseWaitForm.Close(true);
        }


        private void ReadExtendedWarrantyListThreadFinished_Event()
        {
            try
            {
                // SetHeaders runs before the wait form closes; an exception in SetHeaders is
                // logged here and skips Close, so the form stays open.
                this.SetHeaders();

                this.prPleaseWaitForm.Close(true);
            }
            catch (Exception _eException)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Exception in 'ReadExtendedWarrantyListThreadFinished_Event'", _eException);
            }
        }

        #endregion
    }
}
