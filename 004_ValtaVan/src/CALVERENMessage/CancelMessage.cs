/*
 * Sends a three-word cancel command over the USB interface and waits for the device's
 * acknowledgement. After writing, it reads 512-byte blocks as 128 words until a read fails or a
 * block carries the acknowledge code in word 1. It then checks that block's length and checksum
 * and returns 5 for a verified acknowledgement or 103 otherwise.
 */
using System;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.USBInterface;

namespace ValtaVan.CALVERENMessage
{
    public class CancelMessage
    {
        private const int ReturnOk = 0;
        private const int ReturnAcknowledge = 5;
        private const int ReturnCheckSumError = 103;
        private const int ResponseLengthIndex = 0;
        private const int ResponsePositionIndex = 1;
        private const UInt32 ResponseAcknowledge = 5;

        public CancelMessage()
        {
        }

        public int Send()
        {
            int ret = ReturnOk;

            try
            {
                // Buffers are reset and both messages reinitialised before the command words are
                // set, so no bytes from an earlier exchange are sent or read.
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                USBInterface.SetCommandMessage(0, 3);
                USBInterface.SetCommandMessage(1, 3);
                USBInterface.SetCommandMessage(2, 51);

                ret = USBInterface.WriteMessage();

                // Blocks without the acknowledge code are skipped and reading continues; the loop
                // ends only on a nonzero read result or an acknowledged block.
                while (ret == ReturnOk)
                {
                    Byte[] buffer = new Byte[512];
                    ret = USBInterface.ReadBytes(ref buffer, 512, 3000);
                    UInt32[] uintArray = new UInt32[128];

                    for (uint index = 0; index < 128; index++)
                    {
                        uintArray[index] = USBMessage.ConvertToUint32(buffer, index * 4);
                    }

                    if (uintArray[ResponsePositionIndex] == ResponseAcknowledge)
                    {
                        UInt32 responseSize = uintArray[ResponseLengthIndex];
                        // Word 0 gives the number of words covered by the checksum, and the
                        // checksum sits at that index, so the value must be below 128. For
                        // example, a length of 3 sums words 0 to 2 and compares the total with
                        // word 3.
                        if (responseSize >= uintArray.Length)
                        {
                            ret = ReturnCheckSumError;
                            break;
                        }
                        ret = ReturnAcknowledge;
                        // The sum wraps on overflow in the default unchecked context, so it is a
                        // modulo 2^32 total.
                        UInt32 checkSumCalc = 0;

                        for (uint index = 0; index < uintArray[ResponseLengthIndex]; index++)
                        {
                            checkSumCalc += uintArray[index];
                        }

                        if (checkSumCalc == uintArray[responseSize])
                        {
                            break;
                        }

                        ret = ReturnCheckSumError;
                        break;
                    }
                }

                if (ret == ReturnAcknowledge)
                {
                    Console.WriteLine("CANCEL COMMAND OK\n");
                }
                else
                {
                    Console.WriteLine("CANCEL COMMAND ERROR : 0x{0:x}\n", ret);
                }
            }
            catch(Exception ex)
            {
                // An exception is logged and the last result code held in ret is returned.
                ExceptionLog.Instance.Write("CancelMessage.Send()", ex);
            }

            return ret;
        }
    }
}
