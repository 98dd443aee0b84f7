/*
 * Writes the selected rows of the main form's grid to the export file on a worker thread, then,
 * on success or failure, tells the form on its UI thread that the export has finished.
 */
using System;
using System.Threading;

using CALVERENCommon.ExceptionLog;

namespace LanmeTix.Export
{
    public class ExportThread
    {
        ManualResetEvent EventStop = null;
        ManualResetEvent EventStopped = null;
        CALVERENDataForm MainForm;

        public ExportThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, CALVERENDataForm form)
        {
            EventStop = eventStop;
            EventStopped = eventStopped;
            MainForm = form;
        }

        public void Run()
        {
            try
            {
                MainForm.ExportRows();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ExportThread.Run()", ex);
            }
            finally
            {
                if (MainForm != null && MainForm.IsHandleCreated)
                {
                    MainForm.Invoke(MainForm.mExportThreadFinished);
                }
            }
        }
    }
}
