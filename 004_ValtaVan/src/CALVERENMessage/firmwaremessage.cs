using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using CALVERENCommon.USBInterface;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
namespace ValtaVan.CALVERENMessage
{

    #region FirmwareMessageClass(SystemMessage For Firmware).public class FirmwareMessage:
    //This class is used for firmware download to PCM.
    public class FirmwareMessage
    {
        private uint m_u32FirmwareMarkerCRC = 0;
        private uint m_u32FirmwareMarkerNo16BitWords = 0;

        public FirmwareMessage()	   //Constructor of the class
        {
        }

        //It needs to be Noted that func only sets the CRC,total data length 
        //and Firmware Marker into memory
        #region WriteFirmware(FirmwareVersion upgradeVersion):

        public int WriteFirmware(FirmwareVersion upgradeVersion,string szProductType)
        {
            int nReturn = 0;

            try
            {
                string szCalverenRegistryDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szCalverenRegistryDataFolder);

                //compute CRC-16 Checksum & save to memory
                //main application
                string szFileName = string.Empty;
                szFileName = string.Format(@"{0}/{1}/{1}_PCMAPP_240.bin",szCalverenRegistryDataFolder,szProductType);
                uint u32AppCRC = 0;
                uint u32AppNo16BitWords = 0;
                //v1.03.08.XX: pass bSendContentsToPcm = true
                nReturn = WriteFile(szFileName, 32768, ref u32AppCRC, ref u32AppNo16BitWords, true, true);

                //2. writes tsk file 2 to memory
                szFileName = string.Format(@"{0}/{1}/{1}_PCMTSK2_240.bin", szCalverenRegistryDataFolder, szProductType);
                if (0 == nReturn) nReturn = WriteFile(szFileName, 196608, ref u32AppCRC, ref u32AppNo16BitWords, true, true);

                //3. do JVM
                szFileName = string.Format(@"{0}/{1}/{1}_I2MCLASSES_240.bin", szCalverenRegistryDataFolder, szProductType);
                uint u32Jvm24CRC = 0;
                uint u32Jvm24NoOf16BitWords = 0;
                if (0 == nReturn) nReturn = WriteFile(szFileName, 720896, ref u32Jvm24CRC, ref u32Jvm24NoOf16BitWords, true, true);

                //4. Now Write the task 2 & task list files
                uint u32Tsk2CRC = 0;
                uint u32Tsk2No16BitWords = 0;
                szFileName = string.Format(@"{0}/{1}/{1}_PCMTSK2_240.bin", szCalverenRegistryDataFolder, szProductType);
                if (0 == nReturn) nReturn = WriteFile(szFileName, 196608, ref u32Tsk2CRC, ref u32Tsk2No16BitWords, true, true);


                //5. Now write the taskList file
                uint u32TaskListCRC = 0;
                uint u32TaskListNo16BitWords = 0;
                szFileName = string.Format(@"{0}/{1}/{1}_PCM_TASK_LIST.data", szCalverenRegistryDataFolder, szProductType);
                if (0 == nReturn) nReturn = WriteFile(szFileName, 557056, ref u32TaskListCRC, ref u32TaskListNo16BitWords, true, true);

                //6. Now write the I18N.bin file, this contains the names of the languages available in the PCM
                string szLanguageFile = string.Format(@"{0}/{1}/{1}_I18N_240.bin", szCalverenRegistryDataFolder, szProductType);
                uint u32LanguageCRC = 0;
                uint u32LanguageNo16BitWords = 0;
                if (0 == nReturn) nReturn = WriteFile(szLanguageFile, 983040, ref u32LanguageCRC, ref u32LanguageNo16BitWords, false, false);

                uint u32MarkerCRC = 0;
                uint u32MarkerNo16BitWords = 0;

                if (0 == nReturn)
                {
                    nReturn = WriteLanguageCRC(u32LanguageCRC, u32LanguageNo16BitWords);

                }

                //read firmwareVersion
                FirmwareVersion firmwareVersion = new FirmwareVersion();
                if (0 == nReturn)
                {
                    nReturn = ReadFirmwareVersion(ref firmwareVersion);

                }
                if (0 == nReturn)
                {
                    firmwareVersion.OverallVersion = upgradeVersion.OverallVersion;
                    firmwareVersion.PRD1_PCM_App_Version = upgradeVersion.PRD1_PCM_App_Version;
                    firmwareVersion.PRD2_RD8K1_App_Version = upgradeVersion.PRD2_RD8K1_App_Version;
                    firmwareVersion.PRD3_Mobile_App_Version = upgradeVersion.PRD3_Mobile_App_Version;
                    firmwareVersion.USB1Version = upgradeVersion.USB1Version;
                    nReturn = WriteFirmwareVersion(firmwareVersion, szProductType, u32MarkerCRC, u32MarkerNo16BitWords);
                }
            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.WriteFirmware", exce);
            }

