/*
 * Builds single USB commands for the unit's clock, and wraps EcertMessage for the calibration
 * certificate. ReadRTC fills a TimeDate from one reply, and CheckRTC calls it twice to see that
 * the clock advances. Both certificate calls run ReadCFI before touching the Ecert sector,
 * stopping at the first nonzero result.
 */
using System;
using System.Threading;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.USBInterface;
using ValtaVan.CALVERENData;

namespace ValtaVan.CALVERENMessage
{
    //==============================================================================
    // Messages for the unit's clock and its calibration certificate (CalSafe)
    //==============================================================================
    public static class CommonMessage
    {
        public const uint ReadRTCCommand = 201;
        /// <summary>
        /// CheckRTC returns this when the clock reads as not running; a failed read instead passes
        /// on its own result.
        /// </summary>
        public const int ReturnRTCStopped = 1;
        /// <summary>
        /// ReadCalSafe returns this when the sector read succeeds but its checksum does not match.
        /// </summary>
        public const int ReturnChecksumError = -6;

        //===========================================================================
        // Read the unit's real-time clock
        //===========================================================================
        public static int ReadRTC(ref TimeDate timeDate)
        {
            int iResult = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                // Three command words and a nine-word reply, with year, month, day, hour, minute
                // and second in reply words 3 to 8.
                USBInterface.SetCommandMessage(0, 3);
                USBInterface.SetCommandMessage(1, 9);
                USBInterface.SetCommandMessage(2, ReadRTCCommand);
                iResult = USBInterface.SendCommand();
                if (iResult == 0)
                {
                    // The fields are set only after a successful send, so on failure timeDate
                    // keeps what the caller passed in.
                    timeDate.Year = (ushort)USBInterface.GetResponseMessage(3);
                    timeDate.Month = (byte)USBInterface.GetResponseMessage(4);
                    timeDate.Day = (byte)USBInterface.GetResponseMessage(5);
                    timeDate.Hour = (byte)USBInterface.GetResponseMessage(6);
                    timeDate.Minute = (byte)USBInterface.GetResponseMessage(7);
                    timeDate.Second = (byte)USBInterface.GetResponseMessage(8);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CommonMessage.ReadRTC", ex);
            }
            return iResult;
        }

        //===========================================================================
        // Check that the clock runs: two readings a little over a second apart
        // must hold a valid time and move on
        //===========================================================================
        public static int CheckRTC()
        {
            TimeDate first = new TimeDate();
            TimeDate second = new TimeDate();
            int iResult = ReadRTC(ref first);
            if (iResult != 0)
            {
                return iResult;
            }
            // The readings are over one second apart, so a running clock must show a later time.
            // For example, 10:00:05 then 10:00:06 passes, while 10:00:05 twice returns
            // ReturnRTCStopped.
            Thread.Sleep(1100);
            iResult = ReadRTC(ref second);
            if (iResult != 0)
            {
                return iResult;
            }
            DateTime firstTime = first.ToDateTime();
            // A first reading equal to DateTime.MinValue counts as no valid time.
            if (firstTime == DateTime.MinValue || second.ToDateTime() <= firstTime)
            {
                return ReturnRTCStopped;
            }
            return 0;
        }

        //===========================================================================
        // Read the calibration certificate from the unit's Ecert sector
        //===========================================================================
        public static int ReadCalSafe(ref EcertData ecertData)
        {
            EcertMessage message = new EcertMessage();
            int iResult = message.ReadCFI();
            if (iResult != 0)
            {
                return iResult;
            }
            bool bChecksumStatus = false;
            iResult = message.ReadSector(SectorMessage.Sector.Ecert, ref ecertData, ref bChecksumStatus);
            // The checksum is judged only when the read itself returned 0; a read error is passed
            // on as it is.
            if (iResult == 0 && !bChecksumStatus)
            {
                iResult = ReturnChecksumError;
            }
            return iResult;
        }

        //===========================================================================
        // Write the calibration certificate to the unit's Ecert sector
        //===========================================================================
        public static int WriteCalSafe(EcertData ecertData)
        {
            EcertMessage message = new EcertMessage();
            int iResult = message.ReadCFI();
            if (iResult != 0)
            {
                return iResult;
            }
            // Nothing is read back or checksummed after the write, and its result is returned as
            // it is.
            return message.WriteSector(SectorMessage.Sector.Ecert, ecertData);
        }
    }
}
