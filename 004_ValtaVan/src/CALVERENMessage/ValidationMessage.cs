/*
 * Drives a connected device over USB through a frequency validation and a magnetometer self test,
 * comparing fresh readings with values held in its memory. Each private sender rebuilds one
 * command in the static USBInterface buffers, fills the length, routing, command and data words,
 * sends it, and stops on a non-zero code. Send reads eight stored words for one frequency band,
 * programs the signal, averages ten located-vector packets for each of five channels and checks
 * seven ratios against web-service tolerances. MagnetometerSelfTesting reads one stored reference,
 * enables the magnetometer, averages ten packets and tests the mean against a ten-percent band.
 */
namespace ValtaVan.CALVERENMessage
{
    using System;
    using System.Collections.Generic;
    using ValtaVan.SystemMessageData;
    using CALVERENCommon.LanguageData;
    using CALVERENCommon.CALVERENCalibrationData;
    using CALVERENCommon.USBInterface;
    using CALVERENCommon.ExceptionLog;
    using System.Threading;
    using CALVERENCommon.WebServiceInterface;
    using System.Globalization;

    /// <summary>
    /// Keeps no instance state. Apart from the constants, every value lives in locals, parameters
    /// or the static USBInterface, so an instance can be created just to call Send or
    /// MagnetometerSelfTesting.
    /// </summary>
    public class ValidationMessage
    {
        #region Enumerations

        /// <summary>
        /// Names the channels that SelectChannelMask maps to category masks. UNDEFINED has no case
        /// there, so it makes that method return false and leave its outputs untouched.
        /// </summary>
        public enum CalibrationChannel
        {
            TOP,
            ACC_TOP,
            BOTTOM,
            ACC_BOTTOM,
            VERT_TOP,
            VERT_BOTTOM,
            M90,
            MAGNETOMETER,
            ACC_TOP_PCM,
            ACC_BOT_PCM,
            UNDEFINED
        }

        /// <summary>
        /// Chooses both the stored parameter block that Send reads and the programming branch it
        /// takes. Only High versus anything else is tested.
        /// </summary>
        public enum Frequency : byte
        {
            Low = 0x00,
            High = 0x01
        }

        /// <summary>
        /// SendRFGain sends the raw byte value, so Low goes out as 0, High as 1 and Undefined as 2.
        /// Send only ever uses High.
        /// </summary>
        public enum Gain : byte
        {
            Low = 0x00,
            High = 0x01,
            Undefined = 0x02
        }

        /// <summary>
        /// Decodes the third word of a stored frequency block after it is truncated to one byte.
        /// The numbering runs opposite to Gain, with High as 0 and Low as 1, so a stored 0 selects
        /// the high-gain formula for divFreq in Send.
        /// </summary>
        public enum HighLow : byte
        {
            High = 0x00,
            Low = 0x01,
            Undefined = 0x02
        }

        /// <summary>
        /// Its integer value fills the third data word of the FREQUENCY command. Send always passes
        /// THREEWR, whose value is 0.
        /// </summary>
        public enum ThreeWR_Square
        {
            THREEWR,
            SQUAREWAVE,
            UNDEFINED
        }

        #endregion

        /// <summary>
        /// Base address added to every memory offset read through ReadValue. It gives 16384 + 1536
        /// = 17920 for the low block, 16384 + 1600 = 17984 for the high block, and 16384 + 1728 =
        /// 18112 for the magnetometer reference.
        /// </summary>
        private const int EEPROMBASEADDRESS = 16384;
        /// <summary>
        /// Start offset of the low-frequency block. Send reads eight words at steps of 2, covering
        /// offsets 1536 through 1550, which stays below the high block's start at 1600, so the two
        /// blocks never overlap.
        /// </summary>
        private const int SELECTPRESCALARLOW = 1536;
        private const int SELECTPRESCALARHIGH = 1600;
        /// <summary>
        /// Offset of the single stored reference magnitude. MagnetometerSelfTesting converts it to
        /// a float and widens it into its pass band.
        /// </summary>
        private const int MAGNETOMETERSELFTESTOFFSET = 1728;

        /// <summary>
        /// Raw routing values written into the TomCat word by ReadValue and
        /// GetLocatedVectorResults. The other senders take their routing from
        /// MRXMessageIndex.MRXCommandMessageIndex entries instead.
        /// </summary>
        private const uint TOMCAT_READRAM = 4;
        private const uint TOMCAT_LOCATEDVECTOR = 19;

        public ValidationMessage() { }

