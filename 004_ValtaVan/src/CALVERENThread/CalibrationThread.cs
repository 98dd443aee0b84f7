/*
 * Gathers one unit's calibration record on a worker thread. It resets the shared CalibrationData
 * singleton, checks the board state and battery, reads the flash CSV data and the marker and
 * magnetometer values from the unit, then adds the customer's name, address and issue and expiry
 * dates. Each failure posts a localized message, sets Status to false and returns early. The
 * finally block then reports completion and, when the form has a window handle, signals the form
 * that the thread has finished. The stop and stopped events let another thread ask the thread to
 * end and learn that it has.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using CALVERENCommon.CommonData;
using CALVERENCommon.USBInterface;
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENCalibrationData;
using ValtaVan.CALVERENMessage;
using ValtaVan.SystemMessageData;
using CALVERENCommon.LanguageData;
using ValtaVan.ValidationForm;

namespace ValtaVan.CALVERENThread
{
    /// <summary>
    /// Run is the thread body. The caller owns the two events and the form and passes them in
    /// before the thread starts.
    /// </summary>
    public class CalibrationThread
    {
        // Constructor.
        public CalibrationThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValidationForm.ValidationForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mForm = form;
        }

        public void Run()
        {
            string mszMessage;
            Int32 iResult = 0;


            try
            {
                mszMessage = LanguageData.Instance.GetTagFromName("Reports", "StartingCalibration");
                SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Information);

                // Clear down the calibration data ready for a fresh validation run.
                ValtaVan.CALVERENData.CalibrationData.Instance.Clear();
                // Status starts true and only the failure paths and the exception handler set it
                // false, so after the finished callback it tells whether the whole record was
                // built.
                ValtaVan.CALVERENData.CalibrationData.Instance.Status = true;

                // When the attached board reports itself as the main unit, the run stops before
                // any read, with two error lines and a divider.
                if (DeviceState.Unit.BoardState == DeviceState.BoardStateEnum.MainUnit)
                {
                    string m1 = LanguageData.Instance.GetTagFromName("BatteriesCanDrainWarnings", "WarningDrainMainUnitBattery");
                    string m2 = LanguageData.Instance.GetTagFromName("BatteriesCanDrainWarnings", "WarningTurnOffMainUnitIsConnected");
                    SytemMessageData.Instance.Text(m1, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(m2, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

                    ValtaVan.CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }


                mszMessage = LanguageData.Instance.GetTagFromName("Reports", "ReadingCalibration");
                SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Information);

                // Being offline only adds an information line; the run goes on, and the later
                // customer lookup runs whatever this state is.
                if (CALVERENCommon.WebServiceInterface.WebServiceInterface.WebServiceConnected != CALVERENCommon.WebServiceInterface.WebServiceInterface.WebServiceConnectedEnum.Connected)
                {
                    mszMessage = LanguageData.Instance.GetTagFromName("ValidationTexts", "ComputerNotConnectedToInternet");
                    SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Information);
                }
      
                // If the battery test fails, the run stops with two warnings and a divider before
                // the flash is read. iResult is later overwritten by the flash read.
                bool bBatteryOk = USBMessage.BatteryTest(false, ref iResult);

                if (!bBatteryOk)
                {
                    string m1 = LanguageData.Instance.GetTagFromName("BatteriesCanDrainWarnings", "DroppedOutWarning");
                    string m2 = LanguageData.Instance.GetTagFromName("BatteriesCanDrainWarnings", "WarningTurnOffMainUnitIsConnected");
                    SytemMessageData.Instance.Text(m1, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Text(m2, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);

                    ValtaVan.CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                // Read in the calibration comma seperated values file, store contents into a byte array.
                // Convert the byte array known values.
                CalibrationMessage objCalibrationMessage = new CalibrationMessage();

                // ReadFlashCSVFile fills this buffer of 2048 words through ref and returns 0 on
                // success; any other value ends the run.
                uint[] ByteArray = new UInt32[2048];

                iResult = objCalibrationMessage.ReadFlashCSVFile(ref ByteArray,false);

                if (iResult != 0)
                {
                    mszMessage = LanguageData.Instance.GetTagFromName("Reports", "ReadFlashCsvFileError");
                    SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Error);
                    ValtaVan.CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                // The words become bytes and then an ASCII string. Any byte above 127 decodes as
                // '?', and the flash calibration data must parse that string or the run stops.
                byte[] szByteArray = Utilities.ConvertFromUintArray(ByteArray);

                mszMessage = LanguageData.Instance.GetTagFromName("Reports", "ReadFlashCsvFileOk");
                SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Information);

                string szString = System.Text.Encoding.ASCII.GetString(szByteArray);

                // The parsed string contains the content of the comma seperated values file, to ensure
                // the data is to be used and okay to use, perform checks on the parsed data:

                if (CALVERENData.CalibrationData.Instance.UnitCalibrationData.FlashCalibrationData.ParseCommaSeparatedString(szString) == false)
                {
                    mszMessage = LanguageData.Instance.GetTagFromName("Reports", "ParseReadFlashCsvFileError");
                    SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Error);
                    ValtaVan.CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }
              
                List<MarkerCalibrationData> objMarkerCalibList = new List<MarkerCalibrationData>();

                // The marker list is filled through ref and is stored only if the read returns 0
                // and the magnetometer reads complete without an exception.
                iResult = objCalibrationMessage.ReadMarkerCalibration(ref objMarkerCalibList);

                if (iResult != 0)
                {
                    mszMessage = LanguageData.Instance.GetTagFromName("Reports", "ReadMarkerFrequencyError");
                    SytemMessageData.Instance.Text(mszMessage, SytemMessageData.Message.Error);
                    ValtaVan.CALVERENData.CalibrationData.Instance.Status = false;
                    return;
                }

                // The three magnetometer locals start at zero and each read fills its own through
                // ref. Whatever they hold afterwards is copied into the calibration data below,
                // because none of the three return values leads to an early return.
                float fMagFreq = 0;
                float fMagCalib = 0;
                UInt32 uiMagCalibPassFail = 0;

                objCalibrationMessage.ReadMagnetometerFrequency(ref fMagFreq);
                objCalibrationMessage.ReadMagnetometerCalibration(ref fMagCalib);
                iResult = objCalibrationMessage.ReadMagnetometerCalibrationPassFail(ref uiMagCalibPassFail);

                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.MarkerCalibrationData = objMarkerCalibList;
                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.MagnetometerFrequency = fMagFreq;
                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.MagnetometerCalibration = fMagCalib;
                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.MagnetometerCalibrationPassFail = uiMagCalibPassFail;

                // Obtain the user name and address from the web service using the current user name and password.
                // To get information of the client to put on certificate.
                string szQueryResponse = string.Empty;

                // The user's name and password come from the registry. Both the existence check
                // and the full record lookup use them.
                User User = new User();
                User.ReadFromRegistry();

                bool UserOk = false;

                CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.UserExists(User.UserName, User.Password, ref UserOk, ref szQueryResponse, false);
                
                // Only a confirmed user triggers GetUserRecord, which fills the user's fields
                // through ref. Otherwise the address parts keep whatever ReadFromRegistry or the
                // User constructor left in them.
                if (UserOk)
                {
                  CALVERENCommon.WebServiceInterface.WebServiceInterface.Instance.GetUserRecord(
                                       User.mszUserName,
                                       User.mszPassword,

                                       ref User.mszRealName,
                                       ref User.mszAccess,
                                       ref User.mszCompany,
                                       ref User.mszAddressLine1,
                                       ref User.mszAddressLine2,
                                       ref User.mszPostCode,
                                       ref User.mszCounty,
                                       ref User.mszCountry,
                                       ref User.mszTelephone,
                                       ref User.mszMobile,
                                       ref User.mszEcertCount,
                                       ref User.mszPrivilege,
                                       ref User.mszNotification,
                                       ref User.mszMarketingNotification,
                                       ref szQueryResponse);
                }

                // Put the user name into the calibration data.
                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.Customer = User.UserName;

                // Put the certificate scripts of the user's address into the customer address.
                string sCustomerAddress = string.Empty;

                sCustomerAddress = User.Company;

                if (!string.IsNullOrEmpty(User.AddressLine1)) sCustomerAddress += ", " + User.AddressLine1;
                if (!string.IsNullOrEmpty(User.AddressLine2)) sCustomerAddress += ", " + User.AddressLine2;
                if (!string.IsNullOrEmpty(User.County))       sCustomerAddress += ", " + User.County;
                if (!string.IsNullOrEmpty(User.Country))      sCustomerAddress += ", " + User.Country;
                if (!string.IsNullOrEmpty(User.PostCode))     sCustomerAddress += ", " + User.PostCode;           

                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.CustomerAddress = sCustomerAddress;

                // Add the dispatch date to the calibration data variable.
                // Add the re-calibration date to the calibration data variable.
                DateTime dtDispatch = new DateTime();
                // Both dates come from DeviceState.Unit.FlashCalibrationData as seconds since 1
                // January 1970 UTC. They are not taken from the CSV values parsed above.
                DateTime dtRecalibration = new DateTime();

                // Set the time from the seconds from the epoch to time parts in a date time variable. 
                // _______________________________________________________________________________________
                DateTime mdtEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // AddSeconds counts from midnight at the epoch, so 86400 gives 2 January 1970 and
                // 0 gives the epoch itself.
                dtDispatch = mdtEpoch.Date.AddSeconds(DeviceState.Unit.FlashCalibrationData.DispatchDate);
                dtRecalibration = mdtEpoch.Date.AddSeconds(DeviceState.Unit.FlashCalibrationData.CalibrationValidToDate);

                // Convert the 2 dates into the correct format for printing: 
                // _______________________________________________________________________________________
                Date Dispatch = new Date(dtDispatch);
                // The issue date uses year-month-day order while the expiry date below uses the
                // day, month, year layout, so the two stored strings differ in format.
                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.IssueDate = Dispatch.ConvertDateToString(DateFormat.YearMonthDay);

                Date Recalibration = new Date(dtRecalibration);
                ValtaVan.CALVERENData.CalibrationData.Instance.UnitCalibrationData.ExpiryDate = Recalibration.ConvertDateToString(DateFormat.DDMMMYYYY);
            }

            catch (Exception Ex)
            {
                // Any exception in the steps above is logged under this method's name and marks
                // the record as failed. Values already stored in the singleton are left as they
                // are.
                ExceptionLog.Instance.Write("ValtaVan.CalibrationThread.Run", Ex);
                ValtaVan.CALVERENData.CalibrationData.Instance.Status = false;
            }

            finally
            {
                // The finally block also runs after each early return, so "DownloadComplete" and a
                // divider are posted on failure as well as on success.
                string mReport = LanguageData.Instance.GetTagFromName("Reports", "DownloadComplete");
                SytemMessageData.Instance.Text(mReport, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                // Invoke runs the form's finished delegate on the UI thread and waits for it. It
                // needs the form's window handle, so the call is skipped when the form is null or
                // its handle has not been created yet.
                if (mForm != null)
                    if (mForm.IsHandleCreated == true)
                        mForm.Invoke(mForm.mCalibrationThreadFinished);
            }
        }

        /// <summary>
        /// This method polls the stop event without waiting. If the event is set, it sets the
        /// stopped event so the requesting thread can go on, and returns true. It returns false
        /// when the event is not set or the check throws, and the exception is logged.
        /// </summary>
        bool bCheckForStopEvent()
        {
            // Check to see if the event has been activated, therefore the main loop must end.
            try
            {
                if (mEventStop.WaitOne(0, true))
                {
                    mEventStopped.Set();
                    return true;
                }
                return false;
            }

            catch (Exception Ex)
            {
                ExceptionLog.Instance.Write("ValtaVan.ImportingThreadRun", Ex);
                return false;
            }
        }

        // Variables:
        ManualResetEvent mEventStop;
        /// <summary>
        /// The caller sets mEventStopped to learn that the thread has seen the stop request. mForm
        /// receives the finished signal at the end of Run.
        /// </summary>
        ManualResetEvent mEventStopped;
        ValidationForm.ValidationForm mForm;
    }
}
