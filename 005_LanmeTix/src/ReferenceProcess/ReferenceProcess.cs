/*
 * Writes the chosen reference into the logging files of the selected rows' units and reads the
 * records again on a worker thread, then, on success or failure, tells the main form on its UI
 * thread that the work has finished.
 */
using System;
using System.Threading;

using CALVERENCommon.ExceptionLog;

namespace LanmeTix.ReferenceProcess
{
    public class ReferenceProcess
    {
        ManualResetEvent EventStop = null;
        ManualResetEvent EventStopped = null;
        CALVERENDataForm MainForm;

        public ReferenceProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, CALVERENDataForm form)
        {
            EventStop = eventStop;
            EventStopped = eventStopped;
            MainForm = form;
        }

        public void Run()
        {
            try
            {
                MainForm.PopulateDataGridWithReference();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ReferenceProcess.Run()", ex);
            }
            finally
            {
                if (MainForm != null && MainForm.IsHandleCreated)
                {
                    MainForm.Invoke(MainForm.mReferenceThreadFinished);
                }
            }
        }
    }
}