            return nReturn;
        }

        #endregion

        public int WriteLanguageCRC(uint u32CRC, uint u32No16BitWords)
        {
            int nReturn = 0;

            try
            {
                //Move the message through the interface.
                //1. Reset the message buffers in the DLL.
                USBInterface.ResetMessageBuffers();

                //2. Initialise the command and response message in the dll.
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint u32NoOfDataWords = 2;
                //3. Construct the message to send to the set the table.
                //
                USBInterface.SetCommandMessage(0, 6 + u32NoOfDataWords);      //Set TableLength= no of words following in this message. 
                USBInterface.SetCommandMessage(1, 3);	   //set Command Line. Silent Operation, 1 Rec, CM2
                USBInterface.SetCommandMessage(2, 409 + 3);	     // Type 412

                USBInterface.SetCommandMessage(3, u32NoOfDataWords);
                USBInterface.SetCommandMessage(4, (uint)983040);
                USBInterface.SetCommandMessage(5, 32764);
                USBInterface.SetCommandMessage(6, u32CRC);
                USBInterface.SetCommandMessage(7, u32No16BitWords);

                //send the command.
                nReturn = USBInterface.SendCommand();
                if (nReturn != 0)
                {
                    Console.WriteLine("Return from WriteLanguageCrc for {0} : 0x{1:X}", 983040, nReturn);
                    return -4;
                }

            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.WriteLanguageCrc", exce);
            }

            return nReturn;

        }

        //Code to read firmware version (REID message)
        #region Read Firmware Version from PCM

        public int ReadFirmwareVersion(ref FirmwareVersion versionInformation)
        {
            int nReturn = 0;
            try
            {
                //Move the Read Id  message through the interface.
                //1. Reset the message buffers in the DLL.
                USBInterface.ResetMessageBuffers();

                //2. Initialise the command and response message in the dll.
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                uint u32NoOfDataWords = 5; //read command data
                uint u32RespWords = 26; //read id data response

                //3. Construct the message to read the firmware version.
                USBInterface.SetCommandMessage(0, u32NoOfDataWords);      //Set TableLength= no of words following in this message. 
                USBInterface.SetCommandMessage(1, u32RespWords);	   //Length of the response 
                //Command content, type 409, Read marker of different software Ids in local memory.
                USBInterface.SetCommandMessage(2, 409);
                USBInterface.SetCommandMessage(3, 23); //length of data
                USBInterface.SetCommandMessage(4, 12288); //0x3000: Marker of local memory(RAM)

                //send the command.
                nReturn = USBInterface.SendCommand();
                if (nReturn != 0)
                {
                    Console.WriteLine("Return from WhileReading Marker for {0} : 0x{1:X}", 12288, nReturn);
                    return -4;
                }

                //function to compute sum of response
                int nFirstWord = 3;
                uint u32SumUsbResponse = SumResponse(nFirstWord, 19);

                //Print the response
                Console.WriteLine("Firmware Marker Restored for {0}", 12288);
                Console.WriteLine("Marker for Software Id: {0}", USBInterface.GetResponseMessage(nFirstWord));
                Console.WriteLine("Version:{0}  CRC:{1}  Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 1), USBInterface.GetResponseMessage(nFirstWord + 2),
                                USBInterface.GetResponseMessage(nFirstWord + 3));

                Console.WriteLine("USB1 Version: {0}  CRC:{1}  Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 4), USBInterface.GetResponseMessage(nFirstWord + 5),
                                USBInterface.GetResponseMessage(nFirstWord + 6));

                Console.WriteLine("USB2 Version: {0}  CRC:{1}  Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 7), USBInterface.GetResponseMessage(nFirstWord + 8),
                                USBInterface.GetResponseMessage(nFirstWord + 9));

                Console.WriteLine("ROM Boot Loader Firmware Version: {0}  CRC:{1}  Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 10), USBInterface.GetResponseMessage(nFirstWord + 11),
                                USBInterface.GetResponseMessage(nFirstWord + 12));

                Console.WriteLine("Mobile App Version: {0}  CRC:{1}  Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 13), USBInterface.GetResponseMessage(nFirstWord + 14),
                                USBInterface.GetResponseMessage(nFirstWord + 15));

                Console.WriteLine("RD8K1 App Version: {0}  CRC:{1}  Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 16), USBInterface.GetResponseMessage(nFirstWord + 17),
                                USBInterface.GetResponseMessage(nFirstWord + 18));

                Console.WriteLine("Sum Response: {0}",
                                USBInterface.GetResponseMessage(nFirstWord + 19));

                Console.WriteLine("USBResponseSumTotal: {0}",
                                                      u32SumUsbResponse);

                Console.WriteLine("BLE Version: {0}  Marker CRC:{1}  Marker Number of 16 bit Words:{2}",
                                USBInterface.GetResponseMessage(nFirstWord + 20), USBInterface.GetResponseMessage(nFirstWord + 21),
                                USBInterface.GetResponseMessage(nFirstWord + 22));


                //compare sum responses of the reid1 response and the marker of the soft usb
                if (USBInterface.GetResponseMessage(nFirstWord + 19) != u32SumUsbResponse)
                {
                    Console.WriteLine("However, sums are not matched, USB==1 software not valid!!!");
                    nReturn = -5;
                }
                else
                {
                    Console.WriteLine("Sums are matched, USB==1 software valid!!!");
                    versionInformation.OverallVersion = USBInterface.GetResponseMessage(nFirstWord);
                    versionInformation.PRD1_PCM_App_Version = USBInterface.GetResponseMessage(nFirstWord + 1);
                    //1. XX: added for new firmware image - must send USB1 version
                    versionInformation.USB1Version = USBInterface.GetResponseMessage(nFirstWord + 4);
                    //BV - USB Application tasks only
                    versionInformation.USB2Version = USBInterface.GetResponseMessage(nFirstWord + 7);
                    versionInformation.USB2Crc = USBInterface.GetResponseMessage(nFirstWord + 8);
                    versionInformation.USB2WordLength = USBInterface.GetResponseMessage(nFirstWord + 9);

                    versionInformation.BootloaderVersion = USBInterface.GetResponseMessage(nFirstWord + 10);
                    versionInformation.PRD3_Mobile_App_Version = USBInterface.GetResponseMessage(nFirstWord + 13);
                    versionInformation.PRD2_RD8K1_App_Version = USBInterface.GetResponseMessage(nFirstWord + 16);
                    versionInformation.Ble_Version = USBInterface.GetResponseMessage(nFirstWord + 20);

                    m_u32FirmwareMarkerCRC = USBInterface.GetResponseMessage(nFirstWord + 21);
                    m_u32FirmwareMarkerNo16BitWords = USBInterface.GetResponseMessage(nFirstWord + 22);

                }
            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.ReadFirmwareVersion", exce);
            }

            return nReturn;
        }

