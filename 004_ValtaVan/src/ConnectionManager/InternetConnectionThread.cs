/*
 * Polls internet reachability on a worker thread at intervals of up to 5 seconds using
 * WebServiceInterface. It writes the result into ConnectionData.Instance.InternetConnection only
 * when it differs from the stored value. On each change it calls the main form's
 * UpdateInternetConnectionStatus on the UI thread. The loop ends when the owner signals the stop
 * event, and the thread answers by setting the stopped event.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.ConnectionManager
{
    public class InternetConnectionThread
    {
        private ManualResetEvent _eventStop;
        private ManualResetEvent _eventStopped;
        private ValtaVanForm _mainForm;

        /// <summary>
        /// Holds the latest test result. Each pass compares it with the shared ConnectionData
        /// value, not with the previous pass's result.
        /// </summary>
        private ConnectionData.ChangeStatus _tempStatus = ConnectionData.ChangeStatus.NotConnected;

        public InternetConnectionThread
            (
            ManualResetEvent eventStop,
            ManualResetEvent eventStopped,
            ValtaVanForm form
            )
        {
            _eventStop = eventStop;
            _eventStopped = eventStopped;
            _mainForm = form;

            _tempStatus = ConnectionData.ChangeStatus.NotConnected;
        }

        public void Run()
        {
            string errorMessage;

            try
            {
                do
                {
                    errorMessage = String.Empty;
                    // Snapshot taken before the test. For example, stored NotConnected followed by
                    // a successful test gives one write and one UI update, and later successful
                    // polls do nothing until the result flips.
                    ConnectionData.ChangeStatus currentStatus = ConnectionData.Instance.InternetConnection;

                    if (WebServiceInterface.Instance.TestInternetConnection(ref errorMessage))
                    {
                        _tempStatus = ConnectionData.ChangeStatus.Connected;

                        if (currentStatus != _tempStatus)
                        {
                            // The shared status is written before Invoke so the form reads the new
                            // value. Invoke blocks this thread until the UI update returns.
                            ConnectionData.Instance.InternetConnection = ConnectionData.ChangeStatus.Connected;

                            _mainForm.Invoke((MethodInvoker)delegate
                            {
                                _mainForm.UpdateInternetConnectionStatus();
                            });
                        }
                    }
                    else
                    {
                        _tempStatus = ConnectionData.ChangeStatus.NotConnected;

                        if (currentStatus != _tempStatus)
                        {
                            ConnectionData.Instance.InternetConnection = ConnectionData.ChangeStatus.NotConnected;

                            _mainForm.Invoke((MethodInvoker)delegate
                            {
                                _mainForm.UpdateInternetConnectionStatus();
                            });
                        }
                    }
                    // Waits up to 5000 ms but wakes at once if stop is signaled. Because a
                    // ManualResetEvent stays set, the CheckForStopEvent that follows still sees
                    // the signal.
                    _eventStop.WaitOne(5000);

                } while (!CheckForStopEvent());
            }
            catch (Exception ex)
            {
                // An exception from the test or from Invoke ends the thread here, and
                // _eventStopped is not set.
                ExceptionLog.Instance.Write("Exception in Internet Connection Thread: \r\n", ex);
            }
        }

        /// <summary>
        /// A non-blocking check of the stop event. When it is signaled, this sets _eventStopped so
        /// the owner can wait for the thread's exit. An exception is logged and treated as "keep
        /// running".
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
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Exception in Internet Connection Thread: \r\n", ex);
                return false;
            }
        }
    }
}
