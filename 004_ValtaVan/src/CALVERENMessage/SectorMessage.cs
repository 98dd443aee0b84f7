/*
 * Drives a flash device through USBInterface. ReadCFI fetches eight identification bytes, and
 * SetMessageParameters turns them plus a per-sector constant into CEncryption parameters.
 * SetMessageParameters also reports the sector's data size and flash address. FlashSectorErase
 * erases a sector and polls until it is done, and Checksum sums words. The CFI bytes are instance
 * state, so ReadCFI should run on the same object before SetMessageParameters. Subclasses such as
 * EcertMessage rely on that order for sector encryption.
 */
namespace ValtaVan.CALVERENMessage
{
    using System;
    using System.Threading;
    using CALVERENCommon.Encryption;
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.USBInterface;
    using ValtaVan.CALVERENData;

    public class SectorMessage
    {
        protected const int CFI_SIZE_U8 = 8;
        protected const int KEY_SIZE_U32 = 4;
        /// <summary>
        /// ReadCFI fills these eight bytes (CFI_SIZE_U8) and SetMessageParameters reads them.
        /// </summary>
        protected byte[] mucCFI;

        public SectorMessage()
        {
            this.mucCFI = new byte[8];
        }

        public int ReadCFI()
        {
            int num = 0;
            try
            {
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage(0, 3);
                USBInterface.SetCommandMessage(1, 7);
                USBInterface.SetCommandMessage(2, 0x198);
                num = USBInterface.SendCommand();
                if (num != 0)
                {
                    Console.WriteLine("USBInterface::SendCommand - Failed: ");
                    return -1;
                }
                // The device answers in response words 3..6, and only the low 16 bits of each are
                // kept, low byte first; for example, 0x0000ABCD gives mucCFI[0] = 0xCD and
                // mucCFI[1] = 0xAB.
                uint[] numArray = new uint[4];
                numArray[0] = USBInterface.GetResponseMessage(3);
                numArray[1] = USBInterface.GetResponseMessage(4);
                numArray[2] = USBInterface.GetResponseMessage(5);
                numArray[3] = USBInterface.GetResponseMessage(6);
                this.mucCFI[0] = (byte) (numArray[0] & 0xff);
                this.mucCFI[1] = (byte) ((numArray[0] & 0xff00) >> 8);
                this.mucCFI[2] = (byte) (numArray[1] & 0xff);
                this.mucCFI[3] = (byte) ((numArray[1] & 0xff00) >> 8);
                this.mucCFI[4] = (byte) (numArray[2] & 0xff);
                this.mucCFI[5] = (byte) ((numArray[2] & 0xff00) >> 8);
                this.mucCFI[6] = (byte) (numArray[3] & 0xff);
                this.mucCFI[7] = (byte) ((numArray[3] & 0xff00) >> 8);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("SectorMessage::ReadCFI", exception);
            }
            return num;
        }

