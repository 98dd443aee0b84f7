/*
 * Logging that does not wait: Send copies the text into a worker and starts a thread that posts it
 * as an AddLogRecord call. The caller never waits and never learns the outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CALVERENCommon.WebServiceInterface
{
    //==============================================================================
    // Adds a line to the web service's log on a thread of its own; a failure goes
    // to the exception log
    //==============================================================================
    public class LogWorker
    {
        private string mszText;

        private LogWorker(string szText)
        {
            mszText = szText;
        }

        public static void Send(string szText)
        {
            LogWorker worker = new LogWorker(szText);
            Thread thread = new Thread(worker.Run);
            // A background thread does not keep the process alive, so a line still in flight when
            // the program exits may not be sent. Separate Send calls may also arrive in any order.
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            try
            {
                Dictionary<string, string> answer = null;
                string szError = string.Empty;
                if (WebServiceInterface.Instance.Call("AddLogRecord", ref answer, ref szError, "Text", mszText) == -1)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("LogWorker.Run: " + szError);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("LogWorker.Run", ex);
            }
        }
    }
}
