/*
 * Transfers datalog days from a connected MRX unit over USB on a worker thread, reporting progress
 * to the system message panel and telling the owning form when it is done. Run rejects Version1
 * units and a failed battery test, then MRXCommand walks the logging control entries and calls
 * MRXTransferDataLog once per day. That method reads the day's 512-byte sectors, verifies a
 * word-sum checksum and decodes records into the shared MRXUnitLoggingDataList. When MRXCommand
 * reports zero, Run merges that list into the stored logging and index files. Each constructor
 * sets one form field and nulls the other, and that choice selects the message tags, the control
 * list and the file names.
 */
using System;
using CALVERENCommon.CommonData;
using System.Threading;
using CALVERENCommon.ExceptionLog;
using ValtaVan.DataLogForm;
using ValtaVan.CALVERENData;
using CALVERENCommon.LanguageData;
using ValtaVan.SystemMessageData;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.USBInterface;

namespace ValtaVan.CALVERENThread
{
    /// <summary>
    /// Shares the two reset events with whoever starts the thread; the stop event is only polled
    /// between days, so a stop request takes effect after the current day's transfer ends.
    /// </summary>
    public class DataLogTransferThread
    {
        /// <summary>
        /// Polled without blocking by DataLogFinished before each day.
        /// </summary>
        ManualResetEvent mEventStop;
        /// <summary>
        /// Set by DataLogFinished once a stop has been seen, so the caller can tell that the day
        /// loop has broken.
        /// </summary>
        ManualResetEvent mEventStopped;
        private DataLogForm.DataLogForm mDataLogForm;
        /// <summary>
        /// A non-null value switches the whole transfer to PCM mode: PCM message tags, the
        /// LoggingControlDataPcm list, and PCM file names.
        /// </summary>
        private DataLogFormPcm mDataLogFormPcm;

