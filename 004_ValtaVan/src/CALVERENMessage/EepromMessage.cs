/*
 * Reads and writes device EEPROM through the static command and response buffers of USBInterface.
 * Each method resets and initialises both buffers, then fills command words 0 to 4 in order: word
 * count, protocol level, command ID, command length and address. It calls SendCommand and either
 * reads response words or clears the buffers again. Because the buffers are shared and static, one
 * call must finish before the next starts, and each call rebuilds its whole message. Exceptions
 * are logged, not rethrown, and the return value is whatever SendCommand gave, or 0 if the failure
 * came before the send.
 */
using System;
using System.Linq;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.Utilities;
using CALVERENCommon.LanguageData;
using System.Windows.Forms;
using CALVERENCommon.USBInterface;

namespace ValtaVan.CALVERENMessage
{
    public partial class EepromMessage
    {
        /// <summary>
        /// Public EEPROM address constants; each is a value the read and write methods accept as
        /// ulAddress.
        /// </summary>
        public const UInt32 EE_ADR_ENABLEMENT = 0x0580;
        public const UInt32 EE_ADR_AERIAL_EN = 0x0080;
        public const UInt32 EE_ADR_CUSTOM_FREQ = 0x0900;
        public const UInt32 EE_ADR_COMPASS_EN = 0x081B;
        public const UInt32 EE_ADR_MENU_AND_LOG_MODE = 0x810;

        public EepromMessage()
        {
        }

        /// <summary>
        /// Sends one read request and returns SendCommand's result; the value read comes back
        /// through ulData from response word 5.
        /// </summary>
        public static int Read(UInt32 ulAddress, ref UInt32 ulData, bool isForMagnetometer = false)
        {
            int nResult = 0;
            try
            {
                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();
                CALVERENCommon.USBInterface.USBInterface.InitCommandMessage();
                CALVERENCommon.USBInterface.USBInterface.InitResponseMessage();
                // The flag only picks the command ID: true sends 905 and false sends 902, the same
                // ID ReadUInt32 uses.
                UInt32 ulCommandID = isForMagnetometer ? 905u : 902u;

                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(0, 5);	/* Command word length, taking into account the whole message and the checksum*/
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 6);	/* Build protocol level message */

                /* Build application level Request Message */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(2, ulCommandID);	/* Command ID */
                // This read asks for a command length of 1, while ReadUInt32 sends 4 with the same
                // ID 902.
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, 1);	/* Command Length */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(4, ulAddress);	/* De la forma que sea se pone en 32 bits */

                // Response words are taken only after SendCommand returns, so they belong to this
                // request.
                nResult = CALVERENCommon.USBInterface.USBInterface.SendCommand();

                UInt32 ulStatus = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(3);
                UInt32 ulResponseLength = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(4);
                // If an exception is thrown before this assignment, ulData keeps the value the
                // caller passed in.
                ulData = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(5);

                UInt32 ulCheckSum = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(0);

            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write(LanguageData.Instance.GetTagFromName("EXCPT_READEEPROM"), e);
            }

