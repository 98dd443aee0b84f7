/*
 * Polls the serial-number log files every five seconds on a worker thread and, when any file has
 * been written since the previous pass, has the main form refresh on its UI thread. The stop
 * events are stored, and the mode flag picks which set of files is listed.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using CALVERENCommon.ExceptionLog;

namespace LanmeTix.WatchdogProcess
{
    public class WatchdogProcess
    {
        ManualResetEvent EventStop = null;
        ManualResetEvent EventStopped = null;
        CALVERENDataForm MainForm;

        public WatchdogProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, CALVERENDataForm form, bool isPcmMode)
        {
            EventStop = eventStop;
            EventStopped = eventStopped;
            MainForm = form;
            IsPcmXMode = isPcmMode;
        }
        /// <summary>
        /// 執行緒主進入點
        /// </summary>
        public void Run()
        {
            try
            {
                DateTime dtm_before = DateTime.Now;
                EventStop.WaitOne(5000);
                while (!Exit())
                {
                    DateTime dtm_scan = DateTime.Now;
                    string[] files = CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingData.SerialNumberFiles(IsPcmXMode);
                    foreach (string file in files)
                    { 
                        FileInfo info = new FileInfo(file);
                        // A file counts as changed only if it was written after the baseline. For
                        // example, with the baseline at t and a write at t+3s, the check near t+5s
                        // sees it and triggers one refresh.
                        if (info.LastWriteTime > dtm_before)
                        {
                            // Invoke waits until UpdateData finishes on the UI thread. The break
                            // limits each pass to one refresh, however many files changed.
                            MainForm.Invoke(new MethodInvoker(MainForm.UpdateData));
                            break;
                        }
                    }//foreach
                    dtm_before = dtm_scan;
                    EventStop.WaitOne(5000);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown through Invoke, is logged and ends the
                // polling loop.
                ExceptionLog.Instance.Write("WatchdogProcess.Run()", ex);
            }
        }
        //定義一個moethod處理人手停止的問題
        private bool Exit()
        {
            // A zero timeout only tests the stop event without blocking. When it is set, the
            // stopped event is raised before returning true.
            if (EventStop.WaitOne(0, true))
            {
                EventStopped.Set();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判斷是否為X版本
        /// </summary>
        public bool IsPcmXMode { get; set; }        
    }
}
