/*
 * Reads a configuration record from a flash sector through the USB command interface: a fixed
 * header, then a variable number of mode records. The full read first calls the header-only
 * overload. It then calls ReadCFI and SetMessageParameters to find the sector's start offset, and
 * fetches the header plus all modes as 32-bit words in blocks of at most BLOCK_SIZE_U32. Each
 * request fills the static command buffer at positions 0 to 4, and the returned words are read
 * from response position 3 onward. Both overloads return 0 on success and a non-zero status
 * otherwise.
 */
using System;
using ValtaVan.CALVERENData;
using CALVERENCommon.USBInterface;

namespace ValtaVan.CALVERENMessage
{
    /// <summary>
    /// Class for handling of configuration message
    /// </summary>
    public class ConfigurationMessage : SectorMessage
    {
        /// <summary>
        /// Largest transfer per command in bytes; BLOCK_SIZE_U32 is the same size in 32-bit words,
        /// 256 / 4 = 64.
        /// </summary>
        public const int BLOCK_SIZE_BYTES = 256;
        public const int BLOCK_SIZE_U32 = BLOCK_SIZE_BYTES / 4;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationMessage()
            : base()
        {
        }

        /// <summary>
        /// This reads the msg layout header and configuretion data
        /// </summary>
        /// <param name="sector"></param>
        /// <param name="configurationData"></param>
        /// <returns>
        /// returns 0 on success
        /// returns non-zero on error
        /// </returns>
        public int ReadSector(Sector sector, ref ConfigurationData configurationData)
        {
            // Each step returns its own non-zero status unchanged, so the caller sees the status
            // of whichever step failed first.
            int Status = 0;

            try
            {
                //read the header first
                ConfigurationHeader header = new ConfigurationHeader();
                // The header is read first because its NumberOfModes sets how many words the full
                // read needs; configurationData.Header is assigned only after that read succeeds.
                Status = this.ReadSector(sector, ref header);
                if (Status != 0)
                {
                    return Status;
                }
                configurationData.Header = header;

                // get CFI
                Status = this.ReadCFI();
                if (Status != 0)
                {
                    return Status;
                }

                // set the location pointers:
                uint flashOffsetAddress = 0;
                uint sectorBeginOffset = 0;

                // Fills sectorBeginOffset, the offset the first block is read from;
                // flashOffsetAddress is not used further here.
                Status = this.SetMessageParameters(sector, ref flashOffsetAddress, ref sectorBeginOffset);
                if (Status != 0)
                {
                    return Status;
                }

                // Header words plus one mode's words per mode: a 24-word header with three 54-word
                // modes gives 24 + 162 = 186 words, read as blocks of 64, 64 and 58.
                uint size = (uint)(ConfigurationHeader.Length / 4) + (uint)(ConfigurationMode.Length / 4) * header.NumberOfModes;

                uint[] data = new uint[size];

                uint i = 0;

                // The buffers are reset before reuse because the header read just before filled
                // the same static buffers.
                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();
                CALVERENCommon.USBInterface.USBInterface.InitCommandMessage();
                CALVERENCommon.USBInterface.USBInterface.InitResponseMessage();
                // Positions 0 and 2 stay fixed for every block, while positions 1 and 3 are
                // overwritten in the loop with the real block length.
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(0, 5);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 3 + BLOCK_SIZE_U32);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(2, 409);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, BLOCK_SIZE_U32);
                Console.WriteLine("Read msg layout {0:X}", sectorBeginOffset);
                uint beginOffset = sectorBeginOffset;

                uint iPosition = 0;
                uint blockSize;
                // The loop stops at the first failed send, which leaves iPosition and beginOffset
                // pointing at that block for the log below.
                while (iPosition < size && Status == 0)
                {
                    blockSize = BLOCK_SIZE_U32;
                    // The last block takes only what is left, so with 186 words the third block is
                    // 186 - 128 = 58.
                    if (size - iPosition < BLOCK_SIZE_U32) //partial block?
                    {
                        blockSize = size - iPosition;
                    }

                    // Position 1 is always 3 more than the word count in position 3, and position
                    // 4 holds the offset to read from.
                    CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 3 + blockSize);
                    CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, blockSize);
                    CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(4, beginOffset);