            return nResult;
        }

        /// <summary>
        /// Builds a 32-bit value from four magnetometer reads at ulAddress to ulAddress+3, lowest
        /// address in the lowest byte; bytes 0x11, 0x22, 0x33, 0x44 give 0x44332211.
        /// </summary>
        public static bool ReadWord(UInt32 ulAddress, ref UInt32 ulData)
        {
            UInt32 ulLocalData = 0;
            
            int iResRead = EepromMessage.Read(ulAddress, ref ulLocalData, true);
            // Only the low byte of each read is kept, so any higher bits in the response word are
            // dropped.
            ulData = ulLocalData & 0xFF;
            
            // Results are OR'ed, so a nonzero result from any read makes the total nonzero, but
            // which read failed is lost.
            iResRead |= EepromMessage.Read(ulAddress + 1, ref ulLocalData, true);
            ulData |= (ulLocalData << 8) & 0xFF00;
            
            iResRead |= EepromMessage.Read(ulAddress + 2, ref ulLocalData, true);
            ulData |= (ulLocalData << 16) & 0xFF0000;
            
            iResRead |= EepromMessage.Read(ulAddress + 3, ref ulLocalData, true);
            ulData |= (ulLocalData << 24) & 0xFF000000;
            
            // True only when all four reads returned 0.
            return iResRead == 0;
        }

        /// <summary>
        /// Same exchange as Read with ID 902, but it asks for command length 4 and has no
        /// magnetometer option.
        /// </summary>
        public static int ReadUInt32(UInt32 ulAddress, ref UInt32 ulData)
        {
            int nResult = 0;
            try
            {
                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();
                CALVERENCommon.USBInterface.USBInterface.InitCommandMessage();
                CALVERENCommon.USBInterface.USBInterface.InitResponseMessage();

                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(0, 5);	/* Command word length, taking into account the whole message and the checksum*/
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 6);	/* Build protocol level message */

                /* Build application level Request Message */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(2, 902);	/* Command ID */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, 4);	/* Command Length */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(4, ulAddress);	/* De la forma que sea se pone en 32 bits */

                nResult = CALVERENCommon.USBInterface.USBInterface.SendCommand();

                UInt32 ulStatus = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(3);
                UInt32 ulResponseLength = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(4);
                ulData = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(5);

                UInt32 ulCheckSum = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(0);

            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write(LanguageData.Instance.GetTagFromName("EXCPT_READEEPROM"), e);
            }

            return nResult;

        }

        /// <summary>
        /// Writes one 32-bit value: word 4 holds the address, word 5 the data, with protocol level
        /// 3 and command ID 901.
        /// </summary>
        public static int Write(UInt32 ulAddress, UInt32 ulData)
        {
            int nResult = 0;
            try
            {
                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();
                CALVERENCommon.USBInterface.USBInterface.InitCommandMessage();
                CALVERENCommon.USBInterface.USBInterface.InitResponseMessage();

                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(0, 6);	/* Command word length, taking into account the whole message and the checksum*/
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 3);	/* Build protocol level message */

                /* Build application level Request Message */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(2, 901);	/* EEPROM Write */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, 2);	/* Command Length */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(4, ulAddress);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(5, ulData);

                nResult = CALVERENCommon.USBInterface.USBInterface.SendCommand();

                // The shared buffers are reset right after the send, and no response words are
                // read by this method.
                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();

            }
            catch (Exception e)
            {
                // Write failures are logged under the same EXCPT_READEEPROM tag as the reads.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write(LanguageData.Instance.GetTagFromName("EXCPT_READEEPROM"), e);
            }

            return nResult;
        }


        /*	Bytes are written starting from the higher part of the first UInt32
         *	All the bytes written in one "Write" are fit into the same UInt32 as long as they reach the boundary*/
        public static int Write(UInt32 ulAddress, byte[] u8Data, UInt32 ulLength)
        {
            int nResult = 0;
            try
            {
                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();
                CALVERENCommon.USBInterface.USBInterface.InitCommandMessage();
                CALVERENCommon.USBInterface.USBInterface.InitResponseMessage();

                // Rounds the length up to a multiple of 4: 5 becomes 8, 8 stays 8 and 0 stays 0.
                if (ulLength % 4 != 0)
                {
                    ulLength += (4 - ulLength % 4);
                }

                // Array.Resize gives a new array, zero-filling added bytes or cutting extra ones;
                // the caller's array reference is unchanged because u8Data is not passed by ref.
                Array.Resize(ref u8Data, (int)ulLength);

                UInt32[] ulData = new UInt32[ulLength / 4];

                ulData = CALVERENCommon.Utilities.Utilities.ConvertFromByteArray(u8Data);

                // The word count grows with the data; 8 bytes give 2 data words and a count of 8.
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(0, 6 + ulLength / 4);	/* Command word length, taking into account the whole message and the checksum*/
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 3);	/* Build protocol level message */

                /* Build application level Request Message */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(2, 901);	/* EEPROM Write */
                // Unlike the single-value Write, which sends 2 here, this sends the padded byte
                // count, such as 8.
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, ulLength);	/* Command Length */
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(4, ulAddress);


                // Data words follow the address from word 5 on; the loop runs over the converted
                // array, not over ulLength / 4.
                for (int i = 0; i < ulData.Length; i++)
                {
                    CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(5 + i, ulData[i]);

                }

                nResult = CALVERENCommon.USBInterface.USBInterface.SendCommand();

                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();

            }
            catch (Exception e)
            {
                // Logged under the read tag, as in every other method here.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write(LanguageData.Instance.GetTagFromName("EXCPT_READEEPROM"), e);
            }

            return nResult;
        }
    }
}
