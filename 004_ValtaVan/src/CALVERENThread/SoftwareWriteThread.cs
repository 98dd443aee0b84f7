/*
 * Writes a firmware file to the connected device and reports progress as localized lines in the
 * shared system message log. Run marks SoftwareData as busy. It stops early with warnings if the
 * device type is unknown or the battery test fails. Otherwise it writes
 * DataManager.Instance.SoftwareFile, sets the status from the write's return code, reads the
 * device's firmware versions back into the DataManager's device record, and posts a completion
 * message. Whatever the outcome, the finally block hands control back to the form on its UI
 * thread. The two events passed in let a stop request be polled and acknowledged.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.SystemMessageData;
using ValtaVan.SoftwareForm;
using CALVERENCommon.Parameters;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.USBInterface;
using CALVERENCommon.WebServiceInterface;

namespace ValtaVan.CALVERENThread
{
    public class SoftwareWriteThread
    {
        private ManualResetEvent _eventStop;
        private ManualResetEvent _eventStopped;
        private SoftwareForm.SoftwareForm _softwareForm;

        public SoftwareWriteThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, SoftwareForm.SoftwareForm form)
        {
            this._eventStop = eventStop;
            this._eventStopped = eventStopped;
            this._softwareForm = form;
        }

        public void Run()
        {
            try
            {
                // Status is true for the whole run so observers can see a write in progress. Each
                // early exit and the catch block set it back to false.
                SoftwareData.Instance.Status = true;
                int returnCode = 0;
                string text = String.Empty;
                // With no known device type, nothing is written: two warnings and a divider are
                // posted, and the method returns.
                if (DataManager.Instance.DeviceType == DataManager.DeviceTypes.Unknown)
                {
                    string cannotWaitString1 = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_CannotWaitString1");
                    string cannotWaitString2 = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_CannotWaitString2");
                    SytemMessageData.Instance.Text(cannotWaitString1, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Text(cannotWaitString2, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    SoftwareData.Instance.Status = false;
                    return;
                }

                text = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_CheckCommsString");
                SytemMessageData.Instance.Text(text, SytemMessageData.Message.Information);

                // A missing web service connection only adds an informational line, and the write
                // still goes ahead.
                if (WebServiceInterface.WebServiceConnected != WebServiceInterface.WebServiceConnectedEnum.eConnectedWebService)
                {
                    text = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_OptionWarningString");
                    SytemMessageData.Instance.Text(text, SytemMessageData.Message.Information);
                }

                // The return code is passed by reference, so the test can overwrite it. A false
                // result ends the run before any firmware is sent.
                bool batteryOK = USBMessage.BatteryTest(false, ref returnCode);

                if (batteryOK == false)
                {
                    string discomectString1 = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_DisconnectString1");
                    string discomectString2 = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_DisconnectString2");
                    SytemMessageData.Instance.Text(discomectString1, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Text(discomectString2, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    SoftwareData.Instance.Status = false;
                    return;
                }

                FirmwareMessage ins = new FirmwareMessage();
                returnCode = ins.WriteFirmware(DataManager.Instance.SoftwareFile, FileTypes.FileTypeFirmware);
                // Only the write's result decides the status: zero means success, and any other
                // code means failure.
                SoftwareData.Instance.Status = returnCode == 0;
                // The version read-back runs even after a failed write, so the device record is
                // refreshed either way. Its return code does not change the status.
                returnCode = CheckVersion(FileTypes.FileTypeFirmware);
                text = LanguageData.Instance.GetTagFromName("MRXMan", "WRSoft_SeqCompString");
                SytemMessageData.Instance.Text(text, SytemMessageData.Message.Information);

                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SoftwareWriteThread::Run", ex);
                SoftwareData.Instance.Status = false;
            }
            finally
            {
                // This runs after early returns and exceptions too. Invoke blocks until the
                // delegate has run on the form's thread, and it needs a window handle, which is
                // why IsHandleCreated is checked first.
                if (_softwareForm != null)
                {
                    if (_softwareForm.IsHandleCreated == true)
                    {
                        _softwareForm.Invoke(_softwareForm.mWriteSoftwareThreadFinished, null);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the firmware versions into a fresh FirmwareVersion and copies eight of its fields
        /// into DataManager.Instance.MRXDevice. It returns the read's code. If the read itself
        /// throws, 0 is returned because the assignment never happened.
        /// </summary>
        private int CheckVersion(string comment)
        {
            int returnCode = 0;
            try
            {
                FirmwareMessage ins = new FirmwareMessage();
                FirmwareVersion ver = new FirmwareVersion();
                returnCode = ins.ReadFirmwareVersion(ref ver);
                // The fields are copied whatever code the read returned.
                DataManager.Instance.MRXDevice.OverallVersion = ver.OverallVersion;
                DataManager.Instance.MRXDevice.PRD1_PCM_App_Version = ver.PRD1_PCM_App_Version;
                DataManager.Instance.MRXDevice.USB1Version = ver.USB1Version;
                DataManager.Instance.MRXDevice.USB2Version = ver.USB2Version;
                DataManager.Instance.MRXDevice.BootloaderVersion = ver.BootloaderVersion;
                DataManager.Instance.MRXDevice.ReservedVersion = ver.ReservedVersion;
                DataManager.Instance.MRXDevice.PRD2_RD8K1_App_Version = ver.PRD2_RD8K1_App_Version;
                DataManager.Instance.MRXDevice.PRD3_Mobile_App_Version = ver.PRD3_Mobile_App_Version;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SoftwareWriteThread::CheckVersion", ex);
            }

            return returnCode;
        }

        /// <summary>
        /// Polls the stop event with a zero timeout, so it never blocks. When the event is
        /// signalled, it sets the stopped event to acknowledge the request and returns true. On an
        /// exception it logs the error and returns false, so the caller carries on.
        /// </summary>
        private bool IsExitting()
        {
            try
            {
                if (this._eventStop.WaitOne(0, true))
                {
                    this._eventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SoftwareWriteThread::IsExitting", ex);
                return false;
            }
        }
    }
}
