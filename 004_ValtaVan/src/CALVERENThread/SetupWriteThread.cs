/*
 * Runs the write of advanced settings and security data to the device, usually on a worker thread,
 * and reports progress through the system message log. Run checks the country code, web service
 * state and battery in that order, then calls WriteSafeFile, which reads the CFI and writes the
 * Ecert sector from SetupData.Instance.DispatchCalSafe. SetupData.Instance.Status is set true on
 * entry and false on each early exit. The finally block always posts a closing message and, if the
 * form's handle exists, calls its finished delegate, so the form hears back whether the run
 * succeeded, stopped early or threw.
 */
using System;
using System.Threading;
using CALVERENCommon.LanguageData;
using CALVERENCommon.USBInterface;
using ValtaVan.SetupForm;
using ExceptionLog = CALVERENCommon.ExceptionLog;
using SystemMessages = ValtaVan.SystemMessageData;
using CALVERENData = ValtaVan.CALVERENData;
using CALVERENCommon;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;



namespace ValtaVan.CALVERENThread
{
    public class SetupWriteThread
    {
        /// <summary>
        /// Stop request shared with the owner; CheckStopEvent polls it without blocking.
        /// </summary>
        private ManualResetEvent mEventStop;
        /// <summary>
        /// Set by CheckStopEvent to acknowledge a stop request back to the owner.
        /// </summary>
        private ManualResetEvent mEventStopped;
        /// <summary>
        /// May be null; the finally block in Run then skips the finished callback.
        /// </summary>
        private SetupForm.SetupForm mWindow;

        public SetupWriteThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, SetupForm.SetupForm form)
        {
            this.mEventStop = eventStop;
            this.mEventStopped = eventStopped;
            this.mWindow = form;
        }

