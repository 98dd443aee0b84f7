/*
 * Send copies the sender, recipients, subject and body into a worker and starts a background
 * thread. Run turns them into one AddMessage call and reports success to the handler. The caller
 * does not wait. The handler is raised on the worker thread, so a form must marshal to its own
 * thread before it touches controls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CALVERENCommon.Event;

namespace CALVERENCommon.WebServiceInterface
{
    //==============================================================================
    // Stores a message for each recipient through the web service on a thread of
    // its own, then raises the caller's handler (on that thread) with the outcome
    //==============================================================================
    public class MessageWorker
    {
        private string mszFromName;
        private string mszFromAddress;
        private string[] mszTo;
        private string mszSubject;
        private string mszBody;
        private MessageEventHandler mHandler;

        private MessageWorker(string szFromName, string szFromAddress, string[] szTo, string szSubject, string szBody,
            MessageEventHandler handler)
        {
            mszFromName = szFromName;
            mszFromAddress = szFromAddress;
            mszTo = szTo;
            mszSubject = szSubject;
            mszBody = szBody;
            mHandler = handler;
        }

        public static void Send(string szFromName, string szFromAddress, string[] szTo, string szSubject, string szBody,
            MessageEventHandler handler)
        {
            MessageWorker worker = new MessageWorker(szFromName, szFromAddress, szTo, szSubject, szBody, handler);
            Thread thread = new Thread(worker.Run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            bool bSuccess = false;
            try
            {
                List<string> arguments = new List<string> { "From", mszFromAddress, "FromName", mszFromName,
                    "Subject", mszSubject, "Body", mszBody };
                // Each recipient adds its own "To" pair, which Call allows. With no recipients no
                // "To" is sent; a null array throws here and ends as a failure.
                foreach (string szTo in mszTo)
                {
                    arguments.Add("To");
                    arguments.Add(szTo);
                }
                Dictionary<string, string> answer = null;
                string szError = string.Empty;
                // Any result other than -1 counts as success, including 0 records.
                bSuccess = WebServiceInterface.Instance.Call("AddMessage", ref answer, ref szError, arguments.ToArray()) != -1;
                if (!bSuccess)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("MessageWorker.Run: " + szError);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("MessageWorker.Run", ex);
            }
            finally
            {
                // The handler is raised from finally, so it hears once whether the call worked,
                // failed or threw. bSuccess stays false on any exception.
                if (mHandler != null)
                {
                    mHandler(this, new MessageEventArgs(bSuccess));
                }
            }
        }
    }
}
