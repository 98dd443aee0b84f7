/*
 * Runs the survey form's export on a worker thread and logs any exception it throws. Afterwards it
 * marshals the form's finish delegate onto the UI thread, so the form is told the export ended
 * whether it succeeded or failed.
 */
using System;
using System.Threading;
using ValtaVan.SurveyForm;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.CALVERENThread
{
    public class SurveyExportThread
    {
        private ManualResetEvent _eventStop;
        private ManualResetEvent _eventStopped;
        private SurveyForm.SurveyForm _mainForm;

        public SurveyExportThread
            (
            ManualResetEvent eventStop,
            ManualResetEvent eventStopped,
            SurveyForm.SurveyForm form
            )
        {
            _eventStop = eventStop;
            _eventStopped = eventStopped;
            _mainForm = form;
        }

        public void Run()
        {
            try
            {
                // The export runs synchronously on this thread, so Run returns only after it has
                // finished or thrown.
                _mainForm.ExportSurveyFile();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception in Main Thread: \r\n", ex);
            }
            finally
            {
                // The finally block fires the callback after success or after a logged failure.
                // The IsHandleCreated check is needed because Control.Invoke throws when the form
                // has no window handle.
                if (_mainForm != null)
                {
                    if (_mainForm.IsHandleCreated)
                        _mainForm.Invoke(_mainForm.mExportSurveyThreadFinished);
                }
            }
        }

        /// <summary>
        /// Polls the stop event without blocking. If it is signaled, this sets _eventStopped and
        /// returns true. An exception is logged and counts as "not stopped".
        /// </summary>
        private bool CheckForStopEvent()
        {
            try
            {
                if (_eventStop.WaitOne(0, true))
                {
                    _eventStopped.Set();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception in ExportSurveyThread: \r\n", ex);
                return false;
            }
        }
    }
}
