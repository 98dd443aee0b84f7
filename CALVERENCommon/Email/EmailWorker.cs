/*
 * Send copies its arguments into a new worker and returns at once, leaving Run to build and send
 * the message on a background thread. The caller gets no result: success is silent, and any
 * exception, from reading the port to the SMTP exchange, is caught in Run and written to the
 * exception log.
 */
using System;
using System.Net.Mail;
using System.Threading;

namespace CALVERENCommon.Email
{
    //==============================================================================
    // Sends one HTML mail over SMTP on a thread of its own. The server is
    // "host[:port]" (port 25 when none is given); a failure goes to the exception log.
    //==============================================================================
    public class EmailWorker
    {
        private string mszMailServer;
        private string mszFrom;
        private string mszTo;
        private string mszSubject;
        private string mszBody;
        private string mszAttachment;

        private EmailWorker(string szMailServer, string szFrom, string szTo, string szSubject, string szBody, string szAttachment)
        {
            mszMailServer = szMailServer;
            mszFrom = szFrom;
            mszTo = szTo;
            mszSubject = szSubject;
            mszBody = szBody;
            mszAttachment = szAttachment;
        }

        //===========================================================================
        // szAttachment: path of a file to attach, or empty
        //===========================================================================
        public static void Send(string szMailServer, string szFrom, string szTo, string szSubject, string szBody, string szAttachment)
        {
            EmailWorker worker = new EmailWorker(szMailServer, szFrom, szTo, szSubject, szBody, szAttachment);
            // Each call gets its own worker object and thread, so concurrent sends share no state.
            Thread thread = new Thread(worker.Run);
            // A background thread does not keep the process alive, so a mail still being sent when
            // the program exits is dropped.
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            try
            {
                string szHost = mszMailServer;
                int nPort = 25;
                // The last colon splits host from port, so "smtp:587" gives host "smtp" and port
                // 587. A colon at position 0 is not treated as a separator.
                int nColon = mszMailServer.LastIndexOf(':');
                if (nColon > 0)
                {
                    szHost = mszMailServer.Substring(0, nColon);
                    // Text after the colon that is not a number throws here, and the mail is not
                    // sent.
                    nPort = Convert.ToInt32(mszMailServer.Substring(nColon + 1));
                }
                using (MailMessage message = new MailMessage(mszFrom, mszTo, mszSubject, mszBody))
                using (SmtpClient client = new SmtpClient(szHost, nPort))
                {
                    // The body is sent as HTML, so any markup in it is rendered rather than shown
                    // as text.
                    message.IsBodyHtml = true;
                    if (!string.IsNullOrEmpty(mszAttachment))
                    {
                        // A missing or unreadable attachment file throws, and the mail is not
                        // sent.
                        message.Attachments.Add(new Attachment(mszAttachment));
                    }
                    client.Send(message);
                }
            }
            catch (Exception ex)
            {
                // Being the last catch on this thread, this keeps a mail failure from ending the
                // process.
                ExceptionLog.ExceptionLog.Instance.Write("EmailWorker.Run", ex);
            }
        }
    }
}
