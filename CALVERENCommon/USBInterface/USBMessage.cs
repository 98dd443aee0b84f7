/*
 * Builds and sends the battery-test command through USBInterface's shared buffers. It also
 * converts between 32-bit words, bytes and floats. A float travels as its raw bit pattern in a
 * word, and ConvertToU32 and ConvertToSingle undo each other.
 */
using System;

namespace CALVERENCommon.USBInterface
{
    //==============================================================================
    // Messages and conversions shared by the unit's message classes
    //==============================================================================
    public static class USBMessage
    {
        /// <summary>
        /// Values of the status word that SendCommand returns from a reply.
        /// </summary>
        public enum MRXStatusCode
        {
            StatusOK = 0,
            StatusChecksumError = 1,
            StatusCancelled = 2
        }

        public const uint BatteryTestCommand = 202;
        public const uint BatteryMinimumMillivolts = 3600;

        //===========================================================================
        // Read the battery (under load if asked); true when it is good enough.
        // iError is the link's status, 0 when the reading came back
        //===========================================================================
        public static bool BatteryTest(bool bUnderLoad, ref int iError)
        {
            try
            {
                USBInterface.ResetMessageBuffers();
                // A four-word command plus checksum: w[0] = 4 words, w[1] = 4 reply words asked
                // for, w[2] the command, w[3] the load flag. The reading then comes back in w[3]
                // of the reply.
                USBInterface.SetCommandMessage(0, 4);
                USBInterface.SetCommandMessage(1, 4);
                USBInterface.SetCommandMessage(2, BatteryTestCommand);
                USBInterface.SetCommandMessage(3, bUnderLoad ? 1u : 0u);
                iError = USBInterface.SendCommand();
                // A negative link result, a checksum error or any nonzero status from the unit
                // gives false. Otherwise the reading must reach 3600 mV: 3599 fails and 3600
                // passes.
                return iError == 0 && USBInterface.GetResponseMessage(3) >= BatteryMinimumMillivolts;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("USBMessage.BatteryTest", ex);
                iError = USBInterface.ReturnNotConnected;
                return false;
            }
        }

        public static uint ConvertToUint32(byte[] data, uint uOffset)
        {
            // Reads four bytes from uOffset in host byte order, and throws when fewer than four
            // bytes remain past it.
            return BitConverter.ToUInt32(data, (int)uOffset);
        }

        public static uint ConvertToU32(float fValue)
        {
            // Reinterprets the float's bits without rounding: 1.0f gives 0x3F800000.
            return BitConverter.ToUInt32(BitConverter.GetBytes(fValue), 0);
        }

        public static float ConvertToSingle(uint uValue)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(uValue), 0);
        }
    }

    //==============================================================================
    // Word positions of a command
    //==============================================================================
    public enum Commands
    {
        COMMAND_SETTINGS_INDEX,
        COMMAND_DESTINATION_INDEX,
        MESSAGE_ID_INDEX,
        COMMAND_DATA_INDEX_1,
        COMMAND_DATA_INDEX_2
    }
}
