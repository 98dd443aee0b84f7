/*
 * Fills the main form's data grid on a worker thread in a single pass. Then, on success or
 * failure, it tells the form on its UI thread that the work has finished.
 */
using System;
using System.Threading;

using CALVERENCommon.ExceptionLog;

namespace LanmeTix.PopulateProcess
{
    public class PopulateProcess
    {
        ManualResetEvent EventStop = null;
        ManualResetEvent EventStopped = null;
        CALVERENDataForm MainForm;

        public PopulateProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, CALVERENDataForm form)
        {
            EventStop = eventStop;
            EventStopped = eventStopped;
            MainForm = form;
        }
        /// <summary>
        /// 執行緒主進入點
        /// </summary>
        public void Run()
        {
            try
            {                  
                // This runs on the worker thread that calls Run, not on the UI thread.
                MainForm.PopulateDataGrid();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("PopulateProcess.Run()", ex);
            }
            finally
            {
                // Invoke needs a window handle; without one it would throw from inside finally.
                if (MainForm != null && MainForm.IsHandleCreated)
                {
                    // Because this sits in finally, the form is told the work finished even when
                    // population threw.
                    MainForm.Invoke(MainForm.mPopulateThreadFinished);
                }
            }
        }
        //定義一個moethod處理人手停止的問題
        private bool Exit()
        {
            // A zero timeout only tests the stop event. When it is set, the stopped event is
            // raised before returning true.
            if (EventStop.WaitOne(0, true))
            {
                EventStopped.Set();
                return true;
            }
            return false;
        }
    }
}