        /// <summary>
        /// Sends RESET routed to the codec. PacketLength is written as the index of the first data
        /// word plus a small count, here Data + 1 for one word. Send calls this first, and a
        /// non-zero result stops the validation before the RF gain is set.
        /// </summary>
        private int SendResetDriver()
        {
            int nErrorCheck = 0;
            try
            {
                // The same three calls open every exchange in this class, and they come before any
                // word of the new command is written into the shared static buffers.
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                // The one data word carries the MRX test-mode identifier taken from
                // MRXMessageIndex.TestModeIdentifier.
                uint u32DeviceType = (UInt32)MRXMessageIndex.TestModeIdentifier.MRX;
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.RESET);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32DeviceType);
                // A non-zero code from SendCommand returns at once, before the response is read.
                // Every caller in this file treats any non-zero value as failure.
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendResetDriver", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Sends RFGAIN to the codec with the gain's byte value as its only data word. For example,
        /// Gain.High goes out as 1. It returns the SendCommand code, so 0 means the send succeeded.
        /// </summary>
        private int SendRFGain(Gain curGain)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                uint u32DeviceType = (byte)curGain;
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.RFGAIN);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32DeviceType);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                return nErrorCheck;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendRFGain", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Sends VOLUME with one data word made by USBMessage.ConvertToU32 from the level narrowed
        /// to float. The double argument therefore keeps only float precision.
        /// MagnetometerSelfTesting sends 4.0 before measuring and 0.001 afterwards.
        /// </summary>
        private int SendVolume(double sdVolume)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                uint u32DeviceType = USBMessage.ConvertToU32((float)sdVolume);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.VOLUME);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32DeviceType);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                return nErrorCheck;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendRFFrequency", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// This function is to turn on or off the magnetometer when in magnetometer self test testing. 
        /// When in System Validation Test testing, the Magnetometer should always be off.
        /// </summary>
        /// <param name="onOff"></param>
        /// <returns></returns>
        public int SendMagnetometerEnable(bool onOff)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                // Convert.ToUInt32 maps true to 1 and false to 0, and that number becomes the
                // single data word of MAG_EN.
                uint u32DeviceType = Convert.ToUInt32(onOff);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.MAG_EN);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32DeviceType);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                return nErrorCheck;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendRFFrequency", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Builds a SETHPCALIBRATION command routed to the codec without writing any data word.
        /// After a successful send it reads word 3 of the response.
        /// </summary>
        private int SendSetHPCalibration(uint onOff)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.SETHPCALIBRATION);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                int HIGH_PASS_OUTPUT = 3;
                onOff = USBInterface.GetResponseMessage(HIGH_PASS_OUTPUT);
                return nErrorCheck;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendSetHPCalibration", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Reads one byte of magnetometer memory. The first data word carries the MagnetometerRead
        /// option and the second carries the address, which gives the length of Data + 2. It
        /// returns false when SendCommand gives a non-zero code. The response words, ulData
        /// included, are read whether or not the send succeeded.
        /// </summary>
        public static bool SendMagnetometerEERead(UInt32 ulAddress, ref UInt32 ulData)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 2);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToMagnetometer);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.MagnetometerCommands.EEWRITE);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, (uint)MRXMessageIndex.MRXCommandMessageEEPromOptions.MagnetometerRead);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 1, ulAddress);
                nErrorCheck = USBInterface.SendCommand();
                // Response words Data + 3 and Data + 4 go into locals. Word Data + 5 becomes the
                // value that ReadWord masks down to its low byte.
                UInt32 dataValid = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 3);
                UInt32 address = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 4);
                ulData = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 5);
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendMagnetometerEERead", ex);
            }
            if (nErrorCheck != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Assembles a 32-bit value from four consecutive byte addresses, with the lowest address
        /// in the lowest byte. For example, bytes 0x12, 0x34, 0x56 and 0x78 at ulAddress through
        /// ulAddress + 3 give 0x78563412. The masks keep only the low byte of each read, so high
        /// bits in a reply cannot spill into other bytes. All four reads happen even after an
        /// earlier failure, and the result is true only if every read succeeded.
        /// </summary>
        public static bool ReadWord(UInt32 ulAddress, ref UInt32 ulData)
        {
            UInt32 ulWordData = 0U;
            bool IsSuccess = SendMagnetometerEERead(ulAddress, ref ulWordData);
            ulData = (ulWordData & 0xff);
            bool IsSuccessRead1 = SendMagnetometerEERead(ulAddress + 1, ref ulWordData);
            ulData |= ((ulWordData << 8) & 0xff00);
            bool IsSuccessRead2 = SendMagnetometerEERead(ulAddress + 2, ref ulWordData);
            ulData |= ((ulWordData << 16) & 0xff0000);
            bool IsSuccessRead3 = SendMagnetometerEERead(ulAddress + 3, ref ulWordData);
            ulData |= ((ulWordData << 24) & 0xff000000);
            return IsSuccess && IsSuccessRead1 && IsSuccessRead2 && IsSuccessRead3;
        }

        /// <summary>
        /// Sends FREQUENCY to the codec with three data words: the NCO divisor, the prescaler
        /// divisor and the wave type. Only the high-frequency branch of Send calls it, passing the
        /// stored divisor and prescaler together with THREEWR.
        /// </summary>
        private int SendFrequency(int iNcoDiv_Divisor, int iPreScaler_Divisor, int iOutFreq)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, 6);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.FREQUENCY);
                /* Divisor that's used to derive the ouput frequency*/
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, (uint)iNcoDiv_Divisor);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 1, (uint)iPreScaler_Divisor);
                /* Command type 3W/R or Square Wave */
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 2, (uint)iOutFreq);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendFrequency", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Reads one word at u32Address and takes the value from response word Data + 3. When the
        /// send fails, or an exception is logged before the last read, u32Value keeps whatever it
        /// held, so callers check the return code before using it. Send wraps its reads in codec
        /// Control READ and WRITE calls, but MagnetometerSelfTesting calls it without them.
        /// </summary>
        protected int ReadValue(UInt32 u32Address, ref UInt32 u32Value)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                // Routing uses the raw TOMCAT_READRAM value, and the address is the single data
                // word.
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, TOMCAT_READRAM);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.READ_RAM);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32Address);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                u32Value = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0 + 3);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CalibrationMessage::MagnetometerSelfTesting", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Sends SET3WR_SQUAREWAVE with two data words: a divisor and an on/off flag. Send starts
        /// the signal with half the stored divisor and 1, for example 1499 &gt;&gt; 1 = 749. It
        /// stops the signal with 9375 and 0.
        /// </summary>
        protected int SendSelfTest(UInt32 u32Divisor, UInt32 u32OnOff)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (int)MRXMessageIndex.USBCommandMessageIndex.Data + 2);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.SET3WR_SQUAREWAVE);

                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32Divisor);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 1, u32OnOff);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CalibrationMessage::SendSelfTest", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Sends START_TESTING with no data words, so the length is just Data + 0. Only the
        /// low-frequency branch of Send calls it, 20 ms before it sets the return power.
        /// </summary>
        private int SendStartTesting()
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (int)MRXMessageIndex.USBCommandMessageIndex.Data + 0);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.START_TESTING);

                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                UInt32 results = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0 + 3);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendStartTesting", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Sends SETRETURNPOWERDB with one data word encoded by USBMessage.ConvertToU32. Send
        /// passes either divFreq from the high branch or fSquareWave from the low branch, each
        /// wrapped in codec Control READ and WRITE calls. MagnetometerSelfTesting passes 4.
        /// </summary>
        private int SendReturnPower_DB(float fValue)
        {
            int nErrorCheck = 0;
            try
            {
                uint u32DeviceType = USBMessage.ConvertToU32(fValue);
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (int)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.SETRETURNPOWERDB);

                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, u32DeviceType);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendReturnPower_DB", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Sends DISPATCH with one data word and then waits 10 ms after a successful reply.
        /// GetLocatedVectorResults is its only caller in this file, and the word it carries there
        /// is always a channel category mask chosen by SelectChannelMask.
        /// </summary>
        private int SendDispatch(uint waitMilliSec)
        {
            int nErrorCheck = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 1);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, (uint)MRXMessageIndex.MRXCommandMessageIndex.ToCodec);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.DISPATCH);

                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Data + 0, waitMilliSec);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);

                System.Threading.Thread.Sleep(10);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ValidationMessage::SendDispatch", ex);
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Dispatches on category ch, waits three seconds, and then requests located-vector
        /// results. It appends results entries to LocatedList without clearing the list, so callers
        /// clear it between channels. A failed send returns that send's code. An exception is
        /// logged and becomes -1, which can leave only part of the entries appended.
        /// </summary>
        private int GetLocatedVectorResults(int results, ref List<LocateVector> LocatedList, int ch)
        {
            int nErrorCheck = 0;

            try
            {
                nErrorCheck = SendDispatch((uint)ch);
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                System.Threading.Thread.Sleep(3000);

                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                // The length is Data + 0 because the request has no data words; the channel was
                // already chosen by the preceding DISPATCH.
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.PacketLength, (uint)MRXMessageIndex.USBCommandMessageIndex.Data + 0);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.TomCat, TOMCAT_LOCATEDVECTOR);
                USBInterface.SetCommandMessage((int)MRXMessageIndex.USBCommandMessageIndex.Command, (uint)MRXMessageIndex.USBCommand.GET_LOCATED_VEC_RESULTS);
                nErrorCheck = USBInterface.SendCommand();
                if (nErrorCheck != 0)
                {
                    return nErrorCheck;
                }
                UInt32 u32Return = USBInterface.GetResponseMessage((int)MRXMessageIndex.USBResponseMessageIndex.Data + 0);
                // Result words start at Data + 3. Entry i takes its magnitude from word
                // resultCount + i, while the five phases come from fixed offsets added to
                // resultCount, so every entry in one call carries the same phase values. With
                // results set to 10, the magnitudes come from words resultCount through
                // resultCount + 9.
                int resultCount = (int)MRXMessageIndex.USBResponseMessageIndex.Data + 0 + 3;
                for (int i = 0; i < results; ++i)
                {
                    LocateVector lv = new LocateVector();
                    UInt32 lvCH1Magnitude = USBInterface.GetResponseMessage(resultCount + i);
                    // ConvertToSingle turns the raw word into a float. CH1Magnitude is the only
                    // field that callers in this file average.
                    lv.CH1Magnitude = USBMessage.ConvertToSingle(lvCH1Magnitude);
                    lv.CH1Phase = USBInterface.GetResponseMessage(resultCount + (int)MRXMessageIndex.USBResponseMessageIndex.CH1Phase);
                    lv.CH2Phase = USBInterface.GetResponseMessage(resultCount + (int)MRXMessageIndex.USBResponseMessageIndex.CH2Phase);
                    lv.CH3Phase = USBInterface.GetResponseMessage(resultCount + (int)MRXMessageIndex.USBResponseMessageIndex.CH3Phase);
                    lv.CH4Phase = USBInterface.GetResponseMessage(resultCount + (int)MRXMessageIndex.USBResponseMessageIndex.CH4Phase);
                    lv.CH5Phase = USBInterface.GetResponseMessage(resultCount + (int)MRXMessageIndex.USBResponseMessageIndex.CH5Phase);
                    LocatedList.Add(lv);
                }
                System.Threading.Thread.Sleep(10);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CalibrationMessage::SendGetLocatedVectorResults", ex);
                nErrorCheck = -1;
            }
            return nErrorCheck;
        }

        /// <summary>
        /// Writes a category mask into nCategoryMask and 0 into nChannelMask, then returns true.
        /// UNDEFINED, or any value outside the enum, returns false and leaves both outputs
        /// unchanged. Channels share masks in pairs: TOP and ACC_BOTTOM both get
        /// CategoryMask.BHZMASK, and ACC_TOP and BOTTOM both get CategoryMask.BHXYMASK.
        /// </summary>
        private bool SelectChannelMask(CalibrationChannel curChannel, ref int nChannelMask, ref int nCategoryMask)
        {
            bool result = true;
            switch (curChannel)
            {
                case CalibrationChannel.TOP:
                    nChannelMask = 0;
                    nCategoryMask = CategoryMask.BHZMASK;
                    break;

                case CalibrationChannel.ACC_TOP:
                    nChannelMask = 0;
                    nCategoryMask = CategoryMask.BHXYMASK;
                    break;

                case CalibrationChannel.BOTTOM:
                    nChannelMask = 0;
                    nCategoryMask = CategoryMask.BHXYMASK;
                    break;

                case CalibrationChannel.ACC_BOTTOM:
                    nChannelMask = 0;
                    nCategoryMask = CategoryMask.BHZMASK;
                    break;

                case CalibrationChannel.VERT_TOP:
                    nChannelMask = 0;
                    nCategoryMask = (int)MRXMessageIndex.ChannelCategoryMask.BPSMASK;
                    break;

                case CalibrationChannel.VERT_BOTTOM:
                    nChannelMask = 0;
                    nCategoryMask = (int)MRXMessageIndex.ChannelCategoryMask.VPSMASK;
                    break;

                case CalibrationChannel.M90:
                    nChannelMask = 0;
                    nCategoryMask = (int)MRXMessageIndex.ChannelCategoryMask.M90MASK;
                    break;

                case CalibrationChannel.MAGNETOMETER:
                    nChannelMask = 0;
                    nCategoryMask = (int)MRXMessageIndex.ChannelCategoryMask.MAGMASK;
                    break;
                // The PCM channels take their masks from CategoryMask, while VERT_TOP and
                // VERT_BOTTOM take theirs from MRXMessageIndex.ChannelCategoryMask. These are
                // separate definitions, even where the member names match.
                case CalibrationChannel.ACC_TOP_PCM:
                    nChannelMask = 0;
                    nCategoryMask = CategoryMask.BPSMASK;
                    break;
                case CalibrationChannel.ACC_BOT_PCM:
                    nChannelMask = 0;
                    nCategoryMask = CategoryMask.VPSMASK;
                    break;
                default:
                    result = false;
                    break;
            } // Perform SelectChannelMask
            return result;
        }

        /// <summary>
        /// Runs the validation for one frequency band and reports through freqData and the system
        /// message log. It returns the code of the first failing step, -1 when an exception is
        /// caught, and 0 when every step finishes. When it returns 0, freqData.Status holds pass or
        /// fail. Early error returns leave Status as the caller set it, because only the end of the
        /// method and the catch assign it.
        /// </summary>
        public int Send(Frequency frequency, ref ValidationFrequencyData freqData)
        {
            int nErrorCheck = 0;
            string str = string.Empty;

            try
            {
                // The order is reset, a 20 ms pause, high RF gain, then another 20 ms pause. Each
                // failure posts its localized error and returns its code before any memory is
                // read.
                nErrorCheck = SendResetDriver();
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                        RegistryKey.STR_RESETDRIVERERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }

                System.Threading.Thread.Sleep(20);

                nErrorCheck = SendRFGain(Gain.High);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                        RegistryKey.STR_RF_ERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }

                System.Threading.Thread.Sleep(20);

                int iFrequency = 0;
                // Chooses the block start: High reads from 16384 + 1600 = 17984, and anything else
                // reads from 16384 + 1536 = 17920. The same test chooses the programming branch
                // further down.
                if (frequency == Frequency.High)
                {
                    iFrequency = SELECTPRESCALARHIGH;
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID
                        , RegistryKey.STR_HIGHFREQUENCYSELECT);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                }
                else
                {
                    iFrequency = SELECTPRESCALARLOW;
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                        RegistryKey.STR_LOWFREQUENCYSELECT);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                }
                CodecMessage codecMsg = new CodecMessage();

                str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                       RegistryKey.STR_READINGEEPROM);
                SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);

                // The memory reads sit between a Control READ call and a Control WRITE call. A
                // failed READ control posts two error lines and a divider, then returns before any
                // value is read.
                nErrorCheck = codecMsg.Control((int)MRXMessageIndex.MRXCommandMessageEEPromOptions.READ);
                if (nErrorCheck != 0)
                {
                    string str1 = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                           RegistryKey.STR_EEPROMCONTROL);
                    string str2 = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                           RegistryKey.STR_EEPROMCONTROLERROR);
                    SytemMessageData.Instance.Text(str1, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    return nErrorCheck;
                }

                UInt32 u32Value = 0;
                // Eight reads at steps of 2 fill the record in a fixed order: divisor, prescaler,
                // gain mode, then the old horizontal top, horizontal bottom, vertical top,
                // vertical bottom and M90 results. For the low block the addresses run 17920,
                // 17922 and so on up to 17934. A failed read posts the same error and returns, and
                // any fields already read stay stored in freqData.
                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                // The divisor is stored as read. It later sets fSquareWave and the FREQUENCY
                // command, and, halved, the self-test signal.
                freqData.Divisor = u32Value;
                iFrequency += 2;

                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }

                // The prescaler word is cast to int. It is sent with FREQUENCY and enters divFreq
                // through (PreScaler + 1) * 12.
                freqData.PreScaler = (int)u32Value;
                iFrequency += 2;

                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                // Only the low byte is kept, so a stored 0x0101 becomes 1, which is HighLow.Low.
                // The gain mode stays local and only decides the sign of divFreq.
                HighLow highLow = (HighLow)(byte)u32Value;
                iFrequency += 2;
                Console.WriteLine("Divisor: {0}, prescaler: {1}, high-low gain: {2}",
                                                 freqData.Divisor, freqData.PreScaler, highLow);

                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                // The old results are decoded with ConvertToSingle. They become the reference side
                // of every ratio check further down.
                freqData.OldHorizontalTopResult = USBMessage.ConvertToSingle(u32Value);
                iFrequency += 2;
                Console.WriteLine("Old Horizontal Top pPcm: {0}", freqData.OldHorizontalTopResult);

                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }

                freqData.OldHorizontalBottomResult = USBMessage.ConvertToSingle(u32Value);
                iFrequency += 2;
                Console.WriteLine("Old Horizontal Bottom pPcm: {0}", freqData.OldHorizontalBottomResult);

                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                freqData.OldVerticalTopResult = USBMessage.ConvertToSingle(u32Value);
                iFrequency += 2;
                Console.WriteLine("Old Vertical Top pPcm: {0}", freqData.OldVerticalTopResult);

                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }

                freqData.OldVerticalBottomResult = USBMessage.ConvertToSingle(u32Value);
                iFrequency += 2;
                Console.WriteLine("Old Vertical Bottom pPcm: {0}", freqData.OldVerticalBottomResult);



                nErrorCheck = ReadValue((uint)(EEPROMBASEADDRESS + iFrequency), ref u32Value);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_READVALUEERROR);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                freqData.OldM90Result = USBMessage.ConvertToSingle(u32Value);
                iFrequency += 2;
                Console.WriteLine("Old M90 pPcm: {0}", freqData.OldM90Result);

                str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_EEPROMREADCOMPLETED);
                SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                // This WRITE control ends the read sequence. If it fails, the method returns
                // before anything is programmed.
                nErrorCheck = codecMsg.Control((int)MRXMessageIndex.MRXCommandMessageEEPromOptions.WRITE);
                if (nErrorCheck != 0)
                {
                    string str1 = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                           RegistryKey.STR_EEPROMCONTROL);
                    string str2 = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                           RegistryKey.STR_EEPROMCONTROLERROR);
                    SytemMessageData.Instance.Text(str1, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                // Computed in double and then narrowed to float. For example, a divisor of 1499
                // gives 1.5e8 / 1500 = 100000. fSquareWave feeds the low branch's return power and
                // appears in every later error message.
                float fSquareWave = (float)(1.5e8 / (freqData.Divisor + 1));
                Console.WriteLine("Frequency: {0}", fSquareWave);
                ThreeWR_Square curWaveType = ThreeWR_Square.THREEWR;

                // Only the high branch sends FREQUENCY with the stored divisor, prescaler and wave
                // type. The low branch sends START_TESTING instead and does not send the divisors.
                if (frequency == Frequency.High)
                {
                    nErrorCheck = SendFrequency((int)freqData.Divisor, freqData.PreScaler, (int)curWaveType);
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                               RegistryKey.STR_FREQUENCYERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }

                    // divFreq is fSquareWave minus 1.5e8 / ((PreScaler + 1) * 12), negated when
                    // the gain mode is Low. With divisor 1499 and prescaler 99, 100000 − 1.5e8 /
                    // 1200 = 100000 − 125000 = −25000 for High and +25000 for Low. Undefined, or
                    // any byte above 1, matches neither test, so divFreq stays 0.
                    float divFreq = 0.0f;
                    if ((byte)highLow == 0)/* High gain */
                    {
                        divFreq = fSquareWave
                                    - 1.5e8f / ((freqData.PreScaler + 1) * 12f);
                    }
                    if (highLow == HighLow.Low)/* Low gain*/
                    {
                        divFreq = -1 * (fSquareWave
                                    - 1.5e8f / ((freqData.PreScaler + 1) * 12f));
                    }
                    // The return power is sent between its own READ and WRITE controls. The WRITE
                    // control runs even when the READ control or the send failed, and the first
                    // non-zero code wins. For example, READ 0, send 3 and WRITE 5 yield 3. If READ
                    // fails, the send is skipped but WRITE is still tried.
                    nErrorCheck = codecMsg.Control((int)MRXMessageIndex.MRXCommandMessageEEPromOptions.READ);
                    if (nErrorCheck == 0)
                        nErrorCheck = SendReturnPower_DB(divFreq);
                    int nWriteError = codecMsg.Control((int)MRXMessageIndex.MRXCommandMessageEEPromOptions.WRITE);
                    if (nErrorCheck == 0)
                        nErrorCheck = nWriteError;
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_DISPATCHERROR) + " Frequency: " + fSquareWave.ToString();
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }
                }
                else
                {
                    // The low branch starts testing, waits 20 ms, and sets the return power to
                    // fSquareWave itself rather than to a difference. It follows the same
                    // READ/WRITE control order and first-error rule as the high branch.
                    nErrorCheck = SendStartTesting();
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_STARTTESTINGERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }
                    System.Threading.Thread.Sleep(20);
                    nErrorCheck = codecMsg.Control((int)MRXMessageIndex.MRXCommandMessageEEPromOptions.READ);
                    if (nErrorCheck == 0)
                        nErrorCheck = SendReturnPower_DB(fSquareWave);
                    int nWriteError = codecMsg.Control((int)MRXMessageIndex.MRXCommandMessageEEPromOptions.WRITE);
                    if (nErrorCheck == 0)
                        nErrorCheck = nWriteError;
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_DISPATCHERROR) + " Frequency: " + fSquareWave.ToString();
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }
                }

                // Start self test
                nErrorCheck = SendSelfTest((uint)freqData.Divisor >> 1, 1);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                            RegistryKey.STR_SELFTESTERROR) + " Frequency: " + fSquareWave.ToString();
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                // The five-second pause follows the start of the self-test signal and comes before
                // any tolerance is fetched or any packet collected.
                System.Threading.Thread.Sleep(5000);

                // These defaults apply when a web-service record is missing. tunedHPParameter
                // 0.001 gives a ratio band of 0.999 to 1.001, and tunedPPcm 0.005 gives 0.995 to
                // 1.005. A record replaces its default whenever GetSystemRecord returns anything
                // other than -1. The text is parsed with the invariant culture, and text that will
                // not parse throws into the outer catch.
                float tunedHPParameter = 0.001f;
                float tunedPPcm = 0.005f;

                string strValue = string.Empty;
                string strComment = string.Empty;
                // The record names differ by band, so high-frequency and low-frequency runs take
                // separate tolerances.
                if (frequency == Frequency.High)
                {
                    if (WebServiceInterface.Instance.GetSystemRecord("HPTUNEPPCM_HIGH_FREQ",
                        ref strValue, ref strComment) != -1)
                    {
                        tunedPPcm = Convert.ToSingle(strValue, CultureInfo.InvariantCulture);
                    }
                    if (WebServiceInterface.Instance.GetSystemRecord("HPTUNEPARAMETERS_HIGH_FREQ",
                        ref strValue, ref strComment) != -1)
                    {
                        tunedHPParameter = Convert.ToSingle(strValue, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    if (WebServiceInterface.Instance.GetSystemRecord("HPTUNEPPCM_LOW_FREQ", ref strValue,
                        ref strComment) != -1)
                    {
                        tunedPPcm = Convert.ToSingle(strValue, CultureInfo.InvariantCulture);
                    }
                    if (WebServiceInterface.Instance.GetSystemRecord("HPTUNEPARAMETERS_LOW_FREQ", ref strValue,
                        ref strComment) != -1)
                    {
                        tunedHPParameter = Convert.ToSingle(strValue, CultureInfo.InvariantCulture);
                    }
                }

                // The iterator sets IsDone to true, so after the first pass the condition fails
                // and the body runs once per call. A pass ends early only through an error return.
                int MAX_RETEST = 5;
                bool IsDone = false;
                for (int nRetried = 0;
                    nRetried <= MAX_RETEST && !IsDone;
                    IsDone = true, nRetried++)
                {
                    int ch;
                    int nChannelMask;

                    // Check TOP Horizontal
                    ch = 0;
                    nChannelMask = 0;
                    SelectChannelMask(CalibrationChannel.TOP, ref nChannelMask, ref ch);

                    // Ten packets are collected per channel. Each average divides the sum by
                    // iPackets rather than by the list count, so it relies on
                    // GetLocatedVectorResults appending exactly that many entries on success.
                    int iPackets = 10;

                    List<LocateVector> LocatedList = new List<LocateVector>();
                    nErrorCheck = GetLocatedVectorResults(iPackets, ref LocatedList, ch);
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                               RegistryKey.STR_GETVECTORRESULTSERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }

                    foreach (LocateVector lv in LocatedList)
                    {
                        // The sums add to whatever freqData.NewHorizontalTopResult already held,
                        // so a true mean needs it to start at 0. For example, magnitudes summing
                        // to 25 give 2.5, but a starting value of 1 gives 2.6.
                        freqData.NewHorizontalTopResult += lv.CH1Magnitude;
                    }
                    freqData.NewHorizontalTopResult /= iPackets;
                    Console.WriteLine("New Horizontal Top HP: {0}", freqData.NewHorizontalTopResult);
                    // Clearing lets the same list serve the next channel, because
                    // GetLocatedVectorResults appends rather than replaces.
                    LocatedList.Clear();


                    // Check BOTTOM Horizontal
                    SelectChannelMask(CalibrationChannel.BOTTOM, ref nChannelMask, ref ch);

                    // The bottom horizontal, vertical top, vertical bottom and M90 reads repeat
                    // the same dispatch, sum, divide and clear steps, each with its own field in
                    // freqData. Any failure returns before the comparisons, with the earlier
                    // averages already stored.
                    nErrorCheck = GetLocatedVectorResults(iPackets, ref LocatedList, ch);
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                 RegistryKey.STR_GETVECTORRESULTSERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }

                    foreach (LocateVector lv in LocatedList)
                    {
                        freqData.NewHorizontalBottomResult += lv.CH1Magnitude;
                    }
                    freqData.NewHorizontalBottomResult /= iPackets;
                    Console.WriteLine("New Horizontal Bottom HP: {0}", freqData.NewHorizontalBottomResult);
                    LocatedList.Clear();

                    // Check Top Vertical
                    SelectChannelMask(CalibrationChannel.VERT_TOP, ref nChannelMask, ref ch);

                    nErrorCheck = GetLocatedVectorResults(iPackets, ref LocatedList, ch);
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_GETVECTORRESULTSERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }

                    foreach (LocateVector lv in LocatedList)
                    {
                        freqData.NewVerticalTopResult += lv.CH1Magnitude;
                    }
                    freqData.NewVerticalTopResult /= iPackets;

                    Console.WriteLine("New Vertical Top HP: {0}", freqData.NewVerticalTopResult);
                    LocatedList.Clear();

                    // Check Bottom Vertical
                    SelectChannelMask(CalibrationChannel.VERT_BOTTOM, ref nChannelMask, ref ch);

                    nErrorCheck = GetLocatedVectorResults(iPackets, ref LocatedList, ch);
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_GETVECTORRESULTSERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }
                    foreach (LocateVector lv in LocatedList)
                    {
                        freqData.NewVerticalBottomResult += lv.CH1Magnitude;
                    }
                    freqData.NewVerticalBottomResult /= iPackets;

                    Console.WriteLine("New Vertical Bottom HP: {0}", freqData.NewVerticalBottomResult);
                    LocatedList.Clear();

                    // Check M90
                    SelectChannelMask(CalibrationChannel.M90, ref nChannelMask, ref ch);

                    nErrorCheck = GetLocatedVectorResults(iPackets, ref LocatedList, ch);
                    if (nErrorCheck != 0)
                    {
                        str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_GETVECTORRESULTSERROR);
                        SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                        return nErrorCheck;
                    }

                    foreach (LocateVector lv in LocatedList)
                    {
                        freqData.NewM90Result += lv.CH1Magnitude;
                    }
                    // M90 is the last channel read. Its average is compared only with its own
                    // stored value and never in a pairwise ratio.
                    freqData.NewM90Result /= iPackets;
                    Console.WriteLine("New M90 HP: {0}", freqData.NewM90Result);

                    LocatedList.Clear();
                }

                // The pairwise HP check compares today's top/bottom ratio with the same ratio from
                // memory. For example, new 1.0 and 0.5 over old 1.0 and 0.5 gives a quotient of
                // 1.0, which passes. A new top of 1.01 gives 1.01, above 1.001, which fails with
                // the default tolerance.
                float fNewHPRatio = freqData.NewHorizontalTopResult
                                    / freqData.NewHorizontalBottomResult;
                float fCurHPRatio = freqData.OldHorizontalTopResult
                                    / freqData.OldHorizontalBottomResult;
                bool bNewHPRatio = false;
                if (fNewHPRatio / fCurHPRatio < (1f - tunedHPParameter)
                    || fNewHPRatio / fCurHPRatio > (1f + tunedHPParameter))
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                         RegistryKey.STR_HPRATIOFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPRatio = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                 RegistryKey.STR_HPRATIOPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPRatio = true;
                }

                // Each single-channel check divides the new average by the stored one and fails
                // outside 1 ± tunedPPcm. With the default 0.005, a new 0.994 over an old 1.0 gives
                // 0.994, which is below 0.995 and fails. A quotient exactly on an edge passes,
                // because the comparisons are strict.
                bool bNewHPPPcmTopHorizontal = false;
                if (freqData.NewHorizontalTopResult / freqData.OldHorizontalTopResult < 1 - tunedPPcm
                    || freqData.NewHorizontalTopResult / freqData.OldHorizontalTopResult > 1 + tunedPPcm)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMHORTOPFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPPPcmTopHorizontal = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMHORTOPPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPPPcmTopHorizontal = true;
                }
                // These four ratios go only to the console and do not affect Status.
                Console.WriteLine("HorizontalTopRatio: {0}",
                    (freqData.NewHorizontalTopResult / freqData.OldHorizontalTopResult));
                Console.WriteLine("HorizontalBottomRatio: {0}",
                    (freqData.NewHorizontalBottomResult / freqData.OldHorizontalBottomResult));
                Console.WriteLine("VerticalTopRatio: {0}",
                    (freqData.NewVerticalTopResult / freqData.OldVerticalTopResult));
                Console.WriteLine("VerticalBottomRatio: {0}",
                    (freqData.NewVerticalBottomResult / freqData.OldVerticalBottomResult));
                bool bNewHPPPcmBottomHorizontal = false;
                if (freqData.NewHorizontalBottomResult / freqData.OldHorizontalBottomResult < 1 - tunedPPcm
                    || freqData.NewHorizontalBottomResult / freqData.OldHorizontalBottomResult > 1 + tunedPPcm)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                 RegistryKey.STR_HPPPCMHORBOTTOMFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPPPcmBottomHorizontal = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                 RegistryKey.STR_HPPPCMHORBOTTOMPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPPPcmBottomHorizontal = true;
                }

                //Special: This if statement differs from the others.
                float fNewHPPPcmVertical = freqData.NewVerticalTopResult / freqData.NewVerticalBottomResult;
                float fCurHPPPCMVertical = freqData.OldVerticalTopResult / freqData.OldVerticalBottomResult;
                bool bNewHPPPcmVertical = false;
                // The vertical pair ratio uses four times tunedHPParameter. The default 0.001
                // widens the band to 0.996 through 1.004, so a quotient of 1.003 passes here but
                // would fail the horizontal ratio band.
                if ((fNewHPPPcmVertical / fCurHPPPCMVertical) < 1f - (tunedHPParameter * 4)
                    || (fNewHPPPcmVertical / fCurHPPPCMVertical) > 1f + (tunedHPParameter * 4))
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                           RegistryKey.STR_HPPPCMVERTICALFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPPPcmVertical = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                 RegistryKey.STR_HPPPCMVERTICALPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPPPcmVertical = true;
                }

                bool bNewHPPPcmTopVertical = false;
                // The vertical top, vertical bottom and M90 checks use the same 1 ± tunedPPcm band
                // as the horizontal single-channel checks.
                if (freqData.NewVerticalTopResult / freqData.OldVerticalTopResult < (1f - tunedPPcm)
                    || freqData.NewVerticalTopResult / freqData.OldVerticalTopResult > (1f + tunedPPcm))
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMVERTICALTOPFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPPPcmTopVertical = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMVERTICALTOPPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPPPcmTopVertical = true;
                }

                bool bNewHPPPcmBottomVertical = false;
                if (freqData.NewVerticalBottomResult / freqData.OldVerticalBottomResult < (1f - tunedPPcm)
                    || freqData.NewVerticalBottomResult / freqData.OldVerticalBottomResult > (1f + tunedPPcm))
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMVERTICALBOTTOMFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPPPcmBottomVertical = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMVERTICALBOTTOMPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPPPcmBottomVertical = true;
                }

                bool bNewHPPPcmM90 = false;
                if (freqData.NewM90Result / freqData.OldM90Result < (1f - tunedPPcm)
                    || freqData.NewM90Result / freqData.OldM90Result > (1f + tunedPPcm))
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMM90FAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    bNewHPPPcmM90 = false;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                RegistryKey.STR_HPPPCMM90PASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    bNewHPPPcmM90 = true;
                }

                // Stops the self-test signal with a divisor of 9375 and an on/off flag of 0, then
                // waits 100 ms. A failure here returns its code without setting Status, even
                // though every comparison has already run and been posted.
                nErrorCheck = SendSelfTest((uint)9375, 0);
                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                                                RegistryKey.STR_SELFTESTERROR) + " Frequency: " + fSquareWave.ToString();
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    return nErrorCheck;
                }
                System.Threading.Thread.Sleep(100);

                if (nErrorCheck != 0)
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                            RegistryKey.STR_HPTUNEDPARAMETERFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    freqData.Status = false;
                }
                else if (bNewHPRatio &&
                    (bNewHPPPcmTopHorizontal) &&
                    (bNewHPPPcmBottomHorizontal) &&
                    (bNewHPPPcmVertical) &&
                    (bNewHPPPcmTopVertical) &&
                    (bNewHPPPcmBottomVertical) &&
                    (bNewHPPPcmM90))
                {
                    // Status becomes true only when all seven checks pass: the horizontal HP
                    // ratio, the vertical pair ratio and the five single-channel checks.
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                            RegistryKey.STR_HPTUNEDPARAMETERPASSED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                    freqData.Status = true;
                }
                else
                {
                    str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                            RegistryKey.STR_HPTUNEDPARAMETERFAILED);
                    SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                    freqData.Status = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception lands here, including a tuning record that cannot be parsed.
                // Status is forced to false and -1 is returned.
                ExceptionLog.Instance.Write("CalibrationMessage::SendFrequency", ex);
                nErrorCheck = -1;
                freqData.Status = false;
            }

            return nErrorCheck;
        }

        /// <summary>
        /// Checks the magnetometer against a stored reference read from 18112. The reference is
        /// scaled by 1.1 for the NDE type and turned into limits ten percent below and above. For
        /// example, a stored 50.0 gives 45 and 55, or 49.5 and 60.5 after scaling to 55. It returns
        /// the read or collection error code, or 0 once the average has been judged, with the
        /// verdict in bMagnetometerSelfTest.
        /// </summary>
        public int MagnetometerSelfTesting(out bool bMagnetometerSelfTest, out double magnetometerSelfTestValue,
            out double lowLimit, out double hightLimie, bool isMagnetometerTypeNDE)
        {
            int nErrorCheck = -1;

            List<LocateVector> locatedList = new List<LocateVector>();
            string str;

            UInt32 u32Return = 0;
            int ch = 0;
            int nChannelMask = 0;
            float totalMagnitude = 0;

            int iReadError = ReadValue((uint)(EEPROMBASEADDRESS + MAGNETOMETERSELFTESTOFFSET),
                                    ref u32Return);
            // The limits and magnetometerSelfTestValue are set before the read result is checked.
            // On the read-error return they therefore hold values, and magnetometerSelfTestValue
            // is the scaled reference rather than a measurement.
            double sdValue = USBMessage.ConvertToSingle(u32Return);
            sdValue = isMagnetometerTypeNDE ? sdValue * 1.1 : sdValue;
            magnetometerSelfTestValue = sdValue;
            double dTest = sdValue - ((sdValue * 10) / 100);
            double dTest1 = sdValue + ((sdValue * 10) / 100);
            lowLimit = dTest;
            hightLimie = dTest1;
            if (iReadError != 0)
            {
                str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                       RegistryKey.STR_READVALUEERROR);
                SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                bMagnetometerSelfTest = false;
                return iReadError;
            }


            // Turn the magnetometer ON
            SendMagnetometerEnable(true);
            SelectChannelMask(CalibrationChannel.MAGNETOMETER, ref nChannelMask, ref ch);

            // Return power and volume both go to 4, then a four-second settle comes before ten
            // packets are collected on the magnetometer category.
            SendReturnPower_DB(4f);
            SendVolume(4.0);

            System.Threading.Thread.Sleep((int)(4 * 1000));

            u32Return = 0;
            locatedList = new List<LocateVector>();
            nErrorCheck = GetLocatedVectorResults(10, ref locatedList, ch);
            // On a collection error, the magnetometer is switched off and the volume dropped to
            // 0.001 before returning, the same cleanup as at the normal end. The read-error return
            // above happens before the magnetometer is enabled, so it needs no cleanup.
            if (nErrorCheck != 0)
            {
                str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                       RegistryKey.STR_GETVECTORRESULTSERROR);
                SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                bMagnetometerSelfTest = false;
                SendMagnetometerEnable(false);
                SendVolume(0.001f);
                return nErrorCheck;
            }

            uint phase = 0;
            // Average all the values
            foreach (LocateVector lv in locatedList)
            {
                // Only CH1Magnitude goes into the average.
                totalMagnitude += lv.CH1Magnitude;
                phase = lv.CH3Phase;
            }
            // Divides by the list count. With the ten entries from a successful collection,
            // magnitudes summing to 520 give 52.0, which lies inside limits of 45 and 55.
            int sampleCount = locatedList.Count;
            float averageMagnitude = totalMagnitude / (uint)sampleCount;
            Console.WriteLine("Average Magnitude: {0}", averageMagnitude);

            bMagnetometerSelfTest = false;
            magnetometerSelfTestValue = averageMagnitude;

            // Fails only strictly outside the limits, so an average exactly equal to a limit
            // passes. From here on, magnetometerSelfTestValue reports the measured average instead
            // of the reference.
            if (averageMagnitude > dTest1 ||
                averageMagnitude < dTest)
            {
                str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                        RegistryKey.STR_MAGNETOMETERSELFTESTFAILED);
                SytemMessageData.Instance.Text(str, SytemMessageData.Message.Error);
                bMagnetometerSelfTest = false;
            }
            else
            {
                str = LanguageData.Instance.GetTagFromName(RegistryKey.ACCELEROMETERPID,
                            RegistryKey.STR_MAGNETOMETERSELFTESTPASSED);
                SytemMessageData.Instance.Text(str, SytemMessageData.Message.Information);
                bMagnetometerSelfTest = true;
            }

            // Turn the magnetometer OFF
            SendMagnetometerEnable(false);

            // The volume drops to 0.001 after the magnetometer is disabled, ending in the same
            // state as the error path.
            SendVolume(0.001f);

            // Zero means the sequence completed, not that the test passed; bMagnetometerSelfTest
            // carries the verdict.
            return 0;
        }
    } // Perform ValidationMessage
} // Perform ValtaVan.CALVERENMessage
