/*
 * A window for composing a text message: it collects recipients, a subject and a body, and passes
 * them with the sender's details to MessageWorker.Send. The constructors localize the captions
 * through this_Load and choose one of two layouts. In the default layout, recipients come from a
 * WriteMessageToForm through a callback. In the other layout, one recipient is preset and cannot
 * be changed. When the form loads, the sender's User record is read from the registry and checked
 * with the web service. Send results arrive through a separate event handler that reports them in
 * the system message area.
 */
#region StandardNameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion StandardNameSpaces

#region UsingDirectives

using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.Event;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.Event;
using ValtaVan.SystemMessageData;

#endregion UsingDirectives

namespace ValtaVan.WriteMessageForm
{
    public partial class WriteMessageForm : Form
    {
        #region Data

        /// <summary>
        /// Recipients passed to MessageWorker.Send as an array; the "+" dialog callback replaces
        /// its whole content, and the preset-recipient constructor seeds it with one entry.
        /// </summary>
        List<string> _recipients;
        /// <summary>
        /// The sender; its name fields are empty until Window_Load reads it from the registry, so
        /// sending relies on the form having been shown first.
        /// </summary>
        User _userInfo;
        
        #endregion Data

        #region Maintenance Routines

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WriteMessageForm()
        {
            try
            {
                // This call is required by the Windows Form Designer
                InitializeComponent();
                // The caption is built by plain concatenation of two localized tags, with no
                // separator added between them.
                Text = LanguageData.Instance.GetTagFromName("titleNewMessage", "New Message") + LanguageData.Instance.GetTagFromName("titleNoSubject", "Subject");

                // Tag the form and the controls
                this_Load(this, new EventArgs());

                /// Initialize members
                /// 
                _recipients = new List<string>();
                // Window_Load is wired to Load by the designer and runs only when the form is
                // shown, so _userInfo must already exist by then.
                _userInfo = new User();

                buttonTo.Enabled = true;
                buttonTo.Visible = true;
                // At width 439 the header ends at x 581, which leaves room for the "+" button
                // placed at x 587.
                richTextBoxHeader.Size = new Size(439, 27);
                // Send stays disabled until the recipient callback delivers a non-empty list.
                buttonSend.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.WriteMessageForm(4)", ex);
            }
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public WriteMessageForm(string szTo, string szSubject, string szBody)
        {
            try
            {
                // This call is required by the Windows Form Designer
                InitializeComponent();
                // The caller's subject is appended to the caption right after the localized
                // "Subject" tag.
                this.Text = LanguageData.Instance.GetTagFromName("titleNewMessage", "New Message") + LanguageData.Instance.GetTagFromName("titleSubject", "Subject") + szSubject;
                
                // Tag the form and the controls
                this_Load(this, new EventArgs());

                /// Initialize members
                /// 
                _recipients = new List<string>();
                _userInfo = new User();

                richTextBoxHeader.Text = szTo;
                // The preset recipient becomes the only list entry, so Send can use it without
                // opening the recipient dialog.
                _recipients.Add(szTo);
                richTextBoxSubject.Text = szSubject;
                richTextBoxBody.Text = szBody;
                buttonTo.Enabled = false;
                buttonTo.Visible = false;
                // With the "+" button hidden, the header is widened to 475, so it ends at x 617
                // and lines up with the subject box.
                richTextBoxHeader.Size = new Size(475, 27);
                buttonSend.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.WriteMessageForm(4)", ex);
            }
        }
        
        #endregion Constructors

        #region Events
        
        /// <summary>
        /// Window event handlers
        /// </summary>
        private void this_Load(object sender, EventArgs e)
        {
            try
            {
                // Called directly from the constructors rather than through the Load event, so the
                // captions are already translated before the form is first shown.
                buttonSend.Text = LanguageData.Instance.GetTagFromName("titleSend", "Send");
                labelTitle.Text = LanguageData.Instance.GetTagFromName("titleTitle", "Title");
                labelSubject.Text = LanguageData.Instance.GetTagFromName("titleSubject", "Subject");
                return;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.this_Load(2)", ex);
            }
        }

        private void Window_Load(object sender, EventArgs e)
        {
            try
            {
                // Fills the sender's credentials, which the existence check and Send both use.
                _userInfo.ReadFromRegistry();

                bool exists = false;
                string message = string.Empty;

                int existsError = WebServiceInterface.Instance.UserExists(_userInfo.UserName, _userInfo.Password, ref exists, ref message, false);
                // A result of -1 is treated as a failed check: the service text is shown as a
                // warning and the user record is not read.
                if (-1 == existsError)
                {
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    return;
                }

                bool sqlReadOk = _userInfo.GetUserRecord();
                if(false == sqlReadOk)
                {
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.Window_Load(2)", ex);
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            try
            {
                // In debug or QA-test mode nothing is sent; returning from inside the try also
                // skips the Close below, so the form stays open.
                if (Globals.AppStatus.Mode == Globals.Mode.eModeDebug || Globals.AppStatus.Test == Globals.Test.eModeQATest)
                {
                    string message = LanguageData.Instance.GetTagFromName("messageMessageTestMode", "WriteMessageForm.buttonSend_Click(6)");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    return;
                }

                string subject = richTextBoxSubject.Text;
                string body = richTextBoxBody.Text;
                // The result is not returned here; it arrives later through
                // MessageWorker_MessageEvent, which touches no control of this form.
                MessageWorker.Send(_userInfo.RealName,
                                   _userInfo.UserName,
                                   _recipients.ToArray(),
                                   subject,
                                   body,
                                   new CALVERENCommon.Event.MessageEventHandler(MessageWorker_MessageEvent));

                // only log the event when in *release*
                if (Globals.AppStatus.Mode == Globals.Mode.eModeNormal)
                {
                    // The log entry records the sender's user name together with the full subject
                    // and body.
                    string logString = string.Format("{0} sent message, subject: [{1}], body:\r\n{2}", _userInfo.UserName, subject, body);
                    LogWorker.Send(logString);
                }

            }
            catch(Exception c)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.buttonSend_Click(1)", c);
                SytemMessageData.Instance.Text(c.Message, SytemMessageData.Message.Warning);
            }

            // Runs after a normal send and also after an exception, so in both cases the form
            // closes.
            Close();
        }

        void MessageWorker_MessageEvent(object sender, CALVERENCommon.Event.MessageEventArgs e)
        {
            try
            {
                // mbSuccess selects between the information and the error text; each branch also
                // adds a divider of the same kind.
                if( true == e.mbSuccess)
                {
                    string szMessage2 = LanguageData.Instance.GetTagFromName("messageMessageSent", "Message was sent to All Stations");
                    SytemMessageData.Instance.Text(szMessage2, SytemMessageData.Message.Information);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information); 
                }
                else
                {
                    string szMessage2 = LanguageData.Instance.GetTagFromName("messageMessageNotSent", "An error occured, unable to send message");
                    SytemMessageData.Instance.Text(szMessage2, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.MessageWorker_MessageEvent(1)", ex);
            }
        }
        
        private void buttonTo_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives the current list, so earlier choices can be shown again;
                // ShowDialog blocks until it closes.
                WriteMessageToForm writeMessageTo = new WriteMessageToForm(_recipients);
                writeMessageTo.LoadCallback(new MessageToEventHandler(writeMessageTo_On_LoadCallback));
                writeMessageTo.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.buttonTo_Click(5)", ex);
            }
        }

        void writeMessageTo_On_LoadCallback(object sender, MessageToEventArgs e)
        {
            try
            {
                // The dialog's choice replaces the list completely; it is not merged with the
                // earlier entries.
                _recipients.Clear();
                _recipients.AddRange(e.mszUsers);
                string bigString = string.Empty;
                foreach (string szUsers in _recipients)
                {
                    // A separator is added only once text exists. For example, ["a","b"] gives "a
                    // \r\nb", while a leading empty name adds nothing.
                    if( false == string.IsNullOrEmpty(bigString))
                    {
                        bigString += " \r\n";
                    }
                    bigString += szUsers;
                }
                // Send is enabled only if at least one non-empty name was chosen; an empty list,
                // or a list of empty strings only, disables it.
                buttonSend.Enabled = (false == string.IsNullOrEmpty(bigString) );
                richTextBoxHeader.Text = bigString;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("WriteMessageForm.writeMessageTo_On_LoadCallback(2)", ex);
            }
        }
        
        #endregion Events
               
        #endregion Maintenance Routines
    }
};
