/*
 * Runs one unit validation pass on a worker thread and stores every result in the shared
 * CalibrationData singleton. Run clears that singleton and then works through a fixed sequence:
 * license, operator details, battery, flash CSV, marker calibration, customer details,
 * extended-calibration expiry, high and low frequency, magnetometer, EMS and, in one connection
 * state, instrument certificate data. Most failing steps write localized text to the system
 * message log, set Status false and return early. Exceptions are logged the same way. The finally
 * block always closes the log output and invokes the form's completion delegate on its UI thread.
 * Close lets the owner acknowledge a stop request through the two events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using MRXUSB = CALVERENCommon.USBInterface;
using CALVERENData = ValtaVan.CALVERENData;
using CALVERENRegistry = CALVERENCommon.CALVERENRegistry;
using MRXWebService = CALVERENCommon.WebServiceInterface;
using MRXUtility = CALVERENCommon.Utilities;
using MRXLine = CALVERENCommon.LineData;
using CALVERENMessage = ValtaVan.CALVERENMessage;
using ExceptionLog = CALVERENCommon.ExceptionLog;
using MRXLanguage = CALVERENCommon.LanguageData;
using SystemMessage = ValtaVan.SystemMessageData;

namespace ValtaVan.CALVERENThread
{
    /// <summary>
    /// Each instance holds the stop and stopped event pair and the form to notify, and Run does the
    /// work.
    /// </summary>
    public class ValidationThread
    {
        /// <summary>
        /// Stop request from the owner; Close polls it without blocking.
        /// </summary>
        private ManualResetEvent mEventStop;
        /// <summary>
        /// Close sets this once it has seen a stop request, so the owner can wait for the
        /// acknowledgement.
        /// </summary>
        private ManualResetEvent mEventStopped;
        /// <summary>
        /// Form notified from Run's finally block; when it is null, no completion callback is made.
        /// </summary>
        private ValtaVan.ValidationForm.ValidationForm mValidationForm;

        public ValidationThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValtaVan.ValidationForm.ValidationForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mValidationForm = form;
        }

        public void Run()
        {
            string message;
            // Reused for each device and file call; zero means success throughout the method.
            int errCode = 0;

            try
            {
                message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000001");
                SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Information);
                // Clearing the shared singleton first keeps results from an earlier run out of
                // this one. Status is then set true, and only failing steps lower it, so its final
                // value is the run's overall outcome.
                ValtaVan.CALVERENData.CalibrationData.Instance.Clear();
                CALVERENData.CalibrationData.Instance.Status = true;
                errCode = 0;

                // calibration license check
                if (CALVERENCommon.LicenseRegistry.LicenseData.LicensedFeatures.HasFlag(CALVERENCommon.LicenseRegistry.LicenseData.Feature.Calibration) == false)
                {
                    // Without the calibration feature flag, the run stops before any device or
                    // network access. Caption, text and divider are written as one warning block,
                    // and the finally block still runs.
                    string caption = MRXLanguage.LanguageData.Instance.GetTagFromName("Menu", "main_009000");
                    string mssg = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000077");
                    SystemMessage.SytemMessageData.Instance.Text(caption, ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                    SystemMessage.SytemMessageData.Instance.Text(mssg, ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                    SystemMessage.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }


                // checking operator name, id, title
                string operatorName = string.Empty;
                // Name, title and id are read from the registry into empty strings passed by ref,
                // so empty strings are stored if the registry supplies nothing.
                CALVERENRegistry.CALVERENRegistry.Instance.GetOperatorName(ref operatorName);
                CALVERENData.CalibrationData.Instance.UnitValidationData.OperatorName = operatorName;

                string operatorTitle = string.Empty;
                CALVERENRegistry.CALVERENRegistry.Instance.GetOperatorTitle(ref operatorTitle);
                CALVERENData.CalibrationData.Instance.UnitValidationData.OperatorTitle = operatorTitle;

                string operatorId = string.Empty;
                CALVERENRegistry.CALVERENRegistry.Instance.GetOperatorID(ref operatorId);
                CALVERENData.CalibrationData.Instance.UnitValidationData.OperatorID = operatorId;

                message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000008");
                SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Information);


                // network interface connection check
                if (MRXWebService.WebServiceInterface.WebServiceConnected != MRXWebService.WebServiceInterface.WebServiceConnectedEnum.Connected)
                {
                    // Any state other than fully connected only adds an informational line here,
                    // and the run continues.
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000009");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Information);
                }

                // The battery test runs before any flash read. A failed test ends the run with a
                // warning block and Status false.
                bool result = MRXUSB.USBMessage.BatteryTest(false, ref errCode);
                if (result == false)
                {
                    var caption = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "calibration_009000");
                    var message2 = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "calibration_009001");
                    SystemMessage.SytemMessageData.Instance.Text(caption, ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                    SystemMessage.SytemMessageData.Instance.Text(message2, ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                    SystemMessage.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                // In the ConnectedInternetNotAvailable state a modal message box is also shown.
                // Because this code runs on the worker thread, the box blocks this thread until it
                // is dismissed.
                if (MRXWebService.WebServiceInterface.WebServiceConnected == MRXWebService.WebServiceInterface.WebServiceConnectedEnum.ConnectedInternetNotAvailable)
                {
                    var title = MRXLanguage.LanguageData.Instance.GetTagFromName("Tab", "s801_ddqe_000001");
                    var mssg = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000009");
                    System.Windows.Forms.MessageBox.Show(mssg, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }

                CALVERENMessage.CalibrationMessage calMsg = new CALVERENMessage.CalibrationMessage();

                // A fixed 2048-word buffer is filled by ReadFlashCSVFile. The same buffer is read
                // again near the end of Run with true as the second argument.
                var flashData = new uint[2048];
                errCode = calMsg.ReadFlashCSVFile(ref flashData, false);
                if (errCode != 0)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "calibration_009002");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }
                
                // The words are converted to bytes and decoded as ASCII, giving the CSV text that
                // ParseCommaSeparatedString loads into FlashCalibrationData. A parse failure ends
                // the run.
                byte[] flashByteData = MRXUtility.Utilities.ConvertFromUintArray(flashData);
                message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000010");
                SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Information);
                string result333 = Encoding.ASCII.GetString(flashByteData);
                 
                
                if (CALVERENData.CalibrationData.Instance.UnitValidationData.FlashCalibrationData.ParseCommaSeparatedString(result333) == false)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "calibration_009003");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                // The list is filled by ref and stored whole in UnitValidationData only after a
                // zero error code.
                var cmd = new List<CALVERENCommon.CALVERENCalibrationData.MarkerCalibrationData>();
                errCode = calMsg.ReadMarkerCalibration(ref cmd);
                if (errCode != 0)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "general_009000");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                CALVERENData.CalibrationData.Instance.UnitValidationData.MarkerCalibrationData = cmd;

                string error = string.Empty;

                // User details come from the registry first. The web-service record is requested
                // only when UserExists reports true, and that request fills the user's msz fields
                // by ref.
                var user = new CALVERENCommon.CommonData.User();
                var readFromRegistryResult = user.ReadFromRegistry();

                bool userExists = false;
                // userExists starts false, so unless UserExists sets it, the record lookup is
                // skipped and the registry values are used.
                MRXWebService.WebServiceInterface.Instance.UserExists(user.UserName, user.Password, ref userExists, ref error, false);
                if (userExists == true)
                {
                    var retValue = MRXWebService.WebServiceInterface.Instance.GetUserRecord(user.mszUserName, user.mszPassword, ref user.mszRealName,
                                                                                            ref user.mszAccess, ref user.mszCompany, ref user.mszAddressLine1, ref user.mszAddressLine2, ref user.mszPostCode,
                                                                                            ref user.mszCounty, ref user.mszCountry, ref user.mszTelephone, ref user.mszMobile, ref user.mszEcertCount,
                                                                                            ref user.mszPrivilege, ref user.mszNotification, ref user.mszMarketingNotification, ref error);
                }

                CALVERENData.CalibrationData.Instance.UnitValidationData.Customer = user.UserName;

                // The address starts with Company and appends each non-empty part with ", " in
                // this order: AddressLine1, AddressLine2, County, Country, PostCode. For example,
                // Company "C", AddressLine1 "L1", an empty County and PostCode "P" give "C, L1,
                // P". An empty Company makes the result start with ", ".
                string address = string.Empty;
                address = user.Company;
                if (!string.IsNullOrEmpty(user.AddressLine1))
                {
                    address = address + ", " + user.AddressLine1;
                }

                if (!string.IsNullOrEmpty(user.AddressLine2))
                {
                    address = address + ", " + user.AddressLine2;
                }
                
                if (!string.IsNullOrEmpty(user.County))
                {
                    address = address + ", " + user.County;
                }

                if (!string.IsNullOrEmpty(user.Country))
                {
                    address = address + ", " + user.Country;
                }

                if (!string.IsNullOrEmpty(user.PostCode))
                {
                    address = address + ", " + user.PostCode;
                }

                CALVERENData.CalibrationData.Instance.UnitValidationData.CustomerAddress = address;

                message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "information_identification_000011");
                SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Information);
                
                
                DateTime unixSecondsDate = new DateTime();
                // This is the Unix epoch in UTC, and ExtendedCalExpiryDate is treated as a count
                // of seconds after it.
                DateTime unixBaseDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                // For example, a value of 86400 gives 1970-01-02. Only the date part is used in
                // the comparison below.
                unixSecondsDate = unixBaseDate.Date.AddSeconds(CALVERENData.CalibrationData.Instance.FlashData.ExtendedCalExpiryDate);
                
                // The comparison is strictly greater, so the run still passes on the expiry day
                // itself and fails from the next day on.
                if (DateTime.Now.Date > unixSecondsDate.Date)
                {
                    var caption = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "extendedcal_009000");
                    var message2 = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "extendedcal_009001");
                    SystemMessage.SytemMessageData.Instance.Text(caption, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    SystemMessage.SytemMessageData.Instance.Text(message2, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    SystemMessage.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }


                // The e-certificate validity period is fixed at 366 days before frequency
                // validation starts.
                CALVERENData.CalibrationData.Instance.FlashData.EcertValidityPeriod = 366;

                if (errCode != 0)
                {
                    var caption = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "validation_141000");
                    var message2 = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "general_987000");
                    SystemMessage.SytemMessageData.Instance.Text(caption, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    SystemMessage.SytemMessageData.Instance.Text(message2, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    SystemMessage.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                CALVERENMessage.ValidationMessage valMsg = new CALVERENMessage.ValidationMessage();
                // The serial number is copied from FlashData into the flash calibration record.
                // The issue date uses yyyy/MM/dd with the invariant culture, so the separator is
                // '/' whatever the machine locale.
                CALVERENData.CalibrationData.Instance.UnitValidationData.FlashCalibrationData.SerialNumber = CALVERENData.CalibrationData.Instance.FlashData.SerialNumber;
                CALVERENData.CalibrationData.Instance.UnitValidationData.IssueDate = DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                var valData = new CALVERENCommon.CALVERENCalibrationData.ValidationFrequencyData();

                // High frequency is sent before low frequency. Each result is copied into
                // UnitValidationData only after its own zero error code, so a low-frequency
                // failure keeps the high-frequency data but sets Status false.
                errCode = valMsg.Send(CALVERENMessage.ValidationMessage.Frequency.High, ref valData);
                if (errCode != 0)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "validation_141001");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }
                CALVERENData.CalibrationData.Instance.UnitValidationData.HighFrequencyData.Copy(valData);
                
                var valLowFreq = new CALVERENCommon.CALVERENCalibrationData.ValidationFrequencyData();
                errCode = valMsg.Send(CALVERENMessage.ValidationMessage.Frequency.Low, ref valLowFreq);
                if (errCode != 0)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "validation_141001");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                //Enable Magnetometer
                valMsg.SendMagnetometerEnable(true);
                // is_super_pulse is set only when word 0x04 reads exactly 0xAAAAAAAA. Any other
                // value, including an unchanged 0, leaves it false, and it is passed to
                // MagnetometerSelfTesting below.
                UInt32 sensor_ok = 0;
                bool is_super_pulse = false;

                CALVERENMessage.ValidationMessage.ReadWord(0x04, ref sensor_ok);
                if (sensor_ok == 0xAAAAAAAA)
                {
                    is_super_pulse = true;
                }


                CALVERENData.CalibrationData.Instance.UnitValidationData.LowFrequencyData.Copy(valLowFreq);

                double magValue = 0;
                bool magBoolResult = false;
                double magValLowLimit = 0;
                double magvalHighLimit = 0;
                // The limits and the pass flag are stored before the error code is checked, so
                // they are recorded even when the self-test call returns an error.
                errCode = valMsg.MagnetometerSelfTesting(out magBoolResult, out magValue, out magValLowLimit, out magvalHighLimit, is_super_pulse);
                CALVERENData.CalibrationData.Instance.UnitValidationData.MagnetometerValidationLowLimit = magValLowLimit;
                CALVERENData.CalibrationData.Instance.UnitValidationData.MagnetometerValidationHightLimit = magvalHighLimit;
                CALVERENData.CalibrationData.Instance.UnitValidationData.MagnetometerValidationResult = magBoolResult;

                if (errCode != 0)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "validation_141001");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                    CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                // A failed magnetometer test writes an error line, but it neither ends the run nor
                // lowers Status. The measured value is still stored below.
                if (magBoolResult == false)
                {
                    message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "calibration_007010");
                    SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                }

                CALVERENData.CalibrationData.Instance.UnitValidationData.MagnetometerValidationValue = magValue;

                CALVERENMessage.EmsValidationMessage emsValMsg = new CALVERENMessage.EmsValidationMessage();
                CALVERENCommon.CALVERENCalibrationData.EmsValidationData emsValData = new CALVERENCommon.CALVERENCalibrationData.EmsValidationData();
                // The EMS validation message is sent only in the ConnectedInternetNotAvailable
                // state. In every other state, both low status flags are set true without a device
                // exchange. Either way, the data is then copied into UnitValidationData.
                if (MRXWebService.WebServiceInterface.WebServiceConnected == MRXWebService.WebServiceInterface.WebServiceConnectedEnum.ConnectedInternetNotAvailable)
                {
                    errCode = emsValMsg.Send(ref emsValData);
                    if (errCode != 0)
                    {
                        message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "validation_141001");
                        SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                        CALVERENData.CalibrationData.Instance.Status = false;
                        return; 
                    }
                }
                else
                {
                    emsValData.LowTopStatus = true;
                    emsValData.LowBottomStatus = true;
                }


                CALVERENData.CalibrationData.Instance.UnitValidationData.EmsValidationData.Copy(emsValData);

                // In that same connection state, the flash CSV is read a second time into the same
                // buffer with true as the flag. A read error is reported through
                // ReportFlashReadError and ends the run; otherwise the instrument line is parsed.
                if (IsConnectedInternetNotAvailable())
                {
                    errCode = calMsg.ReadFlashCSVFile(ref flashData, true);
                    if (ReportFlashReadError(errCode))
                    {
                        return;
                    }
                    ParseInstrumentCertInfo(flashData);
                }

            }
            catch (Exception exception)
            {
                // Any exception from the steps above, including an index error thrown in
                // ParseInstrumentCertInfo, is logged and marks the run failed. The finally block
                // still reports completion.
                ExceptionLog.ExceptionLog.Instance.Write("An exception was thrown in validation thread", exception);
                CALVERENData.CalibrationData.Instance.Status = false;
            }
            finally
            {
                // This runs after every early return and after exceptions, so the closing message
                // and divider always end the run's log output.
                message = MRXLanguage.LanguageData.Instance.GetTagFromName("Tab", "s801_ddqe_000001");
                SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Information);
                SystemMessage.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Information);
                
                // validation thread operation completed, send callback message
                if (mValidationForm != null && mValidationForm.IsHandleCreated == true)
                {
                    // Invoke runs the completion delegate on the form's UI thread and waits for it
                    // to finish. The handle check matters because Invoke needs a created window
                    // handle.
                    mValidationForm.Invoke(mValidationForm.mValidationThreadFinished, null);
                }
            }
        }

        /// <summary>
        /// Reads the shared static connection state at call time and is true only for
        /// ConnectedInternetNotAvailable.
        /// </summary>
        private static bool IsConnectedInternetNotAvailable()
        {
            return MRXWebService.WebServiceInterface.WebServiceConnected == MRXWebService.WebServiceInterface.WebServiceConnectedEnum.ConnectedInternetNotAvailable;
        }

        /// <summary>
        /// Returns true after writing the flash-read error and setting Status false, so the caller
        /// only has to return. A zero code returns false with no side effects.
        /// </summary>
        private static bool ReportFlashReadError(int errCode)
        {
            if (errCode != 0)
            {
                string message = MRXLanguage.LanguageData.Instance.GetTagFromName("Message", "calibration_009002");
                SystemMessage.SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
                CALVERENData.CalibrationData.Instance.Status = false;
                return true;
            }

            return false;
        }

        // parses the CAL.CSV line and stores calibration certificate data
        private static void ParseInstrumentCertInfo(uint[] flashData)
        {
            // Uses the same word-to-ASCII conversion as Run, then splits the text on '\n' into
            // lines.
            var flashByteData = MRXUtility.Utilities.ConvertFromUintArray(flashData);
            var flashCsvFileData = Encoding.ASCII.GetString(flashByteData);
            var flashCsvFileLines = flashCsvFileData.Split('\n');

            // Index 8 holds the instrument information partition, Verify Number of lines in CAL.CSV

            if (flashCsvFileLines.Count() > 8)
            {
                // Index 8 is the ninth line, so the count check above requires at least nine
                // lines. Fields are picked by Calibration_Line1 enum positions, and a line with
                // too few fields throws an index error that Run's catch handles.
                var values = flashCsvFileLines[8].Split(',');

                var instrument = new CALVERENCommon.CALVERENCalibrationData.Instrument
                    {
                        Model = values[(int)CALVERENCommon.LineData.Calibration_Line1.Model],
                        Description = values[(int)CALVERENCommon.LineData.Calibration_Line1.Description],
                        Serial = values[(int)CALVERENCommon.LineData.Calibration_Line1.Serial],
                        CalDate = values[(int)CALVERENCommon.LineData.Calibration_Line1.CalDate],
                        CalDue = values[(int)CALVERENCommon.LineData.Calibration_Line1.CalDue]
                    };

                // Each call appends one Instrument to the flash calibration record's list.
                CALVERENData.CalibrationData.Instance.UnitValidationData.FlashCalibrationData.Instrument.Add(instrument);
            }
        }
        
        /// <summary>
        /// WaitOne with a zero timeout returns at once. If a stop was requested, Close signals
        /// mEventStopped and returns true; otherwise it returns false. An exception is logged and
        /// also gives false.
        /// </summary>
        private bool Close()
        {
            var isClosed = false;

            try
            {
                if (mEventStop.WaitOne(0, true))
                {
                    mEventStopped.Set();
                    isClosed = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.ExceptionLog.Instance.Write("An exception was thrown while closing validation calibration tab.", exception);
            }
            
            return isClosed;
        }
    }
}