        /// <summary>
        /// For each handled sector this picks a base constant, a byte order and key bytes from
        /// mucCFI and installs them with CEncryption.SetParameters. It returns the data size and
        /// flash address through the ref arguments.
        /// </summary>
        public int SetMessageParameters(Sector ecertBlock, ref uint u32DataSize, ref uint u32FlashAddress)
        {
            int num = 0;
            uint num2 = 0;
            uint[] u32Key = new uint[4];
            uint num3 = 0;
            switch (ecertBlock)
            {
                case Sector.FactoryConfiguration:
                    num2 = 0x379ea786;
                    u32Key[0] = 0x00;
                    u32Key[1] = 0x00;
                    u32Key[2] = 0x00;
                    u32Key[3] = 0x00;
                    // This packs four CFI bytes into one word, highest first: bytes 6, 7, 4, 5.
                    // Bytes 0x12, 0x34, 0x56, 0x78 give 0x12345678, which is then XORed into the
                    // base constant. The -16777216 mask keeps only the top byte.
                    num3 = (uint) (((this.mucCFI[6] << 0x18) & -16777216) + ((this.mucCFI[7] << 0x10) & 0xff0000));
                    num3 += (uint) ((this.mucCFI[4] << 8) & 0xff00);
                    num3 += (uint) (this.mucCFI[5] & 0xff);
                    num2 ^= num3;
                    // Each key word takes in one CFI byte, and each sector uses its own byte
                    // order.
                    u32Key[0] ^= this.mucCFI[2] & 0xffu;
                    u32Key[1] ^= this.mucCFI[3] & 0xffu;
                    u32Key[2] ^= this.mucCFI[1] & 0xffu;
                    u32Key[3] ^= this.mucCFI[0] & 0xffu;
                    // The data size 0x30 is the same for every sector; only the address and the
                    // derived parameters differ.
                    u32DataSize = 0x30;
                    u32FlashAddress = 0xe0000;
                    break;

                case Sector.Service:
                    num2 = 0x4eac2091;
                    u32Key[0] = 0x00;
                    u32Key[1] = 0x00;
                    u32Key[2] = 0x00;
                    u32Key[3] = 0x00;
                    // This uses the same packing with bytes 3, 0, 1, 2.
                    num3 = (uint) (((this.mucCFI[3] << 0x18) & -16777216) + ((this.mucCFI[0] << 0x10) & 0xff0000));
                    num3 += (uint) ((this.mucCFI[1] << 8) & 0xff00);
                    num3 += (uint) (this.mucCFI[2] & 0xff);
                    num2 ^= num3;
                    u32Key[0] ^= this.mucCFI[5] & 0xffu;
                    u32Key[1] ^= this.mucCFI[7] & 0xffu;
                    u32Key[2] ^= this.mucCFI[6] & 0xffu;
                    u32Key[3] ^= this.mucCFI[4] & 0xffu;
                    u32DataSize = 0x30;
                    u32FlashAddress = 0xe8000;
                    break;

                case Sector.Ecert:
                    num2 = 0x8745fabc;
                    u32Key[0] = 0x00;
                    u32Key[1] = 0x00;
                    u32Key[2] = 0x00;
                    u32Key[3] = 0x00;
                    // This uses the same packing with bytes 7, 0, 2, 1.
                    num3 = (uint) (((this.mucCFI[7] << 0x18) & -16777216) + ((this.mucCFI[0] << 0x10) & 0xff0000));
                    num3 += (uint) ((this.mucCFI[2] << 8) & 0xff00);
                    num3 += (uint) (this.mucCFI[1] & 0xff);
                    num2 ^= num3;
                    u32Key[0] ^= this.mucCFI[5] & 0xffu;
                    u32Key[1] ^= this.mucCFI[6] & 0xffu;
                    u32Key[2] ^= this.mucCFI[4] & 0xffu;
                    u32Key[3] ^= this.mucCFI[3] & 0xffu;
                    u32DataSize = 0x30;
                    u32FlashAddress = 0xf8000;
                    break;

                default:
                    num = 0x6f;
                    break;
            }
            // Parameters are installed only for a handled sector, so a 0x6f result leaves
            // CEncryption as it was.
            if (num == 0)
            {
                CEncryption.SetParameters(num2, u32Key);
            }
            return num;
        }

        /// <summary>
        /// This sends the erase command for the address, and when that returns 1 it resends a
        /// status query every 100 ms while the result is 0. The loop sends at most 66 times (one
        /// send plus 65 repeats), about 6.6 seconds. It returns the last status, and exceptions are
        /// logged with the status reached so far returned.
        /// </summary>
        public int FlashSectorErase(uint u32Address)
        {
            int num = 0;
            try
            {
                int num2 = 0x41;
                int millisecondsTimeout = 100;
                Console.WriteLine("SectorMessage::FlashSectorErase - u32Address: " + u32Address);
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage(0, 4);
                USBInterface.SetCommandMessage(1, 3);
                USBInterface.SetCommandMessage(2, 0x194);
                USBInterface.SetCommandMessage(3, u32Address);
                num = USBInterface.SendCommand();
                if (num == 1)
                {
                    // Only the first three command words are rewritten for the status query.
                    USBInterface.SetCommandMessage(0, 3);
                    USBInterface.SetCommandMessage(1, 3);
                    USBInterface.SetCommandMessage(2, 0x195);
                    do
                    {
                        Thread.Sleep(millisecondsTimeout);
                        num = USBInterface.SendCommand();
                    }
                    while ((num2-- != 0) && (num == 0));
                }
                Console.WriteLine("FlashSectorErase::USBInterface::SendCommand - u32Status: " + num + ", u32TimeoutCounter: " + num2);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("SectorMessage::FlashSectorErase", exception);
            }
            return num;
        }

        /// <summary>
        /// This adds u32No32BitWords words starting at u32StartIndex. The uint sum wraps on
        /// overflow in the default unchecked context, and a range past the array end throws.
        /// </summary>
        public uint Checksum(uint[] u32Data, uint u32StartIndex, uint u32No32BitWords)
        {
            uint num = 0;
            for (uint i = 0; i < u32No32BitWords; i++)
            {
                num += u32Data[u32StartIndex + i];
            }
            return num;
        }

        /// <summary>
        /// The numeric values 0..3 are sent as the sector word of read and write commands.
        /// </summary>
        public enum Sector
        {
            FactoryConfiguration,
            CurrentConfiguration,
            Service,
            Ecert
        }
    }
}