        /// <summary>
        /// Standard datalog constructor; clears the PCM form so every null test later selects the
        /// non-PCM path.
        /// </summary>
        public DataLogTransferThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, DataLogForm.DataLogForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mDataLogForm = form;
            mDataLogFormPcm = null;
        }
        /// <summary>
        /// PCM constructor; clears the standard form so the finish message uses the PCM tags.
        /// </summary>
        public DataLogTransferThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, DataLogFormPcm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mDataLogFormPcm = form;
            mDataLogForm = null;
        }
        /// <summary>
        /// Base sector address of the datalog area, subtracted from a day's start sector to number
        /// its records (see logRecordNumber below).
        /// </summary>
        public const int EE_ADR_EVENT10000DATALOG = 0x00600000;

        /// <summary>
        /// Thread body; the finally block always posts the finish message and invokes the form's
        /// finished delegate, including after the early returns and after a caught exception.
        /// </summary>
        public void Run()
        {
            String mMessageText;
            int i;

            try
            {
                mMessageText = (mDataLogForm != null) ? LanguageData.Instance.GetTagFromName("Datalog_Transfer_Message", "DataLog Transfer in progress....") :
                                                        LanguageData.Instance.GetTagFromName("Datalog_Transfer_Message_PCM", "DataLog Transfer in progress....");
                SytemMessageData.Instance.Text(mMessageText, SytemMessageData.Message.Information);
                // Clears records from any earlier run and marks logging as active; the version,
                // battery and transfer failure paths below set Status back to false.
                CALVERENData.LoggingData.Instance.DataLog.MRXUnitLoggingDataList.Clear();
                CALVERENData.LoggingData.Instance.Status = true;
                i = 0;
                // Version1 units are rejected before any USB traffic takes place.
                if (CALVERENCommon.CALVERENData.CALVERENData.Instance.OldUnitCode == CALVERENCommon.CALVERENData.CALVERENData.OldUnitCodeList.Version1)
                {
                    String txt_03 = LanguageData.Instance.GetTagFromName("Error_Old_Unit_Code_Text0_DataLog", "This is a Version 1.0 MRX.You need Manager 1.0 Rev 111");
                    String txt_04 = LanguageData.Instance.GetTagFromName("Error_Old_Unit_Code_Text1_DataLog", "to transfer a datalog.");

                    SytemMessageData.Instance.Text(txt_03, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(txt_04, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

                    CALVERENData.LoggingData.Instance.Status = false;

                    return;
                }
                mMessageText = LanguageData.Instance.GetTagFromName("Datalog_Transfer_Text_00", "Checking if MRX is connected and AC is on...");
                SytemMessageData.Instance.Text(mMessageText, SytemMessageData.Message.Information);

                // A missing web service connection is only reported; the transfer still goes
                // ahead.
                if (WebServiceInterface.WebServiceConnected != WebServiceInterface.WebServiceConnectedEnum.Connected)
                {
                    mMessageText = LanguageData.Instance.GetTagFromName("Datalog_Transfer_Text_01", "WebServiceInterface not connected. Will not get speed limits.");
                    SytemMessageData.Instance.Text(mMessageText, SytemMessageData.Message.Information);
                }
                // i is passed by ref to the battery test, and its value is then replaced by
                // MRXCommand's result.
                bool batteryStatus = USBMessage.BatteryTest(false, ref i);
                if (batteryStatus == false)
                {
                    String txt_00 = LanguageData.Instance.GetTagFromName("Datalog_BatteryTest_Error_Text_00", "Surface Logger not connected. No MRX Surrogate found.");
                    String txt_01 = LanguageData.Instance.GetTagFromName("Datalog_BatteryTest_Error_Text_01", "Please check the Surface Logger and that the Surface Logger is connected to your computer.");

                    SytemMessageData.Instance.Text(txt_00, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Text(txt_01, SytemMessageData.Message.Warning);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);

                    CALVERENData.LoggingData.Instance.Status = false;

                    return;
                }
                /* DataLog transfer */
                i = MRXCommand();

                // Only a zero result counts as success; a cancel or any failed day sends control
                // to the else branch, so nothing is written to disk.
                if (i == 0)
                {
                    String folder = string.Empty;

                    CALVERENRegistry.Instance.GetDataFolder(ref folder);
                    // LogFileCheck runs before the logging and index files are read, using the
                    // same serial number and PCM flag as the file names.
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.LogFileCheck(CALVERENCommon.CALVERENData.CALVERENData.Instance.UnitData.SerialNumber, (mDataLogFormPcm != null) ? true : false);

                    bool isPCM = (mDataLogFormPcm != null) ? true : false;
                    String file = CALVERENLoggingData.FileName(CALVERENCommon.CALVERENData.CALVERENData.Instance.UnitData.SerialNumber, isPCM);
                    String fileIndex = CALVERENLoggingIndexData.FileName(CALVERENCommon.CALVERENData.CALVERENData.Instance.UnitData.SerialNumber, isPCM);

                    // Existing file contents are loaded first, so the new records are appended to
                    // them and the whole file is rewritten afterwards.
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadLoggingFile(file);
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadLoggingIndexFile(fileIndex);

                    // Each transferred record goes into the logging data, and its RTC date goes
                    // into the index data, keeping the two files in step.
                    foreach (CALVERENCommon.CALVERENLoggingData.UnitLoggingData localUnitLoggingData in CALVERENData.LoggingData.Instance.DataLog.MRXUnitLoggingDataList)
                    {
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingData.Add(localUnitLoggingData);
                        CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingIndexData.Add(localUnitLoggingData.RtcData.Date);
                    }
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingData.Write(file);
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingIndexData.Write(fileIndex);
                }
                else
                {
                    CALVERENData.LoggingData.Instance.Status = false;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed; the finally block still signals the form.
                ExceptionLog.Instance.Write("MRXCommand ".PadRight(24) + "::: Run", e);
            }
            finally
            {
                /* DataLog thread finish */
                String txt_06 = ( mDataLogForm != null ) ? LanguageData.Instance.GetTagFromName("Datalog_Transfer_Message_01","DataLog Transfer finished....") : LanguageData.Instance.GetTagFromName("Datalog_Transfer_Message_01_PCM", "DataLog Transfer finished....");

                SytemMessageData.Instance.Text(txt_06, SytemMessageData.Message.Information);
     
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                            // Invoke runs the finished delegate on the form's UI thread; the
                            // IsHandleCreated check skips it for a form whose window handle does
                            // not exist.
                            if (mDataLogForm != null)
                            {
                                if (mDataLogForm.IsHandleCreated)
                                {
                                    mDataLogForm.Invoke(mDataLogForm.mTransferDataLogThreadFinished);
                                }
                            }
                            if (mDataLogFormPcm != null)
                            {
                                if (mDataLogFormPcm.IsHandleCreated)
                                {
                                    mDataLogFormPcm.Invoke(mDataLogFormPcm.mTransferDataLogThreadFinished);
                                }
                            }
            }
        }

        /// <summary>
        /// Returns StatusOK, the last failing day's status, or StatusCancelled; it returns StatusOK
        /// at once when both control lists are empty.
        /// </summary>
        private int MRXCommand()
        {
            int Status = (int)USBMessage.MRXStatusCode.StatusOK;
            try
            {
                DateFormat format;

                Schema schema = new Schema(1);
                format = CALVERENRegistry.Instance.GetDateFormat();
                /* Determine number of missing dailog files and total number of sect3 to be read for all missing datalog files */

                if ( CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlData.Count == 0)
                {
                    // Both lists are checked here, but the loop below iterates only the list that
                    // matches the mode, which may itself be empty.
                    if (CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlDataPcm.Count == 0)
                        return Status;
                }

                // Clears the shared list again so it holds only the records this call transfers.
                CALVERENData.LoggingData.Instance.DataLog.MRXUnitLoggingDataList.Clear();

                foreach (CALVERENCommon.CALVERENLoggingData.MRXLoggingControlData localMRXLoggingControlData in ((mDataLogFormPcm != null) ? CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlDataPcm : CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlData))
                {
                    // Cancellation is checked before each day; a stop breaks the loop with
                    // StatusCancelled and leaves earlier days' records in the list.
                    if (DataLogFinished())
                    {
                        Status = (int)USBMessage.MRXStatusCode.StatusCancelled;
                        break;
                    }
                    // Invalid control entries are reported and skipped without changing Status.
                    if (localMRXLoggingControlData.IsValid() == false)
                    {
                        string mMessageText = LanguageData.Instance.GetTagFromName("Message_Data_Index", "Invalid Data Index ") + " ::: " + localMRXLoggingControlData.DateRTC.ConvertDateToString(format);
                        SytemMessageData.Instance.Text(mMessageText, SytemMessageData.Message.Information);
                        continue;
                    }
                    // In Selected mode, a day is transferred only if its formatted date string
                    // exactly matches an entry in the drag-and-drop list (ordinal, case-sensitive
                    // comparison).
                    if (CALVERENData.LoggingData.Instance.DataLog.TransferMode == CALVERENData.TransferMode.Selected)
                    {
                        if (CALVERENData.LoggingData.Instance.DataLog.MRXDragAndDropList.Exists(delegate(String tagname) { return String.Compare(tagname, localMRXLoggingControlData.DateRTC.ConvertDateToString(format)) == 0; }) == false)
                            continue;
                    }
                    System.Console.WriteLine("DataLog  -------- DataLog : Date :: " + localMRXLoggingControlData.DateRTC.Day.ToString() + "-" + localMRXLoggingControlData.DateRTC.Month.ToString() + "-" + localMRXLoggingControlData.DateRTC.Year.ToString());

                    SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("Datalog_Transfer_Day", "Transferring the data log of ") + localMRXLoggingControlData.DateRTC.ConvertDateToString(format), SytemMessageData.Message.Information);

                    // The sector count is the inclusive range plus one extra sector, e.g. start 10
                    // and end 13 give 13-10+1+1 = 5; MRXTransferDataLog reads its checksum word
                    // from the start of that last sector.
                    int dayStatus = MRXTransferDataLog(localMRXLoggingControlData.DateRTC, (uint)localMRXLoggingControlData.SectorStart, (uint)(localMRXLoggingControlData.SectorEnd - localMRXLoggingControlData.SectorStart + 1 + 1));
                    // A failed day is reported, but the loop goes on to the remaining days; Status
                    // keeps the code of the most recent failure.
                    if (dayStatus != (int)USBMessage.MRXStatusCode.StatusOK)
                    {
                        Status = dayStatus;
                        SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("Datalog_Transfer_Day_Error", "The data log of this day did not transfer: ") + localMRXLoggingControlData.DateRTC.ConvertDateToString(format), SytemMessageData.Message.Error);
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception, whatever Status held at that point is returned.
                ExceptionLog.Instance.Write("MRXCommand ".PadRight(24) + "::: MRXCommand", e);
            }
            return Status;
        }

        /// <summary>
        /// sectorSize counts 512-byte blocks; the decoded records are added to
        /// MRXUnitLoggingDataList only after the whole day has been read and its checksum matches.
        /// </summary>
        private int MRXTransferDataLog(Date rtcData, uint sectorStart, uint sectorSize)
        {
            int Status = (int)USBMessage.MRXStatusCode.StatusOK;

            try
            {
                uint blockSize = 512;
                uint totalbytes = sectorSize * 512;

                USBInterface.ResetMessageBuffers();

                /* send command, address and length */
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                // The command is five words (length, type, 304, start sector, sector count),
                // followed by a sixth word at index 5 that holds the sum of the first five.
                uint cmdMsgLength = 5 - 0;
                uint msgType = 3;
                USBInterface.SetCommandMessage(0, cmdMsgLength);
                USBInterface.SetCommandMessage(1, msgType);
                USBInterface.SetCommandMessage(2, 304);
                USBInterface.SetCommandMessage(3, sectorStart);                
                USBInterface.SetCommandMessage(4, sectorSize);
                
                uint sum = 0;
                uint msgIndex;

                // uint addition wraps silently on overflow, so the sum is taken modulo 2^32.
                for (msgIndex = 0; msgIndex < cmdMsgLength; msgIndex++)
                    sum += USBInterface.GetCommandMessage((int)msgIndex);

                USBInterface.SetCommandMessage((int)cmdMsgLength, sum);
DateTime startTime;
                startTime = default(DateTime);
                // Start time is recorded just before the command is written and is used only for
                // the throughput lines at the end.
                startTime = DateTime.Now;
                if (Status == (int)USBMessage.MRXStatusCode.StatusOK)
                    Status = USBInterface.WriteMessage();

                byte[] logBuffer = new byte[totalbytes];
                uint totalIndex = 0;
                uint index = 0;

                // Reads one block per pass until sectorSize blocks have arrived or a read fails; a
                // failure ends the loop because Status is tested on each pass.
                while ( (Status == (int)USBMessage.MRXStatusCode.StatusOK) && (index < sectorSize) )
                {
                    byte[] MRXBlock = new byte[blockSize];
                    Status = USBInterface.ReadBytes(ref MRXBlock, blockSize, 3000);
                    int index2 = 0;

                    // The block is copied into logBuffer even when the read failed, but the offset
                    // advances only on success, and the failed status stops the loop anyway.
                    foreach (byte value in MRXBlock)
                    {
                        logBuffer[totalIndex + index2] = value;
                        index2++;
                    }

                    if (Status == (int)USBMessage.MRXStatusCode.StatusOK)
                    {
                        index++;
                        totalIndex += blockSize;
                    }
                }

                if (Status == (int)USBMessage.MRXStatusCode.StatusOK)
                {
                    DateTime endTime = default(DateTime);
                    endTime = DateTime.Now;
                    TimeSpan totalSpan = endTime.Subtract(startTime);
                    // Word index of the first word of the last block; e.g. sectorSize 5 gives
                    // (5-1)*512/4 = 512, i.e. byte offset 2048.
                    uint checksumIndex = (sectorSize - 1) * blockSize / 4;
                    uint checksum1 = USBMessage.ConvertToUint32(logBuffer, checksumIndex * 4);
                    uint checksum2 = 0;

                    // checksum2 is the wrapping sum of every 32-bit word before the last block; it
                    // must equal the word stored at the start of the last block.
                    for (uint i = 0; i < (4 * checksumIndex); i += 4)
                    {
                        uint localChecksum = USBMessage.ConvertToUint32(logBuffer, i);

                        checksum2 += localChecksum;
                    }
                    
                    // A mismatch sets an error status, which also stops the decode loop below from
                    // running.
                    if (checksum1 != checksum2)
                        Status = (int)USBMessage.MRXStatusCode.StatusChecksumError;

                    DateFormat format;

                    format = CALVERENRegistry.Instance.GetDateFormat();
                    String dataText = rtcData.ConvertDateToString(format);
                    // The timestamp comparison starts from midnight of the day being transferred.
                    DateTime logTimeCompare = new DateTime((int)rtcData.Year, (int)rtcData.Month, (int)rtcData.Day, 0, 0, 0);
                    int repeats = 0;
                    String modifiedModeText = String.Empty;

                    // Modified mode is on only when the session identify registry value equals
                    // "True", ignoring case.
                    CALVERENRegistry.Instance.GetSessionIdentify(ref modifiedModeText);

                    bool modifiedMode = false;

                    if (String.Compare(modifiedModeText, bool.TrueString, true) == 0)
                        modifiedMode = true;

                    // Steps through the data bytes one record length at a time, stopping before
                    // the checksum block or at the first record that fails to convert.
                    for (int index3 = 0; (Status == (int)USBMessage.MRXStatusCode.StatusOK) && ((uint)index3 < (checksumIndex * 4)); index3 += (int)UnitLoggingReadData.Length)
                    {
                        UnitLoggingReadData logRecord = new UnitLoggingReadData();

                        Status = UnitLoggingReadData.ConvertToRecord(logBuffer, index3, ref logRecord);
                        if (Status == (int)USBMessage.MRXStatusCode.StatusOK)
                        {
                            UnitLoggingData logData = new UnitLoggingData();
                            // Records with an invalid date are skipped; they neither count toward
                            // repeats nor move logTimeCompare.
                            if (logRecord.RtcData.Date.IsValid() == true)
                            {
                                DateTime logTime = new DateTime((int)logRecord.RtcData.Date.Year, (int)logRecord.RtcData.Date.Month, (int)logRecord.RtcData.Date.Day,
                                                                (int)logRecord.RtcData.Time.Hour, (int)logRecord.RtcData.Time.Minute, (int)logRecord.RtcData.Time.Second);

                                // Counts records that are more than one second later than the
                                // previous valid record (or midnight, for the first); e.g.
                                // 10:00:00 followed by 10:00:05 counts.
                                if ( (logTime - logTimeCompare).TotalSeconds > 1)
                                    repeats++;

                                logData.MasterMode = logRecord.MasterMode;

                                logData.LocatorData = logRecord.LocatorData;
                                logData.RtcData = logRecord.RtcData;
                                logData.GpsData = logRecord.GpsData;
                                logData.Schema = logRecord.Schema;
                                logData.PcmData = logRecord.PcmData;

                                uint localChecksum;
                                localChecksum = 0;
                                // The per-record checksum is a byte sum over the first Length-2
                                // bytes; a mismatch only posts an error message, and the record is
                                // still added.
                                localChecksum = CalculateChecksum(logBuffer, index3);
                                if (localChecksum != logRecord.Checksum)
                                {
                                    String warningText = LanguageData.Instance.GetTagFromName("Message_Data_Index", "Please check the Surface Logger and that the Surface Logger is connected to your computer.");
                                    SytemMessageData.Instance.Text(warningText, SytemMessageData.Message.Error);
                                }

                                // The description holds the day text and the running repeats count
                                // at the time this record is added.
                                if (modifiedMode == true)
                                    logData.UserData.Description = dataText + " ::: Repeats : " + repeats.ToString();

                                // The 1-based record number is the 512-byte block within the day
                                // plus the day's sector offset; e.g. index3 1024 with sectorStart
                                // 0x00600002 gives 2+1+2 = 5.
                                logData.logRecordNumber = Convert.ToUInt32((index3 / 512) + 1 + (sectorStart - EE_ADR_EVENT10000DATALOG));
                                
                                CALVERENData.LoggingData.Instance.DataLog.MRXUnitLoggingDataList.Add(logData);

                                logTimeCompare = logTime;
                            }
                        }
                    }
                    double actualBytes,Mbytes;

                    // Integer division truncates before the cast, e.g. 5 sectors = 2560 bytes
                    // gives 2 KB, not 2.5.
                    actualBytes = (double)((totalbytes / 1024));
                    Mbytes = (double)(actualBytes / 1024);

                    System.Console.WriteLine("DataLog  -------- DataLog : Status          ::" + Status);
                    System.Console.WriteLine("DataLog  -------- DataLog : Bytes Read (KB) ::" + actualBytes);
                    System.Console.WriteLine("DataLog  -------- DataLog : Time          ::" + totalSpan.ToString());
                    System.Console.WriteLine("DataLog  -------- DataLog : Kbytes/sec     ::" + (double)(actualBytes / totalSpan.TotalSeconds)); //Kbytes/sec
                    System.Console.WriteLine("DataLog  -------- DataLog : Mbytes/sec     ::" + (double)(Mbytes / totalSpan.TotalSeconds));      //Mbytes/sec         
                }

            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("MRXCommand ".PadRight(24) + "::: MRXTransferDataLog", e);
            }
            return Status;
        }

        /// <summary>
        /// Wrapping byte sum of the record that starts at position, covering all but its last two
        /// bytes; the caller compares it with the record's own Checksum.
        /// </summary>
        private uint CalculateChecksum(byte[] buffer, int position)
        {
            uint checksum = 0;

            for (int index = 0; index < (UnitLoggingReadData.Length - 2); index++)
            {
                checksum += buffer[index + position];
            }
            return checksum;
        }

        /// <summary>
        /// WaitOne with zero timeout polls without blocking; an exception is logged and treated as
        /// not stopped, so the transfer continues.
        /// </summary>
        private bool DataLogFinished()
        {
            try
            {
                if (mEventStop.WaitOne(0, true))
                {
                    mEventStopped.Set();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("MRXCommand ".PadRight(24) + "::: DataLogFinished", e);
                return false;
            }
        }
    }
}
