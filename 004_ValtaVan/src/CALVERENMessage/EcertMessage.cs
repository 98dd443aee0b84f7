/*
 * Reads and writes a 24-word sector over the USB command interface, encrypted with parameters that
 * SetMessageParameters loads into CEncryption for the chosen sector. Writing sums words 0–22 into
 * word 23, masks each word with a random value, encrypts the masked words and sends the masks
 * alongside. Reading decrypts the words and XORs the returned masks back before checking the sum.
 * Both return 0 on success and pass on codes from parameter setup or conversion. They return -4
 * when the command fails or throws.
 */
namespace ValtaVan.CALVERENMessage
{
    using CALVERENCommon.Encryption;
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.USBInterface;
    using ValtaVan.CALVERENData;
    using System;

    public class EcertMessage : SectorMessage
    {
        public int ReadSector(SectorMessage.Sector sector, ref EcertData ecertData, ref bool bChecksumStatus)
        {
            int num = 0;
            bChecksumStatus = false;
            try
            {
                uint num4 = 0;
                uint num8 = 0;
                // This must run before the decryption below so that CEncryption holds this
                // sector's parameters; it also yields the data size and flash address for the
                // command header. Sectors it does not handle, including CurrentConfiguration,
                // return 0x6f here.
                num = base.SetMessageParameters(sector, ref num4, ref num8);
                if (num != 0)
                {
                    return num;
                }
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                USBInterface.SetCommandMessage(0, 5);
                // Word 1 is 3 plus the data size, 51 for 0x30, and word 4 carries the sector's
                // flash address.
                USBInterface.SetCommandMessage(1, (UInt32) (3 + num4));
                USBInterface.SetCommandMessage(2, 0x25d);
                USBInterface.SetCommandMessage(3, (UInt32) sector);
                USBInterface.SetCommandMessage(4, num8);
                num = USBInterface.SendCommand();
                if (num != 0)
                {
                    Console.WriteLine("EcertMessage::ReadSector - Failed: " + sector.ToString() + ", " + num);
                    return -4;
                }
                // Encrypted data sits at response words 3..26 (0x18 = 24 words); the 0x60 below is
                // the same block in bytes, 24 × 4 = 96.
                uint[] u32Block = new uint[0x18];
                num4 = 0;
                while (num4 < 0x18)
                {
                    u32Block[num4] = USBInterface.GetResponseMessage((int) (3 + num4));
                    num4 += 1;
                }
                CEncryption.DoDecryption(ref u32Block, 0x60);
                num4 = 0;
                // The masks follow at response words 27..50 (0x1b + i); XORing them after
                // decryption undoes the masking applied in WriteSector.
                while (num4 < 0x18)
                {
                    num8 = USBInterface.GetResponseMessage((int) (0x1b + num4));
                    u32Block[num4] ^= num8;
                    num4 += 1;
                }
                // Word 23 must equal the wrapping sum of words 0..22. A mismatch only leaves
                // bChecksumStatus false: the record is still converted and 0 can be returned, so
                // callers must check the flag themselves.
                if (u32Block[0x17] != Checksum(u32Block, 0, 0x17))
                {
                    bChecksumStatus = false;
                }
                else
                {
                    bChecksumStatus = true;
                }
                num = EcertData.ConvertToRecord(u32Block, ref ecertData);
                if (num != 0)
                {
                    return num;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("EcertMessage::ReadSector", exception);
                num = -4;
            }
            return num;
        }

        public int WriteSector(SectorMessage.Sector sector, EcertData ecertData)
        {
            int num = 0;
            try
            {
                uint num3 = 0;
                uint num4 = 0;
                num = base.SetMessageParameters(sector, ref num3, ref num4);
                if (num != 0)
                {
                    return num;
                }
                // This per-sector value is used only to vary the random seed below.
                int num5 = 0;
                switch (sector)
                {
                    case SectorMessage.Sector.FactoryConfiguration:
                        num5 = 5;
                        break;

                    case SectorMessage.Sector.CurrentConfiguration:
                        num5 = 0x33;
                        break;

                    case SectorMessage.Sector.Service:
                        num5 = 0x17;
                        break;

                    case SectorMessage.Sector.Ecert:
                        num5 = 0x25;
                        break;

                    default:
                        return 0x6f;
                }
                // The erase must succeed before writing, and a status of 0 from FlashSectorErase
                // counts as failure here.
                if (base.FlashSectorErase(num4) == 0)
                {
                    Console.WriteLine("SectorMessage::FlashSectorErase - Failed: " + num4);
                    return -3;
                }
                USBInterface.ResetMessageBuffers();
                USBInterface.InitCommandMessage();
                USBInterface.InitResponseMessage();
                // Word 0 is 5 plus the data size, 53 for 0x30, which matches the 48 payload words
                // sent at indices 5..52.
                USBInterface.SetCommandMessage(0, (UInt32) (5 + num3));
                USBInterface.SetCommandMessage(1, 3);
                USBInterface.SetCommandMessage(2, 0x25e);
                USBInterface.SetCommandMessage(3, (UInt32) sector);
                USBInterface.SetCommandMessage(4, 0);
                uint[] numArray = new uint[0x18];
                if (num != 0)
                {
                    return num;
                }
                num = EcertData.ConvertToArray(ecertData, ref numArray);
                if (num != 0)
                {
                    return num;
                }
                uint num6 = 0;
                ushort length = 0;
                // The checksum is stored before masking, so it covers the plain data; ReadSector
                // checks it only after unmasking.
                numArray[0x17] = base.Checksum(numArray, 0, 0x17);
                // The seed is the current second plus the sector offset; for example, second 10 on
                // the Ecert sector gives seed 47 (10 + 0x25).
                Random random = new Random(DateTime.Now.Second + num5);
                num6 = 0;
                while (num6 < 0x18)
                {
                    uint num8 = numArray[num6];
                    // Each mask combines two draws, the first shifted up 16 bits, to fill 32 bits.
                    // The masked word goes to index 5 + i and its mask to index 29 + i.
                    uint num9 = (UInt32) ((random.Next() << 0x10) + random.Next());
                    num8 ^= num9;
                    USBInterface.SetCommandMessage((int) (5 + num6), num8);
                    USBInterface.SetCommandMessage((int) ((5 + num6) + 0x18), num9);
                    num6 += 1;
                }
                // The masked words are read back so that only they, not the masks, are encrypted
                // in place before the command is sent.
                uint[] u32Block = new uint[0x18];
                num6 = 0;
                while (num6 < 0x18)
                {
                    u32Block[num6] = USBInterface.GetCommandMessage((int) (5 + num6));
                    num6 += 1;
                }
                length = 0x60;
                CEncryption.DoEncryption(ref u32Block, length);
                num6 = 0;
                while (num6 < 0x18)
                {
                    USBInterface.SetCommandMessage((int) (5 + num6), u32Block[num6]);
                    num6 += 1;
                }
                num = USBInterface.SendCommand();
                if (num != 0)
                {
                    Console.WriteLine("EcertMessage::WriteSector - Failed: " + num4 + ", " + num);
                    return -4;
                }
                Console.WriteLine(" >> ECert sector updated: " + num4);
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("EcertMessage::WriteSector", exception);
                num = -4;
            }
            return num;
        }
    }
}
