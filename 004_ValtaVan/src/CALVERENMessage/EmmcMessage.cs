/*
 * Sends storage commands over the shared static USBInterface buffers. Initialise sends one
 * set-config command. EraseSectors sends a start-erase command and, if that succeeds, polls an
 * is-erased command until the reply is no longer 1 or a poll budget based on the sector count runs
 * out. During polling a cancel request from LoggingData sends a CancelMessage. Progress dots go to
 * the console.
 */
using System;
using System.Threading;
using CALVERENCommon;
using CALVERENCommon.USBInterface;
using CALVERENCommon.ExceptionLog;
using ValtaVan.CALVERENData;

namespace ValtaVan.CALVERENMessage
{
    public class EmmcMessage
    {

        #region Public methods

        /// <summary>
        /// Creates new instance of the EmmcMessage class
        /// </summary>
        public EmmcMessage()
        {
        }

        /// <summary>
        /// Initialise the device
        /// </summary>
        /// 
        public int Initialise()
        {
            // Returns SendCommand's code unchanged, or -1 if an exception is thrown. Unlike the
            // codec control, device error codes pass straight through to the caller.
            int err = 0;
            
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                // Services
                uint USBCMD_SERVICE_STORAGE = 3;    //(USBCMD_SERVICE_FLASH_CNFG)

                // Destinations
                uint USBCMD_DESTINATION_STORAGE = 3;    //Destination Flash Config

                USBInterface.SetCommandMessage((int)Commands.COMMAND_SETTINGS_INDEX, USBCMD_SERVICE_STORAGE);
                USBInterface.SetCommandMessage((int)Commands.COMMAND_DESTINATION_INDEX, USBCMD_DESTINATION_STORAGE);

                //-----------------------------------------------------------------
                //Message ID Index
                //-----------------------------------------------------------------
                uint USBCMD_FLASH_CNFG_SET_CONFIG = 301;

                // Set message ID
                USBInterface.SetCommandMessage((int)Commands.MESSAGE_ID_INDEX, USBCMD_FLASH_CNFG_SET_CONFIG);

                // Send the command
                err = USBInterface.SendCommand();

                Console.WriteLine("Initialise Response {0}", err);

                uint val = USBInterface.GetResponseMessage((int)0);

            }
            catch (Exception exc)
            {
                ExceptionLog.Instance.Write("Exception in EMMC Message Initialise", exc);   
                err = -1;
            }
            return err;
        }

        /// <summary>
        /// Erase sectors
        /// </summary>
        public int EraseSectors(UInt32 u32StartSector, UInt32 u32NoSectors)
        {
            int err = 0;
            
            try
            {
                // The poll budget uses integer division. The do-while runs once before the test
                // and the post-decrement allows attempts+1 polls in total. For 95 sectors,
                // attempts is 3, giving 4 polls of at least 100 ms each. Fewer than 30 sectors
                // gives exactly one poll.
                int attempts = (int)(u32NoSectors/30);
                int sleepTime = 100;
                int waitCount = 0;

                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                // Services
                uint USBCMD_SERVICE_SECTOR_ERASE = 5;    //USBCMD_SERVICE_FLASH_ERASE
                
                // Destinations
                uint USBCMD_DESTINATION_SECTOR_ERASE = 3;    //USBCMD_DESTINATION_FLASH (User Flash)

                USBInterface.SetCommandMessage((int)Commands.COMMAND_SETTINGS_INDEX, USBCMD_SERVICE_SECTOR_ERASE);
                USBInterface.SetCommandMessage((int)Commands.COMMAND_DESTINATION_INDEX, USBCMD_DESTINATION_SECTOR_ERASE);

                //-----------------------------------------------------------------
                //Message ID Index
                //-----------------------------------------------------------------
                uint USBCMD_START_SECTOR_ERASE = 305;    

                // Set message ID
                USBInterface.SetCommandMessage((int)Commands.MESSAGE_ID_INDEX, USBCMD_START_SECTOR_ERASE);

                // Set start sector
                USBInterface.SetCommandMessage((int)Commands.COMMAND_DATA_INDEX_1, u32StartSector);
       

                // Set sector count
                USBInterface.SetCommandMessage((int)Commands.COMMAND_DATA_INDEX_2, u32NoSectors);

                // Send the command
                err = USBInterface.SendCommand();

                Console.WriteLine("Sector Erase Start Response {0}", err);

                // kick of sector erase
                if (err == 0)
                {
                    // No reset or init call is made between the two commands, so the poll goes out
                    // from the same buffers with only the settings, destination and message ID
                    // slots rewritten.
                    USBInterface.SetCommandMessage((int)Commands.COMMAND_SETTINGS_INDEX, 3);
                    USBInterface.SetCommandMessage((int)Commands.COMMAND_DESTINATION_INDEX, 3);

                    //-----------------------------------------------------------------
                    //Message ID Index
                    //-----------------------------------------------------------------
                    uint USBCMD_IS_SECTOR_ERASED = 306;    

                    // Set message ID
                    USBInterface.SetCommandMessage((int)Commands.MESSAGE_ID_INDEX, USBCMD_IS_SECTOR_ERASED);

                    do
                    {
                        // Wait before polling
                        Thread.Sleep(sleepTime);

                        // Send the command
                        err = USBInterface.SendCommand();
                        
                        // A cancel replaces err with the CancelMessage result, so the loop then
                        // stops unless that result is 1.
                        if (LoggingData.Instance.Cancel)
                        {
                            // Send cancel
                            CancelMessage cancelMsg = new CancelMessage();
                            err = cancelMsg.Send();
                        }


                        // waitCount starts at 0, so the first poll prints a newline and a dot.
                        // After that there is a dot every 10 polls, about one per second at 100 ms
                        // sleeps, and a new line every 600 polls.
                        if ((waitCount % 10) == 0)
                        {
                            if ((waitCount % 600) == 0)
                            {
                                Console.WriteLine();
                            }
                            // For progress indication
                            Console.Write(".");
                        }

                        waitCount++;
                    } while (attempts-- > 0 && err == 1);
                 }

                Console.WriteLine();
                
                // These checks also run when the start command itself returned non-zero, because
                // the poll block is skipped in that case. A result of 1 is turned into 0, so a
                // timeout is reported to the caller as success. A result of 5 and other codes are
                // returned as they are.
                if (err == 5) 
                {
                    // erase will have been cancelled
                    Console.WriteLine("Sector Erase Cancelled");
                }
                else if (err == 1)
                {
                    // Timeout
                    Console.WriteLine("Sector Erase timeout");
                    
                    // carry on after a timeout
                    err = 0;
                }
                else if (err != 0)
                {
                    Console.WriteLine("Sector Erase failed {0}", err);
                }

            }
            catch (Exception exc)
            {
                ExceptionLog.Instance.Write("Exception in EMMC Message Sextor Erase", exc);
                // Exceptions from any step, including the cancel send, return -1.
                err = -1;
            }
            return err;
        }
        #endregion
    }
}
