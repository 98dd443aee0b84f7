/*
 * Runs on a worker thread to fill SurveyData with the connected unit's survey points, then tells
 * the survey form it has finished. Run clears the shared list and status, reads the point count
 * from the unit's EEPROM, and calls ReadPoint once per index. Between points it polls the stop
 * event through CheckStopRequest. ReadPoint sends one USB command, turns the reply words into
 * bytes, parses them as a log record and checks its sum before making a point. Failures go to the
 * localized system messages, and the form's finished delegate runs on its UI thread whatever the
 * outcome.
 */
using System;
using System.Threading;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.USBInterface;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.SystemMessageData;

namespace ValtaVan.CALVERENThread
{
    //==============================================================================
    // Reads the survey points of the connected unit into SurveyData: the number
    // of points is the unit's survey index (EEPROM 0x200, one byte), then each
    // point with command 320 (read survey point [3] = its number), whose reply
    // carries the point's 128 words in the layout of a log record
    // (UnitLoggingReadData) at [3..130]
    //==============================================================================
    public class SurveyReadThread
    {
        public const uint SurveyIndexAddress = 0x200;
        public const uint ReadSurveyPointCommand = 320;
        /// <summary>
        /// Words in one point's reply; ReadPoint takes reply words 3 to 130 for them.
        /// </summary>
        private const uint RecordWords = 128;

        /// <summary>
        /// Set by the owner to ask for a stop; CheckStopRequest answers by setting mEventStopped.
        /// </summary>
        private ManualResetEvent mEventStop;
        private ManualResetEvent mEventStopped;
        private SurveyForm.SurveyForm mSurveyForm;

        /// <summary>
        /// The form may be null, in which case Run ends without notifying anyone.
        /// </summary>
        public SurveyReadThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, SurveyForm.SurveyForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mSurveyForm = form;
        }

        public void Run()
        {
            try
            {
                // Status is cleared first and set true only after the loop completes. A stop, a
                // failed read or an exception therefore leaves it false, with whatever points were
                // added before that.
                SurveyData.Instance.Status = false;
                SurveyData.Instance.UnitSurveyData.Clear();

                uint uCount = 0;
                // A nonzero return means the unit did not answer. A count of zero skips the loop,
                // and Status still becomes true with an empty list.
                if (EepromMessage.Read(SurveyIndexAddress, ref uCount, false) != 0)
                {
                    Report("SurveyRead_NoUnit", "The unit does not answer.", SytemMessageData.Message.Error);
                    return;
                }
                for (uint uIndex = 0; uIndex < uCount; uIndex++)
                {
                    // Polled before each point, so a stop takes effect between points, never
                    // during one.
                    if (CheckStopRequest())
                    {
                        return;
                    }
                    UnitSurveyData point = null;
                    if (!ReadPoint(uIndex, ref point))
                    {
                        Report("SurveyRead_Failed", "A survey point could not be read from the unit.", SytemMessageData.Message.Error);
                        return;
                    }
                    SurveyData.Instance.UnitSurveyData.Add(point);
                }
                SurveyData.Instance.Status = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyReadThread.Run", ex);
            }
            finally
            {
                // Runs on every exit path, including the early returns. Invoke needs the form's
                // window handle, hence the check, and it blocks this thread until the form's
                // handler has run on the UI thread.
                if (mSurveyForm != null && mSurveyForm.IsHandleCreated)
                {
                    mSurveyForm.Invoke(mSurveyForm.mReadSurveyThreadFinished);
                }
            }
        }

        //===========================================================================
        // One point; false when the unit doesn't send it or its sum is wrong
        //===========================================================================
        private bool ReadPoint(uint uIndex, ref UnitSurveyData point)
        {
            USBInterface.ResetMessageBuffers();
            // Command words: [0] = 4, [1] = 131 (3 plus the 128 record words), [2] = the read
            // command, [3] = the point index.
            USBInterface.SetCommandMessage(0, 4);
            USBInterface.SetCommandMessage(1, 3 + RecordWords);
            USBInterface.SetCommandMessage(2, ReadSurveyPointCommand);
            USBInterface.SetCommandMessage(3, uIndex);
            if (USBInterface.SendCommand() != 0)
            {
                return false;
            }
            uint[] words = new uint[RecordWords];
            // Only reply words 3 to 130 belong to the record; words 0 to 2 are skipped.
            for (int i = 0; i < RecordWords; i++)
            {
                words[i] = USBInterface.GetResponseMessage(3 + i);
            }
            byte[] bytes = CALVERENCommon.Utilities.Utilities.ConvertFromUintArray(words);
            UnitLoggingReadData record = new UnitLoggingReadData();
            if (UnitLoggingReadData.ConvertToRecord(bytes, 0, ref record) != 0)
            {
                return false;
            }
            // The sum covers every record byte except the last two of UnitLoggingReadData.Length.
            // Only its low 16 bits are compared, so bytes summing to 70000 must match a checksum
            // of 4464.
            uint uSum = 0;
            for (int i = 0; i < UnitLoggingReadData.Length - 2; i++)
            {
                uSum += bytes[i];
            }
            if ((uSum & 0xFFFF) != record.Checksum)
            {
                return false;
            }
            // The point keeps the index it was read with.
            point = UnitSurveyData.FromRecord(record, uIndex);
            return true;
        }

        /// <summary>
        /// Writes the text LanguageData gives for the tag (szText is passed alongside), then a
        /// divider, both at the given level.
        /// </summary>
        private void Report(string szTag, string szText, SytemMessageData.Message message)
        {
            SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName(szTag, szText), message);
            SytemMessageData.Instance.Divider(message);
        }

        /// <summary>
        /// Polls the stop event without waiting. On a stop it signals mEventStopped before
        /// returning true; an exception counts as no stop.
        /// </summary>
        private bool CheckStopRequest()
        {
            try
            {
                if (mEventStop.WaitOne(0, true))
                {
                    mEventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyReadThread.CheckStopRequest", ex);
                return false;
            }
        }
    }
}