        #endregion

        //This function writes the firmware marker record into memory.

        #region WriteFirmwareVersion into  memory
        public int WriteFirmwareVersion(FirmwareVersion versionInformation,
                                    string szProductType, uint u32MarkerCRC, uint u32MarkerNo16BitWords)
        {
            int nReturn = 0;
            try
            {
                //retrieve CRC and word count of the firmware images
                uint u32AppCRC = 0;
                uint u32AppWordCount = 0;
                uint u32Tsk2CRC = 0;
                uint u32Tsk2WordCount = 0;
                uint u32TaskListCRC = 0;
                uint u32TaskListWordCount = 0;
                uint u32JvmCRC = 0;
                uint u32JvmWordCount = 0;
                uint u32BootLoaderCRC = 0;
                uint u32BootLoaderWordCount = 0;
                uint NoOfDataWords = 23;

                string szCalverenRegistryDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szCalverenRegistryDataFolder);

                string szFileName = string.Empty;

                szFileName = string.Format(@"{0}/{1}/{1}_PCMAPP_240.bin", szCalverenRegistryDataFolder, szProductType);
                nReturn = GetFileCrc(szFileName, ref u32AppCRC, ref u32AppWordCount, false);

                if (0 == nReturn)
                {
                    szFileName = string.Format(@"{0}/{1}/{1}_I2MCLASSES_240.bin", szCalverenRegistryDataFolder, szProductType);
                    nReturn = GetFileCrc(szFileName, ref u32JvmCRC, ref u32JvmWordCount, false);
                }

                if (0 == nReturn)
                {
                    szFileName = string.Format(@"{0}/{1}/{1}_PCMTSK2_240.bin", szCalverenRegistryDataFolder, szProductType);
                    nReturn = GetFileCrc(szFileName, ref u32Tsk2CRC, ref u32Tsk2WordCount, false);
                }

                if (0 == nReturn)
                {
                    szFileName = string.Format(@"{0}/{1}/{1}_PCM_TASK_LIST.data", szCalverenRegistryDataFolder, szProductType);
                    nReturn = GetFileCrc(szFileName, ref u32TaskListCRC, ref u32TaskListWordCount, false);
                }

                if (0 == nReturn)
                {
                    szFileName = string.Format(@"{0}/{1}/{1}_PCMBL_SPARC_240.bin", szCalverenRegistryDataFolder, szProductType);
                    nReturn = GetFileCrc(szFileName, ref u32BootLoaderCRC, ref u32BootLoaderWordCount, false);
                }

                //a marker is not written without the CRC and word count of each image
                if (0 != nReturn)
                {
                    return nReturn;
                }

                //if the reply is other than ready, just write an error and return
                if (1 != CheckMarkerState(12288))
                {
                    Console.WriteLine("PCMState for {0}  Not in Marker Mode!", 12288);
                    return -3;
                }

                //Move the message through the interface.
                //1. Reset the message buffers in the DLL.
                USBInterface.ResetMessageBuffers();

                //2. Initialise the command and response message in the dll.
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                //3. Construct the firmware marker record  for write
                //Origionally to be sent from PCMServer to PCM
                USBInterface.SetCommandMessage(0, 6 + NoOfDataWords);      //Set TableLength= no of words following in this message. 
                USBInterface.SetCommandMessage(1, 3);	   //set Command Line. Silent Operation, 1 Rec, CM2
                USBInterface.SetCommandMessage(2, 412);	     // Type 412
                USBInterface.SetCommandMessage(3, NoOfDataWords);//no of 16 bit words in the message
                USBInterface.SetCommandMessage(4, 12288); //0x3000: Marker of local memory(RAM)
                USBInterface.SetCommandMessage(5, 0);	 //Modulo Lower 16 bit
                USBInterface.SetCommandMessage(6, versionInformation.OverallVersion); //Software Id
                USBInterface.SetCommandMessage(7, versionInformation.PRD1_PCM_App_Version);//version
                USBInterface.SetCommandMessage(8, u32AppCRC); //CRC-16 Checksum
                USBInterface.SetCommandMessage(9, u32AppWordCount);//Actual flash used
                USBInterface.SetCommandMessage(10, versionInformation.USB1Version);
                USBInterface.SetCommandMessage(11, u32JvmCRC); //CRC-16 Checksum
                USBInterface.SetCommandMessage(12, u32JvmWordCount);//Actual flash used
                USBInterface.SetCommandMessage(13, versionInformation.USB2Version);
                USBInterface.SetCommandMessage(14, versionInformation.USB2Crc); //CRC-16 Checksum
                USBInterface.SetCommandMessage(15, versionInformation.USB2WordLength);//Actual flash used
                USBInterface.SetCommandMessage(16, versionInformation.BootloaderVersion);
                USBInterface.SetCommandMessage(17, u32BootLoaderCRC); //CRC-16 Checksum
                USBInterface.SetCommandMessage(18, u32BootLoaderWordCount);//Actual flash used
                USBInterface.SetCommandMessage(19, versionInformation.PRD3_Mobile_App_Version);
                USBInterface.SetCommandMessage(20, u32TaskListCRC); //CRC-16 Checksum
                USBInterface.SetCommandMessage(21, u32TaskListWordCount);//Actual flash used
                USBInterface.SetCommandMessage(22, versionInformation.PRD2_RD8K1_App_Version);
                USBInterface.SetCommandMessage(23, u32Tsk2CRC);
                USBInterface.SetCommandMessage(24, u32Tsk2WordCount); //Actual flash used
                USBInterface.SetCommandMessage(25, CalculateCommandMessageSum(6, 22));
                USBInterface.SetCommandMessage(26, versionInformation.Ble_Version);

                USBInterface.SetCommandMessage(27, this.m_u32FirmwareMarkerCRC);
                USBInterface.SetCommandMessage(28, this.m_u32FirmwareMarkerNo16BitWords); //Actual flash used

                Console.WriteLine("WriteOperationMarkerResponse - {0}", 12288);
                Console.WriteLine("Marker for Software Id: {0}", USBInterface.GetCommandMessage(6));
                Console.WriteLine("V: {0} CRC_16 checksum: {1} Number 16 Bits: {2}",
                                USBInterface.GetCommandMessage(7), USBInterface.GetCommandMessage(8),
                                USBInterface.GetCommandMessage(9));
                Console.WriteLine("USB1 Ver.{0} CRC_16 Checksum:{1} Number 16 Bits:{2}",
                                USBInterface.GetCommandMessage(10), USBInterface.GetCommandMessage(11),
                                USBInterface.GetCommandMessage(12));
                Console.WriteLine("USB2 Ver.{0} CRC_16 Checksum:{1} Number 16 Bits:{2}",
                                USBInterface.GetCommandMessage(13), USBInterface.GetCommandMessage(14),
                                USBInterface.GetCommandMessage(15));
                Console.WriteLine("Boot Loader Ver.{0} CRC_16 Checksum:{1} Number 16 Bits:{2}",
                                USBInterface.GetCommandMessage(16), USBInterface.GetCommandMessage(17),
                                USBInterface.GetCommandMessage(18));
                Console.WriteLine("Mobile App Ver.{0} CRC_16 Checksum:{1} Number 16 Bits:{2}",
                                USBInterface.GetCommandMessage(19), USBInterface.GetCommandMessage(20),
                                USBInterface.GetCommandMessage(21));
                Console.WriteLine("RD8K1 App Ver.{0} CRC_16 Checksum:{1} Number 16 Bits:{2}",
                                USBInterface.GetCommandMessage(22), USBInterface.GetCommandMessage(23),
                                USBInterface.GetCommandMessage(24));
                Console.WriteLine("sum Update:{0}",
                                USBInterface.GetCommandMessage(25));
                Console.WriteLine("BLE Ver.{0} Previous CRC: {1} Previous Word:{2}",
                                USBInterface.GetCommandMessage(26), USBInterface.GetCommandMessage(27), USBInterface.GetCommandMessage(28));
                //send the command.
                nReturn = USBInterface.SendCommand();
                if (nReturn != 0)
                {
                    Console.WriteLine("Return from WriteFirmWareMarkerInMemory for {0} : 0x{1:X}", 12288, nReturn);
                    return -4;
                }
                //Validate the write of the file to memory
                //ReWrite the local Memory Marker
                nReturn = ReadFirmwareVersion(ref versionInformation);

            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.WriteFirmwareVersion", exce);
            }
            return nReturn;
        }
        #endregion

        #region Method for writing code & data to memory

        // 1. Write Code and Data to Memory.16-bit CRC checksum. Emulated CRC-16 CCITT Checksum calculateCrc16 
        private int WriteFile(string szFileName, uint u32StartAddress, ref uint u32CRC,
                                        ref uint u32NoOf16BitWords, bool bWriteCrc, bool bSendContentsToPcm)
        {
            int nReturn = 0;



            try
            {
                if (string.IsNullOrEmpty(szFileName))
                {
                    Console.WriteLine("No filename supplied.");
                    return -1;
                }

                BinaryReader binReader;
                //v1.03.08.XX - Catch any Errors, do NOT load directly into memory...        
                try
                {
                    binReader = new BinaryReader(File.Open(szFileName, FileMode.Open, FileAccess.Read));
                }
                catch (Exception le1)
                {
                    ExceptionLog.Instance.Write("CalverenService.FirmwareMessage", le1);
                    Console.WriteLine("Unable to locate File {0}", szFileName);
                    return -2;
                }

                //Construct message to write the image
                //Move the Software Image message through the interface.
                //1. Reset the message buffers in the DLL.
                USBInterface.ResetMessageBuffers();

                //2. Initialise the command and response message in the dll.
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                //check target is ready for receiving data messages
                bool bReady = false;
                if (0 == u32StartAddress)
                {
                    bReady = (1 == CheckMarkerState(0));
                }
                else
                {
                    bReady = (0 != CheckMarkerState(u32StartAddress));
                    if (bSendContentsToPcm)
                    {
                        //also check the following memory areas
                        if (bReady)
                        {
                            CheckMarkerState(u32StartAddress + 32768);
                        }
                        if (bReady)
                        {
                            CheckMarkerState(u32StartAddress + 65536);
                        }
                        if (bReady)
                        {
                            CheckMarkerState(u32StartAddress + 98304);
                        }
                    }
                }

                if (!bReady)
                {
                    Console.WriteLine("PCMState not at Marker Mode");
                    return -3;
                }

                uint u32DataBlockLenth = 64;
                uint u32MessageLength = 6 + u32DataBlockLenth; //send target data in data blocks
                //3. Construct the message to to send image data
                USBInterface.SetCommandMessage(0, u32MessageLength);      //Set TableLength= no of words following in this message. 
                USBInterface.SetCommandMessage(1, 3);	   //set Command Line. Silent Operation, 1 Rec, CM2
                USBInterface.SetCommandMessage(2, 412);	     // Type 412

                USBInterface.SetCommandMessage(3, u32DataBlockLenth);
                USBInterface.SetCommandMessage(4, u32StartAddress);

                //compute file length
                long lFileStreamLength = binReader.BaseStream.Length;

                //Divide number of bytes into chunks of 128 16bit words 
                uint nChunks = (uint)(lFileStreamLength / 256);
                if (0 != lFileStreamLength % 256)
                {
                    nChunks++;
                }

                int nByteChunks = (int)(nChunks * 256);

                byte[] allFileBytes = new byte[nByteChunks];

                //Load File to buffer if required
                long lIdx = 0;
                while (lIdx < lFileStreamLength)
                {
                    //read 256 bytes (128 words) from file
                    Int64 lFileBlock = Math.Min(256, (lFileStreamLength - lIdx));
                    byte[] chunkBytes = new byte[lFileBlock];
                    chunkBytes = binReader.ReadBytes((int)lFileBlock);

                    //Now Load the Array with the buffer of data for calculating the CRC and if required reloading
                    for (int i = 0; i < lFileBlock; i++)
                    {
                        allFileBytes[lIdx + i] = chunkBytes[i];
                    }

                    lIdx += lFileBlock;
                }

                if (lIdx != lFileStreamLength)
                {
                    Console.WriteLine("Error Reading File in to Buffer.");
                    return -4;
                }

                //Print Image Loading Characteristics
                Console.WriteLine("Firmware File Name {0} ", szFileName);
                Console.WriteLine("File Size {0} Kbytes", (lFileStreamLength / 1024));
                Console.WriteLine("File Structure {0} bytes x {1} blocks", 256, nChunks);

                //FD if down loading a file (vrs a data mat) then count of Blocks must be Block Count !!
                // Actually Server does not send a file "whole block" it only sends the actual data.
                // 
                if (bWriteCrc)
                {

                    Console.WriteLine("Truncate Count With Removal of trailing Zeros");
                    uint nTruncatedChunks = 0;
                    for (uint u32Idx = 0; u32Idx < nByteChunks; u32Idx += 256)
                    {
                        //cant trunk length because block of data may have embedded zeros then trailing data.
                        // e.g 128 * 2 00 01 zeros then more data !
                        if (!isPayloadAllZeros(allFileBytes, (int)u32Idx, 256))
                        {
                            nTruncatedChunks = u32Idx + 256;
                        }
                        else
                        {
                            nTruncatedChunks = (uint)nByteChunks;
                        }

                    }
                    nTruncatedChunks /= 256;
                    nChunks = nTruncatedChunks;
                }//endif


                Console.WriteLine("Truncate Count {0}", nChunks);
                Console.WriteLine("Writing to Memory Location {0}", u32StartAddress);
                Console.WriteLine("Truncate Count {0}", nChunks);

                u32CRC = 0;
                u32NoOf16BitWords = 0;
                uint u32CRCStart = 65535;
                uint u32NoOf16BitWordsWritten = 0;
                uint u32No16BitWordsSent = 0;

                int nFileOffset = 0;
                uint u32ChunkIdx;
                u32ChunkIdx = 0;

                //Send the contents to the PCM block by block
                while ((u32ChunkIdx < nChunks) && (0 == nReturn))
                {
                    if (0 == (u32ChunkIdx % 4))
                    {
                        if (0 == (u32ChunkIdx % 256))
                        {
                            Console.WriteLine("");
                        }

                        Console.Write("A");
                    }
                    USBInterface.SetCommandMessage(5, u32No16BitWordsSent);
                    if (nFileOffset < lFileStreamLength)
                    {
                        //Fill in the 256 Bytes.
                        byte[] ChunkBytes = new byte[256];
                        for (int j = 0; j < 256; j++)
                        {
                            ChunkBytes[j] = allFileBytes[j + nFileOffset];
                        }

                        for (int j = 0, k = 0; ((j < 256) && (k < 64)); j += 4, k++)
                        {
                            uint u32Word0 = ChunkBytes[j] + ((uint)ChunkBytes[j + 1] << 8);
                            uint u32Word1 = ChunkBytes[j + 2] + ((uint)ChunkBytes[j + 3] << 8);
                            USBInterface.SetCommandMessage(6 + k, u32Word0 + (u32Word1 << 16));
                            u32CRCStart = CalculateChecksum(u32Word0, u32CRCStart);
                            u32CRCStart = CalculateChecksum(u32Word1, u32CRCStart);
                        }

                    }//endif

                    //Send the command containing either data (from file) or blanks. CRC or word count not affected, updated with blank or data.
                    nReturn = USBInterface.SendCommand();
                    if (0 == nReturn)
                    {

                        u32No16BitWordsSent += 128;
                        u32NoOf16BitWordsWritten += 128;
                        nFileOffset += 256;
                        u32ChunkIdx++;
                    }

                }  //endwhile

                if (0 != nReturn)
                {
                    Console.WriteLine("Error Writing to Memory!");
                }
                else
                {
                    Console.WriteLine("Data written to PCM");
                }

                //request PCM to compute the CRC of flash contents
                if (0 == nReturn)
                {
                    USBInterface.SetCommandMessage(0, 5);
                    USBInterface.SetCommandMessage(1, 4);
                    USBInterface.SetCommandMessage(2, 413);
                    USBInterface.SetCommandMessage(3, u32StartAddress);
                    USBInterface.SetCommandMessage(4, u32NoOf16BitWordsWritten);

                    nReturn = USBInterface.SendCommand();
                    if (0 == nReturn)
                    {
                        uint u32ReportedCRC = USBInterface.GetResponseMessage(3);
                        Console.WriteLine("The Reported Checksum: {0}; The Calculated Checksum: {1}", u32ReportedCRC, u32CRCStart);
                        if (u32ReportedCRC == u32CRCStart)
                        {
                            Console.WriteLine("Reported No Of words and CS retained");
                            u32CRC = u32CRCStart;
                            u32NoOf16BitWords = u32NoOf16BitWordsWritten;
                        }
                        else
                        {
                            Console.WriteLine("Error in retaining CS and Wrds from PCM");
                            nReturn = -5;
                        }

                    }
                }

                binReader.Close();
            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.WriteFile", exce);
                nReturn = -4;
            }
            return nReturn;
        }

        //This function computes the CRC-16 checksum and the number of 16 bit words of a firmware file
        private int GetFileCrc(string szFileName, ref uint u32CRC, ref uint u32NoOf16BitWords, bool bTruncate)
        {
            int nReturn = 0;

            try
            {
                if (string.IsNullOrEmpty(szFileName))
                {
                    Console.WriteLine("No filename supplied.");
                    return -1;
                }

                BinaryReader binReader;
                try
                {
                    binReader = new BinaryReader(File.Open(szFileName, FileMode.Open, FileAccess.Read));
                }
                catch (Exception le1)
                {
                    ExceptionLog.Instance.Write("CalverenService.FirmwareMessage.GetFileCrc", le1);
                    Console.WriteLine("Unable to locate File {0}", szFileName);
                    return -2;
                }

                //compute file length
                long lFileStreamLength = binReader.BaseStream.Length;

                //Divide number of bytes into chunks of 128 16bit words 
                int nChunks = (int)(lFileStreamLength / 256);
                if (0 != lFileStreamLength % 256)
                {
                    nChunks++;
                }

                byte[] allFileBytes = new byte[nChunks * 256];

                //Load File to buffer
                long lIdx = 0;
                while (lIdx < lFileStreamLength)
                {
                    //read 256 bytes (128 words) from file
                    long lFileBlock = Math.Min(256, (lFileStreamLength - lIdx));
                    byte[] chunkBytes = binReader.ReadBytes((int)lFileBlock);

                    for (int i = 0; i < lFileBlock; i++)
                    {
                        allFileBytes[lIdx + i] = chunkBytes[i];
                    }

                    lIdx += lFileBlock;
                }

                if (lIdx != lFileStreamLength)
                {
                    Console.WriteLine("Error Reading File in to Buffer.");
                    return -4;
                }

                //Print Image Characteristics
                Console.WriteLine("Firmware File Name {0} ", szFileName);
                Console.WriteLine("File Size {0} Kbytes", (lFileStreamLength / 1024));
                Console.WriteLine("File Structure {0} bytes x {1} blocks", 256, nChunks);
                Console.WriteLine("Truncate Count {0}", nChunks);
                Console.WriteLine("Truncate Count {0}", nChunks);

                u32CRC = 0;
                u32NoOf16BitWords = 0;
                uint u32CRCStart = 65535;
                uint u32WordCount = 0;
                int nFileOffset = 0;

                for (int nChunkIdx = 0; nChunkIdx < nChunks; nChunkIdx++)
                {
                    for (int j = 0, k = 0; ((j < 256) && (k < 64)); j += 4, k++)
                    {
                        uint u32Word0 = allFileBytes[nFileOffset + j] + ((uint)allFileBytes[nFileOffset + j + 1] << 8);
                        uint u32Word1 = allFileBytes[nFileOffset + j + 2] + ((uint)allFileBytes[nFileOffset + j + 3] << 8);
                        USBInterface.SetCommandMessage(6 + k, u32Word0 + (u32Word1 << 16));
                        u32CRCStart = CalculateChecksum(u32Word0, u32CRCStart);
                        u32CRCStart = CalculateChecksum(u32Word1, u32CRCStart);
                    }

                    u32WordCount += 128;
                    nFileOffset += 256;
                }

                u32CRC = u32CRCStart;
                u32NoOf16BitWords = u32WordCount;

                binReader.Close();
            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.GetFileCrc", exce);
                nReturn = -4;
            }
            return nReturn;
        }


        //This function is to compute checksum of each 16bit word while downloading Firmware to the target
        #region  CalculateChecksum -- Used in the WriteFile Routine
        private uint CalculateChecksum(uint u32Data, uint u32CurrentSum)
        {
            const uint POLY = 0x1021;  /*CRC-CCITT polynomial: x^16 + x^12 + x^5 + 1 */
            u32Data <<= 8;                          // x^8 
            // Loop for the 8 bits.
            for (int j = 0; j < 8; j++)
            {
                if (((u32Data ^ u32CurrentSum) & 0x8000) != 0)
                {
                    //Xor sum and polynomial
                    u32CurrentSum = (u32CurrentSum << 1) ^ POLY;
                }
                else
                {
                    u32CurrentSum = u32CurrentSum << 1;
                }

                // next Find the next crc byte (shift up one)
                u32Data <<= 1;
            }

            // Return the result.
            return u32CurrentSum;
        }
        #endregion

        #region In DownLoadFirmware -- used in the WriteFile Routine
        private uint SumResponse(int nStartIdx, uint u32WordsToSum)
        {
            uint u32Sum = 0;
            uint nCount = 0;

            while (nCount < u32WordsToSum)
            {
                u32Sum += USBInterface.GetResponseMessage(nStartIdx);
                nCount++;
                nStartIdx++;
            }

            return u32Sum;
        }
        //This functions calculates the sum of entire command message being sent to PCM
        private uint CalculateCommandMessageSum(int nStartIdx, uint u32MsgLength)
        {
            uint u32Sum = 0;
            int nCount = 0;
            while (nCount < u32MsgLength)
            {
                u32Sum += USBInterface.GetCommandMessage(nStartIdx);
                nCount++;
                nStartIdx++;
            }

            return u32Sum;
        }

        private static bool isPayloadAllZeros(byte[] ChunkBytes, int nOffset, int nLength)
        {
            for (int i = 0; i < nLength; i++)
            {
                if (ChunkBytes[i + nOffset] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #endregion

        //This function checks the erase state of a memory area and, if required, requests the PCM to go into marker state
        #region CheckMarkerState
        private int CheckMarkerState(uint u32FirmwareMarkerCRC)
        {
            int nReturn = 0;

            try
            {
                if ((0 == u32FirmwareMarkerCRC) || (16384 == u32FirmwareMarkerCRC))
                {
                    return 0;
                }

                int terminate = 65;
                int delay = 100; //100 miliseconds

                // FD Note Symbol Needed for This Function
                // There is NO Associated Defined CI Message to this message, as it is internal to PCM
                // This command is SENT when Marker store is in the wrong state.
                Console.WriteLine("Sending CheckEraseState for {0}", u32FirmwareMarkerCRC);

                //3. Construct the message to  check Erase Memory State of the Particular Software Id.
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();

                USBInterface.SetCommandMessage(0, 4);      //Set TableLength= no of words following in this message. 
                USBInterface.SetCommandMessage(1, 3);	   //set Command Line. Silent Operation, 1 Rec, CM2
                USBInterface.SetCommandMessage(2, 404); //Check erase memory state compare
                USBInterface.SetCommandMessage(3, u32FirmwareMarkerCRC);

                //send the command.
                nReturn = USBInterface.SendCommand();

                //check the return value
                if (nReturn == 1)
                {
                    //construct message to go in to marker state
                    USBInterface.SetCommandMessage(0, 3);      //Set TableLength= no of words following in this message. 
                    USBInterface.SetCommandMessage(1, 3);	   //set Command Line. Silent Operation, 1 Rec, CM2
                    USBInterface.SetCommandMessage(2, 405);	 //Set Marker state
                    //send the command.

                    //go in to a loop waiting for a response from PCM that the changing to marker state has completed
                    do
                    {
                        Thread.Sleep(delay);
                        nReturn = USBInterface.SendCommand();
                    } while ((0 != terminate--) && (0 == nReturn));
                }
            }
            catch (Exception exce)
            {
                ExceptionLog.Instance.Write("PCMManager.CheckMarkerState", exce);
            }

            return nReturn;
        }

        #endregion
    }

    #endregion

}