                    Status = CALVERENCommon.USBInterface.USBInterface.SendCommand(); 
                    if (Status == 0)
                    {
                        for (uint j = 0; j < blockSize; j++)
                        {
                            data[iPosition + j] = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(3 + (int)j);
                        }

                        // The offset advances two units per word fetched, so a full 64-word block
                        // moves it on by 128, while iPosition counts words.
                        beginOffset += blockSize * 2;
                        iPosition += blockSize;
                    }
                }

                if (Status != 0)
                {
                    Console.WriteLine("** ConfigurationMessage.ReadSector() failed");
                    Console.WriteLine("Status={0} Position={1} beginOffset={2}", Status, iPosition, beginOffset);
                    // A failed block read reports -5, and the SendCommand status is only printed.
                    return -5;
                }

                Console.WriteLine("@ Bottom of data");

                //get mode data:
                for (i = 0; i < header.NumberOfModes; i++)
                {
                    ConfigurationMode cm = new ConfigurationMode();
                    uint[] dataM = new uint[ConfigurationMode.Length / 4];
                    // Each mode is 54 words starting at word 25 + 54 * i, so the second mode (i =
                    // 1) spans words 79 to 132.
                    uint indexOffset = 25 + 54 * i;
                    for (uint j = 0; j < 54; j++)
                    {
                        dataM[j] = data[j + indexOffset];
                    }
                    ConfigurationMode.ConvertToRecord(dataM, ref cm);
                    configurationData.Mode.Add(cm);
                }
            }
            catch(Exception ex)
            {
                // The exception becomes -1, and any modes already added stay in the list.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("An exception occurred! (ConfigurationMessage.ReadSector) 1 ", ex);
                Status = -1;
            }

            return Status;
        }
        
        /// <summary>
        /// This reads the msg layout header
        /// </summary>
        /// <param name="sector"></param>
        /// <param name="configurationHeader"></param>
        /// <returns>
        /// returns 0 on success
        /// returns non-zero on error
        /// </returns>
        public int ReadSector(Sector sector, ref ConfigurationHeader configurationHeader)
        {
            // The header is fetched in a single request, and only 24 response words are copied
            // out.
            int iRet = 0;  //success

            try
            {
                // get CFI
                iRet = this.ReadCFI();
                if (iRet != 0)
                {
                    return iRet;
                }

                // set the location pointers:
                uint flashOffsetAddress = 0;
                uint sectorBeginOffset = 0;

                iRet = this.SetMessageParameters(sector, ref flashOffsetAddress, ref sectorBeginOffset);
                if (iRet != 0)
                {
                    return iRet;
                }

                uint size = (uint)(ConfigurationHeader.Length / 4);

                CALVERENCommon.USBInterface.USBInterface.ResetMessageBuffers();
                CALVERENCommon.USBInterface.USBInterface.InitCommandMessage();
                CALVERENCommon.USBInterface.USBInterface.InitResponseMessage();

                // Uses the same command layout as the block reads, but the length fields hold the
                // full header size and position 4 holds the sector's start offset.
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(0, 5);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(1, 3 + size);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(2, 409);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(3, size);
                CALVERENCommon.USBInterface.USBInterface.SetCommandMessage(4, sectorBeginOffset);

                iRet = CALVERENCommon.USBInterface.USBInterface.SendCommand(); 
                if (iRet != 0)
                {
                    Console.WriteLine("ConfigurationMessage.ReadSector() sector {0} failed, status {1}", sector.ToString(), iRet);
                    // A failed send reports -4, and the SendCommand status is only printed.
                    return -4;
                }
                uint[] data = new uint[24];

                for (uint i = 0; i < 24; i++)
                {
                    data[i] = CALVERENCommon.USBInterface.USBInterface.GetResponseMessage(3 + (short)i);
                }
                
                iRet = ConfigurationHeader.ConvertToRecord(data, ref configurationHeader);
                if (iRet != 0)
                {
                    return iRet;
                }
            }
            catch(Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("An exception occurred! (ConfigurationMessage.ReadSector) 2", ex);
            }

            return iRet;
        }
    }
}
