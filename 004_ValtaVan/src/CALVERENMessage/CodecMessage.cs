/*
 * Builds one codec control command in the shared static USBInterface message buffers and sends it.
 * Control resets and initialises the buffers, then writes the service, destination, message ID and
 * the caller's control word into fixed command slots before calling SendCommand. The buffers are
 * static, so every message rebuilds them before it sends.
 */
using System;

using CALVERENCommon;
using CALVERENCommon.USBInterface;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.CALVERENMessage
{
    public class CodecMessage
    {
        /// <summary>
        /// Creates new instance of the CodecMessage class
        /// </summary>
        public CodecMessage()
        {
        }

        /// <summary>
        /// Returns 0 when SendCommand reports 0, and -4 in every other case, whether the send gave
        /// a non-zero code or an exception was thrown. The device's own code is only printed to the
        /// console, never returned.
        /// </summary>
        public int Control(UInt32 u32Control)
        {
            int err = 0;

            try
            {
                // Reset the message buffers
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                // Services
                uint USBCMD_SERVICE_CODEC = 4;    //USBCMD_SERVICE_CODEC_CNFG

                // Destinations
                uint USBCMD_DESTINATION_CLK = 3;    //USBCMD_DESTINATION_SHARED

                USBInterface.SetCommandMessage((int)Commands.COMMAND_SETTINGS_INDEX, USBCMD_SERVICE_CODEC);
                USBInterface.SetCommandMessage((int)Commands.COMMAND_DESTINATION_INDEX, USBCMD_DESTINATION_CLK);

                //-----------------------------------------------------------------
                //Message ID Index
                //-----------------------------------------------------------------
                uint USBCMD_CODEC_CNFG_CODEC_CONTROL = 1001;

                // Set message ID
                USBInterface.SetCommandMessage((int)Commands.MESSAGE_ID_INDEX, USBCMD_CODEC_CNFG_CODEC_CONTROL);

                //-----------------------------------------------------------------
                //CODEC parameters Index
                //-----------------------------------------------------------------
                // CODEC control (0 - Restart, 1 - APP, 2 - BIST)
                USBInterface.SetCommandMessage((int)Commands.COMMAND_DATA_INDEX_1, u32Control);

                // Send the command
                err = USBInterface.SendCommand();

                if (err != 0)
                {
                    Console.WriteLine("Codec control send message failed: {0}", err);
                    return -4;
                }
            }
            catch (Exception exc)
            {
                ExceptionLog.Instance.Write("Exception in CODEC Message Control", exc);
                // This is the same -4 as a failed send, so a caller can only tell an exception
                // from a device error by looking in the exception log.
                err = -4;
            }
            return err;
        }


    }
}