        /// <summary>
        /// The body of the thread; it returns nothing, so the outcome is carried by
        /// SetupData.Instance.Status and the messages posted.
        /// </summary>
        public void Run()
        {
            try
            {
                string txt = LanguageData.Instance.GetTagFromName("TheProceduretoWriteAdvancedSettingsandSecurity", "BeforeStartingThePleaseensureTheElectric");
                SystemMessages.SytemMessageData.Instance.Text(txt, SystemMessages.SytemMessageData.Message.Information);

                // Marks the procedure as in progress; each early return below clears it again
                // before leaving.
                CALVERENData.SetupData.Instance.Status = true;
                int iErrorCode = 0;

                // When the country code is the English code, two region warnings are shown and the
                // write is not attempted at all.
                if (WindowForm.CountryCode == WindowForm.ENGLISH_CODE)
                {
                    string regionTxt1 = LanguageData.Instance.GetTagFromName("SetupWriteRegionWarningFirst", "SetupWriteRegionWarningFirstText");
                    string regionTxt2 = LanguageData.Instance.GetTagFromName("SetupWriteRegionWarningSecond", "SetupWriteRegionWarningSecondText");

                    SystemMessages.SytemMessageData.Instance.Text(regionTxt1, SystemMessages.SytemMessageData.Message.Warning);
                    SystemMessages.SytemMessageData.Instance.Text(regionTxt2, SystemMessages.SytemMessageData.Message.Warning);
                    SystemMessages.SytemMessageData.Instance.Divider(SystemMessages.SytemMessageData.Message.Warning);

                    CALVERENData.SetupData.Instance.Status = false;
                    return;
                }

                txt = LanguageData.Instance.GetTagFromName("SetupWriteStartingInformation", "SetupWriteStartingInformationText");
                SystemMessages.SytemMessageData.Instance.Text(txt, SystemMessages.SytemMessageData.Message.Information);

                // A web service that is not connected only adds an information message; the
                // procedure still carries on.
                if (WebServiceInterface.WebServiceInterface.WebServiceConnected != WebServiceInterface.WebServiceInterface.WebServiceConnectedEnum.Connected)
                {
                    txt = LanguageData.Instance.GetTagFromName("SetupWriteWebServiceNotConnected", "SetupWriteWebServiceNotConnectedText");
                    SystemMessages.SytemMessageData.Instance.Text(txt, SystemMessages.SytemMessageData.Message.Information);
                }

                // Do not want to let the user continue with a low batter because they cannot then exit the screen
                bool okToContinue = USBMessage.BatteryTest(false, ref iErrorCode);
                // BatteryTest is called with iErrorCode by reference, so the same variable may
                // hold its code before WriteSafeFile overwrites it.
                if (okToContinue != true)
                {
                    string txt1 = LanguageData.Instance.GetTagFromName("TheBatteryVoltageIsTooLowToPerfor", "PleasePleaseContactYourareaSa");
                    string txt2 = LanguageData.Instance.GetTagFromName("PreventingYouCancellingTheProced", "pleasePleaseContactYourareaSa");

                    SystemMessages.SytemMessageData.Instance.Text(txt1, SystemMessages.SytemMessageData.Message.Warning);
                    SystemMessages.SytemMessageData.Instance.Text(txt2, SystemMessages.SytemMessageData.Message.Warning);
                    SystemMessages.SytemMessageData.Instance.Divider(SystemMessages.SytemMessageData.Message.Warning);

                    CALVERENData.SetupData.Instance.Status = false;
                    return;
                }

                // Gives 0 on success, the CFI read code, or -1 if an exception was caught.
                iErrorCode = WriteSafeFile();

                // Do not want to do anything else if the cal safe has failed to be written
                if (iErrorCode != 0)
                {
                    CALVERENData.SetupData.Instance.Status = false;
                    return;
                }

            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, and Status is left as it was when the
                // exception happened.
                ExceptionLog.ExceptionLog.Instance.Write("SetupWriteThread.Run", e);
            }
            finally
            {
                // do any thread cleanup here
                string txt = LanguageData.Instance.GetTagFromName("TheProcedureforWritingAdvancedSetti", "And@@AdvancedSettingsAndSecur");
                // The finally block runs on every path, including the early returns above, so this
                // closing message appears once per run.
                SystemMessages.SytemMessageData.Instance.Text(txt, SystemMessages.SytemMessageData.Message.Information);
                SystemMessages.SytemMessageData.Instance.Divider(SystemMessages.SytemMessageData.Message.Information);

                if (mWindow != null)
                {
                    // Invoke needs a window handle, so the check avoids calling into a form that
                    // was never shown or has been closed.
                    if (mWindow.IsHandleCreated)
                    {
                        // Runs the form's finished delegate on the UI thread with no arguments;
                        // Invoke blocks this thread until the delegate returns.
                        mWindow.Invoke(mWindow.mWriteSetupThreadFinished, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 on success, the nonzero code from ReadCFI, or -1 if anything here throws.
        /// </summary>
        private int WriteSafeFile()
        {
            // cal & safe writing routine
            int iErrorCode = 0;
            try
            {
                // The Unix epoch in UTC; the stored dates are counts of seconds since it, so 86400
                // gives midnight on 2 January 1970.
                DateTime dtDate           = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);     
                CalSafeData calSafe       = new CalSafeData();
                
                calSafe.DespatchDate      = dtDate.Date.AddSeconds(SetupData.Instance.DispatchCalSafe.DispatchDate);
                calSafe.CalSafeDate       = dtDate.Date.AddSeconds(SetupData.Instance.DispatchCalSafe.CalSafeDate);
                calSafe.CalibrationValidToDate  = dtDate.Date.AddSeconds(SetupData.Instance.DispatchCalSafe.CalibrationValidToDate);
                // The expiry date is taken from ExtendedCalExpiryDate.
                calSafe.CalibrationExpiryDate  = dtDate.Date.AddSeconds(SetupData.Instance.DispatchCalSafe.ExtendedCalExpiryDate);

                // Console lines that print the converted dates for diagnosis.
                Console.WriteLine("WriteSafeFile.calSafe.DespatchDate: {0}",  calSafe.DespatchDate.ToString()); 
                Console.WriteLine("WriteSafeFile.calSafe.CalSafeDate: {0}",  calSafe.CalSafeDate.ToString());
                Console.WriteLine("WriteSafeFile.calSafe.CalibrationValidToDate: {0}",  calSafe.CalibrationValidToDate.ToString());
                Console.WriteLine("WriteSafeFile.calSafe.ExtendedCalExpiryDate: {0}",  calSafe.CalibrationExpiryDate.ToString()); 

                EcertMessage ecertMessage = new EcertMessage();
                iErrorCode = ecertMessage.ReadCFI();

                // The sector is written only when ReadCFI returns 0; otherwise its error code is
                // passed back to Run.
                if (iErrorCode == 0)
                {
                    ecertMessage.WriteSector(SectorMessage.Sector.Ecert, SetupData.Instance.DispatchCalSafe);
                }
            }
            catch (Exception e)
            {
                // Setting -1 makes Run treat a thrown error the same as a failed CFI read.
                ExceptionLog.ExceptionLog.Instance.Write("OperatorScreenWindow.WriteSafeFile", e);
                iErrorCode = -1;
            }
            return iErrorCode;
        }

        /// <summary>
        /// Returns true only when a stop has been requested, and after setting mEventStopped as an
        /// acknowledgement.
        /// </summary>
        private bool CheckStopEvent()
        {
            try
            {
                // A timeout of 0 polls the event without waiting; true exits the synchronization
                // context before the wait.
                if (mEventStop.WaitOne(0, true))
                {
                    // signal to main window that this has been stopped                
                    mEventStopped.Set();

                    return true;
                }
                else
                {
                    return false; // no stop event
                }
            }
            catch (Exception e)
            {
                ExceptionLog.ExceptionLog.Instance.Write("SetupWriteThread.CheckStopEvent", e);
                // An exception is reported as no stop, so a caller would carry on.
                return false;
            }
        }


    }
}
