/*
 * Loads the data-log index for the current display serial number and hands it back to whichever
 * form built the object. Building it with a DataLogFormPcm selects the PCM variant of the log file
 * check and the index file name. Run always ends by invoking the form's finished delegate on its
 * UI thread when the form's handle exists. The form therefore gets an index even after an error,
 * possibly unfilled. CheckStopRequest polls the shared stop event and signals the stopped event
 * when asked.
 */
namespace ValtaVan.DataLogForm
{
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.CALVERENLoggingData;
    using CALVERENCommon.CALVERENRegistry;
    using System;
    using System.Threading;

    internal class PopulateDataLogListThread
    {
        private ManualResetEvent mStopEvent;
        private ManualResetEvent mStoppedEvent;
        private DataLogForm mDataLogForm;
        private DataLogFormPcm mDataLogFormPcm;
        /// <summary>
        /// It starts as a new instance, so the finished callback never receives null, even when
        /// Read throws.
        /// </summary>
        private CALVERENLoggingIndexData mLoggingIndexData = new CALVERENLoggingIndexData();

        public PopulateDataLogListThread(ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, DataLogForm dataLogForm)
        {
            this.mStopEvent = stopEvent;
            this.mStoppedEvent = stoppedEvent;
            this.mDataLogForm = dataLogForm;
        }

        public PopulateDataLogListThread(ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, DataLogFormPcm dataLogForm)
        {
            this.mStopEvent = stopEvent;
            this.mStoppedEvent = stoppedEvent;
            this.mDataLogFormPcm = dataLogForm;
        }

        public void Run()
        {
            try
            {
                string dataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref dataFolder);
                string serialNumber = ValtaVan.CALVERENData.LoggingData.Instance.DisplaySerialNumber;
                // Each constructor sets only one of the two form fields, so a non-null PCM form
                // selects the PCM paths.
                bool isPcm = this.mDataLogFormPcm != null;
                CALVERENCommon.CALVERENData.CALVERENData.Instance.LogFileCheck(serialNumber, isPcm);
                string fileName = CALVERENLoggingIndexData.FileName(serialNumber, isPcm);
                CALVERENLoggingIndexData.Read(fileName, ref this.mLoggingIndexData);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("PopulateDataLogListThread::Run", exception);
            }
            finally
            {
                // Invoke blocks this thread until the delegate has run on the form's UI thread.
                // The handle check skips the callback when the form has no window yet.
                if (mDataLogForm != null)
                {
                    if (mDataLogForm.IsHandleCreated)
                    {
                        mDataLogForm.Invoke(mDataLogForm.mPopulateDataLogListThreadFinished, this.mLoggingIndexData);
                    }
                }
                if ((mDataLogFormPcm != null) && mDataLogFormPcm.IsHandleCreated)
                {
                    mDataLogFormPcm.Invoke(mDataLogFormPcm.mPopulateDataLogListThreadFinished, this.mLoggingIndexData);
                }
            }
        }

        private bool CheckStopRequest()
        {
            try
            {
                // The zero timeout makes this a non-blocking check; when a stop was requested it
                // sets mStoppedEvent and returns true.
                if (!this.mStopEvent.WaitOne(0, true))
                {
                    return false;
                }
                this.mStoppedEvent.Set();
                return true;
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("PopulateDataLogListThread::CheckStopRequest", exception);
                return false;
            }
        }
    }
}
