/*
 * Reads the unit's factory calibration over USB with three commands. Each command is built by
 * Command into the USBInterface buffers, sent with SendCommand, and read back from reply word 3
 * on. Every public read returns 0, the first nonzero send result, or -1 after logging an
 * exception. The file is fetched in 64-word blocks, markers one index at a time up to the count
 * the unit reports, and each magnetometer value by a full command of its own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CALVERENCommon.CALVERENCalibrationData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.USBInterface;
using CALVERENCommon.Utilities;

namespace ValtaVan.CALVERENMessage
{
    //==============================================================================
    // Reads the unit's factory calibration: its calibration file (CAL.CSV), the
    // calibration of each marker type and of its magnetometer. The commands are
    // the project's own (see notes/device-protocol.md):
    //   720 read calibration file (5/3+n): [3] n words, [4] word offset -> the
    //       file's bytes, 4 a word lowest first, zeros after its end
    //   721 read marker calibration (4/8): [3] index -> [3] number of marker
    //       types, [4] marker type, [5] frequency, [6] top, [7] bottom (floats)
    //   722 read magnetometer calibration (3/6): [3] frequency, [4] calibration
    //       (floats), [5] 1 = passed
    //==============================================================================
    public class CalibrationMessage
    {
        public const uint ReadCalibrationFileCommand = 720;
        public const uint ReadMarkerCalibrationCommand = 721;
        public const uint ReadMagnetometerCalibrationCommand = 722;
        private const uint BlockWords = 64;

        public CalibrationMessage()
        {
        }

        //===========================================================================
        // Read the calibration file into the words. Its lines come as records
        // separated by '|' (as FlashCalibrationData reads them), or as they are
        // when bKeepLines is set.
        //===========================================================================
        public int ReadFlashCSVFile(ref uint[] fileData, bool bKeepLines)
        {
            int nResult = 0;
            try
            {
                // Blocks are read into a separate buffer, so fileData keeps its old contents when
                // a block fails or throws. fileData's length alone sets how many words are read.
                uint[] words = new uint[fileData.Length];
                // For example, 150 words are read at offsets 0, 64 and 128 as blocks of 64, 64 and
                // 22 words. The loop stops after the first block whose send fails.
                for (uint u32Offset = 0; u32Offset < words.Length && nResult == 0; u32Offset += BlockWords)
                {
                    uint u32Words = Math.Min(BlockWords, (uint)words.Length - u32Offset);
                    // Five command words (the header plus count and offset) and a reply of 3 + n
                    // words.
                    Command(5, 3 + u32Words, ReadCalibrationFileCommand, u32Words, u32Offset);
                    nResult = USBInterface.SendCommand();
                    for (uint i = 0; i < u32Words && nResult == 0; i++)
                    {
                        words[u32Offset + i] = USBInterface.GetResponseMessage((int)(3 + i));
                    }
                }
                if (nResult != 0)
                {
                    return nResult;
                }
                if (!bKeepLines)
                {
                    byte[] bytes = Utilities.ConvertFromUintArray(words);
                    // CRLF is replaced before lone LF, since the other order would leave a stray
                    // '\r' before each '|'. Each CRLF shrinks the text by one byte, so the
                    // re-encoded words can be fewer than those read.
                    string szText = Encoding.ASCII.GetString(bytes).Replace("\r\n", "|").Replace('\n', '|');
                    words = Utilities.ConvertFromByteArray(Encoding.ASCII.GetBytes(szText));
                }
                // Clearing first leaves zeros after the copied words when the text shrank, and
                // Math.Min keeps the copy inside fileData either way.
                Array.Clear(fileData, 0, fileData.Length);
                Array.Copy(words, fileData, Math.Min(words.Length, fileData.Length));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CalibrationMessage.ReadFlashCSVFile", ex);
                nResult = -1;
            }
            return nResult;
        }

        //===========================================================================
        // The calibration of each marker type the unit locates
        //===========================================================================
        public int ReadMarkerCalibration(ref List<MarkerCalibrationData> markers)
        {
            int nResult = 0;
            try
            {
                // The list is emptied first, so after a failed send it holds only the markers read
                // before it.
                markers.Clear();
                // The count starts at 1 so the first command is always sent. Each reply's word 3
                // then resets the bound, e.g. a count of 3 gives reads of indices 0, 1 and 2.
                uint u32Count = 1;
                for (uint u32Index = 0; u32Index < u32Count && nResult == 0; u32Index++)
                {
                    Command(4, 8, ReadMarkerCalibrationCommand, u32Index);
                    nResult = USBInterface.SendCommand();
                    if (nResult == 0)
                    {
                        u32Count = USBInterface.GetResponseMessage(3);
                        // A unit reporting zero markers answers index 0 with a count of 0, so the
                        // list stays empty and 0 is returned.
                        if (u32Index < u32Count)
                        {
                            markers.Add(new MarkerCalibrationData
                            {
                                MarkerType = USBInterface.GetResponseMessage(4),
                                Frequency = USBMessage.ConvertToSingle(USBInterface.GetResponseMessage(5)),
                                TopCalibration = USBMessage.ConvertToSingle(USBInterface.GetResponseMessage(6)),
                                BottomCalibration = USBMessage.ConvertToSingle(USBInterface.GetResponseMessage(7))
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CalibrationMessage.ReadMarkerCalibration", ex);
                nResult = -1;
            }
            return nResult;
        }

        public int ReadMagnetometerFrequency(ref float fFrequency)
        {
            uint u32Value = 0;
            int nResult = ReadMagnetometer(3, ref u32Value);
            fFrequency = USBMessage.ConvertToSingle(u32Value);
            return nResult;
        }

        public int ReadMagnetometerCalibration(ref float fCalibration)
        {
            uint u32Value = 0;
            int nResult = ReadMagnetometer(4, ref u32Value);
            fCalibration = USBMessage.ConvertToSingle(u32Value);
            return nResult;
        }

        public int ReadMagnetometerCalibrationPassFail(ref uint u32PassFail)
        {
            // u32PassFail keeps the caller's value when the read fails, because ReadMagnetometer
            // assigns it only on success.
            return ReadMagnetometer(5, ref u32PassFail);
        }

        // one word of the magnetometer calibration reply
        private int ReadMagnetometer(int nIndex, ref uint u32Value)
        {
            int nResult = 0;
            try
            {
                // The whole command is sent again on each call, so reading frequency, calibration
                // and the pass flag takes three exchanges. nIndex picks reply word 3, 4 or 5.
                Command(3, 6, ReadMagnetometerCalibrationCommand);
                nResult = USBInterface.SendCommand();
                if (nResult == 0)
                {
                    u32Value = USBInterface.GetResponseMessage(nIndex);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CalibrationMessage.ReadMagnetometer", ex);
                nResult = -1;
            }
            return nResult;
        }

        private static void Command(uint u32Length, uint u32ReplyLength, uint u32Command, params uint[] parameters)
        {
            // Buffers are reset first so no word of an earlier command or reply is left in them.
            USBInterface.ResetMessageBuffers();
            // The length counts the three header words plus the parameters: 5 for the file read, 4
            // for a marker read and 3 for the magnetometer read.
            USBInterface.SetCommandMessage(0, u32Length);
            USBInterface.SetCommandMessage(1, u32ReplyLength);
            USBInterface.SetCommandMessage(2, u32Command);
            for (int i = 0; i < parameters.Length; i++)
            {
                USBInterface.SetCommandMessage(3 + i, parameters[i]);
            }
        }
    }
}
