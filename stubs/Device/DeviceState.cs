// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1:
// what the unit keeps (EEPROM, magnetometer EEPROM, flash, encrypted sectors, CFI, real-time
// clock, battery, codec and the log markers and log records of its eMMC), in one plain text state file of
// key=value lines. The file is made with a fresh unit's contents on first start and written
// back after every command that changed something; a person may edit it while the stand-in is
// stopped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CALVERENCommon.Encryption;

namespace Device
{
    //==============================================================================
    // One log marker of the eMMC: the day a log was started (8 words on the wire)
    //==============================================================================
    public class LogMarker
    {
        public const uint Magic = 0x314C4F47;

        public uint Address;
        public uint Year;
        public uint Month;
        public uint Day;
        public uint FirstSector;
        public uint Records;
        public uint Flags;

        public uint[] ToWords()
        {
            return new uint[] { Magic, Year, Month, Day, FirstSector, Records, Flags, 0 };
        }
    }

    public partial class DeviceState
    {
        #region Constants
        public const int EepromBytes = 4096;
        public const int MagnetometerEepromBytes = 256;
        public const int FlashPageWords = 256;
        public const uint FlashSectorWords = 0x8000;
        public const uint FactoryConfigurationAddress = 0xE0000;
        public const uint FirmwareMarkerAddress = 0x3000;
        public const uint EcertSector = 3;
        public const int SectorWords = 48;
        public const int PacketWords = 128;
        public const int NumberOfModes = 4;
        private const int EepromRowBytes = 64;
        #endregion

        #region Data
        public byte[] Eeprom = new byte[EepromBytes];
        public byte[] MagnetometerEeprom = new byte[MagnetometerEepromBytes];
        public byte[] CFI = new byte[8];
        public Dictionary<uint, uint[]> Sectors = new Dictionary<uint, uint[]>();
        public List<LogMarker> Markers = new List<LogMarker>();
        // the log records of the eMMC by sector, one record (128 words) a sector
        public Dictionary<uint, uint[]> LogSectors = new Dictionary<uint, uint[]>();
        // a log sector the unit sends damaged (a word changed after the block's sum is taken); 0 = none
        public uint BadLogSector = 0;
        public long RtcOffset = 0;
        public bool RtcRunning = true;
        public uint BatteryMillivolts = 4200;
        public uint Codec = 1;
        public bool mbChanged = false;

        // the flash, in pages of 256 16-bit words; a page that is not here is erased (0xFFFF)
        private Dictionary<uint, ushort[]> mFlash = new Dictionary<uint, ushort[]>();
        // the state-file text of each page, made again only after the page has changed
        private Dictionary<uint, string> mFlashText = new Dictionary<uint, string>();
        private string mszFile;
        #endregion

        public DeviceState(string szFile)
        {
            mszFile = szFile;
        }

        #region Flash
        public ushort ReadFlash(uint u32Address)
        {
            ushort[] page;
            if (mFlash.TryGetValue(u32Address / FlashPageWords, out page))
            {
                return page[u32Address % FlashPageWords];
            }
            return 0xFFFF;
        }

        public void WriteFlash(uint u32Address, ushort u16Value)
        {
            ushort[] page;
            if (!mFlash.TryGetValue(u32Address / FlashPageWords, out page))
            {
                page = new ushort[FlashPageWords];
                for (int i = 0; i < FlashPageWords; i++)
                {
                    page[i] = 0xFFFF;
                }
                mFlash[u32Address / FlashPageWords] = page;
            }
            page[u32Address % FlashPageWords] = u16Value;
            mFlashText.Remove(u32Address / FlashPageWords);
            mbChanged = true;
        }

        // each word carries two 16-bit words of flash, the lower half first
        public void WriteFlashWord(uint u32Address, uint u32Value)
        {
            WriteFlash(u32Address, (ushort)(u32Value & 0xFFFF));
            WriteFlash(u32Address + 1, (ushort)(u32Value >> 16));
        }

        public uint ReadFlashWord(uint u32Address)
        {
            return ReadFlash(u32Address) | ((uint)ReadFlash(u32Address + 1) << 16);
        }

        // erase the 0x8000-word sector that holds the address
        public void EraseFlashSector(uint u32Address)
        {
            uint u32First = (u32Address & ~(FlashSectorWords - 1)) / FlashPageWords;
            for (uint page = u32First; page < u32First + FlashSectorWords / FlashPageWords; page++)
            {
                mFlash.Remove(page);
                mFlashText.Remove(page);
            }
            mbChanged = true;
        }
        #endregion

        #region Real-time clock
        private DateTime mStoppedTime = DateTime.MinValue;

        // the unit's clock: the host's clock plus the offset; a stopped clock keeps the time it had
        // when the state was loaded
        public DateTime Clock()
        {
            if (!RtcRunning)
            {
                return mStoppedTime;
            }
            return DateTime.Now.AddSeconds(RtcOffset);
        }
        #endregion

        #region Fresh unit
        //===========================================================================
        // The contents of a unit as it leaves the factory
        //===========================================================================
        public void Seed(string szSerial, uint u32Product)
        {
            Random random = new Random();
            random.NextBytes(CFI);

            // EEPROM: erased, then global modes 0 and their sum, antennas on, every mode and the
            // 10 custom-frequency modes on with the sum of the flags, every marker off (the flags
            // and their sums zero), the packed menu/log words zero (their check bytes are then
            // zero too), no custom frequencies
            for (int i = 0; i < EepromBytes; i++)
            {
                Eeprom[i] = 0xFF;
            }
            for (int i = 0; i < MagnetometerEepromBytes; i++)
            {
                MagnetometerEeprom[i] = 0xFF;
            }
            for (int i = 0x00; i <= 0x09; i++)
            {
                Eeprom[i] = 0;
            }
            Eeprom[0x0F] = 0;
            for (int i = 0x80; i <= 0x83; i++)
            {
                Eeprom[i] = 1;
            }
            int nFlags = NumberOfModes + 10;
            for (int i = 0; i < nFlags; i++)
            {
                Eeprom[0x580 + i] = 1;
            }
            Eeprom[0x580 + nFlags] = (byte)nFlags;
            for (int i = 0x600; i <= 0x619; i++)
            {
                Eeprom[i] = 0;
            }
            for (int i = 0x810; i <= 0x81F; i++)
            {
                Eeprom[i] = 0;
            }
            for (int i = 0x900; i < 0x908; i++)
            {
                Eeprom[i] = 0;
            }

            // factory configuration: header, then the modes (frequency and enabled flag only)
            uint[] header = new uint[25];
            header[0] = u32Product;
            byte[] serial = new byte[16];
            Encoding.ASCII.GetBytes(szSerial, 0, Math.Min(szSerial.Length, 16), serial, 0);
            Buffer.BlockCopy(serial, 0, header, 4, 16);
            header[5] = 1;
            header[6] = 1;
            header[7] = NumberOfModes;
            uint u32Address = FactoryConfigurationAddress;
            foreach (uint u32Word in header)
            {
                WriteFlashWord(u32Address, u32Word);
                u32Address += 2;
            }
            float[] frequencies = { 512f, 8192f, 32768f, 65536f };
            for (int m = 0; m < NumberOfModes; m++)
            {
                uint[] mode = new uint[54];
                mode[17] = BitConverter.ToUInt32(BitConverter.GetBytes(frequencies[m]), 0);
                mode[18] = 1;
                foreach (uint u32Word in mode)
                {
                    WriteFlashWord(u32Address, u32Word);
                    u32Address += 2;
                }
            }

            // firmware marker: overall version, (version, CRC, words) of PCM app, USB1, USB2,
            // bootloader, mobile app and RD8K1, their sum, BLE version, marker CRC and words
            uint[] marker = { 200, 210, 0, 0, 105, 0, 0, 105, 0, 0, 101, 0, 0, 120, 0, 0, 130, 0, 0, 0, 11, 0, 0 };
            for (int i = 0; i < 19; i++)
            {
                marker[19] += marker[i];
            }
            for (int i = 0; i < marker.Length; i++)
            {
                WriteFlashWord(FirmwareMarkerAddress + (uint)(2 * i), marker[i]);
            }

            // the eCert sector: a calibration valid for a year from today
            uint u32Today = (uint)(DateTime.UtcNow.Date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            uint[] record = new uint[24];
            record[0] = u32Today;
            record[1] = u32Today;
            record[2] = u32Today + 365 * 86400;
            record[3] = record[2];
            record[4] = u32Today;
            record[5] = 366;
            record[6] = 366;
            record[7] = 1;
            for (int i = 0; i < 23; i++)
            {
                record[23] += record[i];
            }
            Sectors[EcertSector] = EncryptEcert(record, random);

            // two log markers on different days at 0x3A0000, none at 0x610000; the days' records
            // (3 and 4) one a sector from the marker's first sector
            DateTime first = DateTime.Now.Date.AddDays(-20);
            DateTime second = DateTime.Now.Date.AddDays(-3);
            Markers.Add(new LogMarker { Address = 0x3A0000, Year = (uint)first.Year, Month = (uint)first.Month, Day = (uint)first.Day, FirstSector = 0x700000, Records = 3 });
            Markers.Add(new LogMarker { Address = 0x3A0000, Year = (uint)second.Year, Month = (uint)second.Month, Day = (uint)second.Day, FirstSector = 0x700400, Records = 4 });
            foreach (LogMarker day in Markers)
            {
                for (uint i = 0; i < day.Records; i++)
                {
                    LogSectors[day.FirstSector + i] = LogRecord(new DateTime((int)day.Year, (int)day.Month, (int)day.Day, 9, 0, 0).AddSeconds(37 * i), (int)i);
                }
            }
            SeedSurveys();
            mbChanged = true;
        }

        //===========================================================================
        // A log record as the unit logs it (a sector of 128 words, see
        // CALVERENCommon.CALVERENLoggingData.UnitLoggingReadData): the readings of a
        // walk along a line, the n-th record of its day at the given UTC time
        //===========================================================================
        public static uint[] LogRecord(DateTime time, int n)
        {
            uint[] words = new uint[PacketWords];
            Func<float, uint> f = v => BitConverter.ToUInt32(BitConverter.GetBytes(v), 0);
            uint[] head =
            {
                2, (uint)time.Year, (uint)time.Month, (uint)time.Day, (uint)time.Hour, (uint)time.Minute, (uint)time.Second,
                n == 0 ? 1u : 0u, 0,
                // locator: mode, accessory, packed settings (compass, antenna, arrows, accessory,
                // sonde/line, battery, volume, overload, protocol), fault-find arrow, phase, signal
                1, 0, (uint)(45 * n % 360) | ((uint)n % 8 << 9) | (1u << 12) | (3u << 18) | (2u << 20) | (1u << 24), 0x01, f(12.5f), f(0.4f),
                // temperature, frequency, log ID, signal, depth, current, CD phase
                (uint)(21 + n), 33000, BitConverter.ToUInt32(Encoding.ASCII.GetBytes("LG" + n % 10 + "A"), 0), f(0.5f + 0.05f * n), f(1.2f + 0.1f * n), f(0.05f + 0.01f * n), f(10f),
                // warnings, strike alert, gain, DOP, audio, GPS mode, CD reset, keys, menu, bluetooth,
                // side-step, language, depth units, power, compass
                0, 0, n == 0 ? 255u : (uint)(40 + n), 1, 3, 1, 0, 1u << n, 0, 1, 0, 0, 0, 1, 1
            };
            head.CopyTo(words, 0);
            byte[] gps = new byte[16];
            BitConverter.GetBytes(51.5 + 0.0001 * n).CopyTo(gps, 0);
            BitConverter.GetBytes(-0.12 - 0.0001 * n).CopyTo(gps, 8);
            Buffer.BlockCopy(gps, 0, words, 37 * 4, 16);
            uint[] tail = { 1, 8, f(1.1f), f(35.2f), f(n == 0 ? -1f : 12.5f), f(0.2f), f(45f) };
            tail.CopyTo(words, 41);
            // the last two bytes: the 16-bit sum of the bytes before them
            byte[] bytes = new byte[PacketWords * 4];
            Buffer.BlockCopy(words, 0, bytes, 0, bytes.Length);
            uint u32Sum = 0;
            for (int i = 0; i < bytes.Length - 2; i++)
            {
                u32Sum += bytes[i];
            }
            words[PacketWords - 1] |= (u32Sum & 0xFFFF) << 16;
            return words;
        }

        //===========================================================================
        // A sector as EcertMessage.WriteSector sends it: Enc(record XOR rand), then rand,
        // with the seed and key SectorMessage.SetMessageParameters derives from the CFI
        //===========================================================================
        private uint[] EncryptEcert(uint[] record, Random random)
        {
            uint u32Seed = 0x8745fabc;
            uint[] u32Key = new uint[4];
            uint num3 = (uint)(((CFI[7] << 0x18) & -16777216) + ((CFI[0] << 0x10) & 0xff0000));
            num3 += (uint)((CFI[2] << 8) & 0xff00);
            num3 += (uint)(CFI[1] & 0xff);
            u32Seed ^= num3;
            u32Key[0] = CFI[5] & 0xffu;
            u32Key[1] = CFI[6] & 0xffu;
            u32Key[2] = CFI[4] & 0xffu;
            u32Key[3] = CFI[3] & 0xffu;
            CEncryption.SetParameters(u32Seed, u32Key);

            uint[] block = new uint[24];
            uint[] sector = new uint[SectorWords];
            for (int i = 0; i < 24; i++)
            {
                uint u32Rand = (uint)((random.Next() << 0x10) + random.Next());
                block[i] = record[i] ^ u32Rand;
                sector[24 + i] = u32Rand;
            }
            CEncryption.DoEncryption(ref block, 0x60);
            Array.Copy(block, sector, 24);
            return sector;
        }
        #endregion

        #region State file
        //===========================================================================
        // Read the state file
        //===========================================================================
        public void Load()
        {
            foreach (string szLine in File.ReadAllLines(mszFile))
            {
                int nEquals = szLine.IndexOf('=');
                if (szLine.StartsWith("#") || nEquals < 0)
                {
                    continue;
                }
                string szKey = szLine.Substring(0, nEquals).Trim();
                string szValue = szLine.Substring(nEquals + 1).Trim();
                string szName = szKey;
                uint u32Index = 0;
                int nDot = szKey.IndexOf('.');
                if (nDot > 0)
                {
                    szName = szKey.Substring(0, nDot);
                    u32Index = uint.Parse(szKey.Substring(nDot + 1), NumberStyles.HexNumber);
                }
                switch (szName)
                {
                    case "cfi": CFI = FromHex(szValue); break;
                    case "rtc_offset": RtcOffset = long.Parse(szValue); break;
                    case "rtc_running": RtcRunning = szValue != "0"; break;
                    case "battery_mv": BatteryMillivolts = uint.Parse(szValue); break;
                    case "codec": Codec = uint.Parse(szValue); break;
                    case "eeprom": Array.Copy(FromHex(szValue), 0, Eeprom, u32Index, szValue.Length / 2); break;
                    case "mag_eeprom": Array.Copy(FromHex(szValue), 0, MagnetometerEeprom, u32Index, szValue.Length / 2); break;
                    case "sector": Sectors[u32Index] = WordsFromHex(szValue); break;
                    case "flash":
                        byte[] bytes = FromHex(szValue);
                        ushort[] page = new ushort[FlashPageWords];
                        for (int i = 0; i < FlashPageWords; i++)
                        {
                            page[i] = (ushort)((bytes[2 * i] << 8) | bytes[2 * i + 1]);
                        }
                        mFlash[u32Index / FlashPageWords] = page;
                        break;
                    case "marker":
                        string[] fields = szValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        Markers.Add(new LogMarker { Address = u32Index, Year = uint.Parse(fields[0]), Month = uint.Parse(fields[1]), Day = uint.Parse(fields[2]),
                            FirstSector = uint.Parse(fields[3], NumberStyles.HexNumber), Records = uint.Parse(fields[4]), Flags = uint.Parse(fields[5]) });
                        break;
                    case "log": LogSectors[u32Index] = WordsFromHex(szValue); break;
                    case "bad_log_sector": BadLogSector = uint.Parse(szValue, NumberStyles.HexNumber); break;
                    case "cal_csv": case "marker_cal": case "mag_cal": case "ram": LoadCalibration(szName, u32Index, szValue); break;
                    case "survey": LoadSurvey(u32Index, szValue); break;
                }
            }
            mStoppedTime = DateTime.Now.AddSeconds(RtcOffset);
            mbChanged = false;
        }

        //===========================================================================
        // Write the state file
        //===========================================================================
        public void Save()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("# Device stand-in state (USB locator/PCM unit). Numbers after a dot are hex addresses.");
            text.AppendLine("# rtc_offset: seconds added to the host clock; rtc_running=0 stops the clock.");
            text.AppendLine("cfi=" + ToHex(CFI, 0, CFI.Length));
            text.AppendLine("rtc_offset=" + RtcOffset);
            text.AppendLine("rtc_running=" + (RtcRunning ? 1 : 0));
            text.AppendLine("battery_mv=" + BatteryMillivolts);
            text.AppendLine("codec=" + Codec);
            text.AppendLine("# EEPROM bytes, 64 a line");
            for (int i = 0; i < EepromBytes; i += EepromRowBytes)
            {
                text.AppendLine(string.Format("eeprom.{0:X4}={1}", i, ToHex(Eeprom, i, EepromRowBytes)));
            }
            for (int i = 0; i < MagnetometerEepromBytes; i += EepromRowBytes)
            {
                text.AppendLine(string.Format("mag_eeprom.{0:X2}={1}", i, ToHex(MagnetometerEeprom, i, EepromRowBytes)));
            }
            text.AppendLine("# encrypted sectors by number: the 48 words the unit was sent, 8 hex digits each");
            List<uint> keys = new List<uint>(Sectors.Keys);
            keys.Sort();
            foreach (uint u32Sector in keys)
            {
                StringBuilder words = new StringBuilder();
                foreach (uint u32Word in Sectors[u32Sector])
                {
                    words.Append(u32Word.ToString("X8"));
                }
                text.AppendLine(string.Format("sector.{0:X}={1}", u32Sector, words));
            }
            text.AppendLine("# log markers by eMMC address: year month day first-sector(hex) records flags");
            foreach (LogMarker marker in Markers)
            {
                text.AppendLine(string.Format("marker.{0:X}={1} {2} {3} {4:X} {5} {6}", marker.Address, marker.Year, marker.Month, marker.Day, marker.FirstSector, marker.Records, marker.Flags));
            }
            text.AppendLine("# log records by eMMC sector, 128 words of 8 hex digits; bad_log_sector (hex, 0 = none) is sent damaged");
            keys = new List<uint>(LogSectors.Keys);
            keys.Sort();
            foreach (uint u32Sector in keys)
            {
                StringBuilder words = new StringBuilder();
                foreach (uint u32Word in LogSectors[u32Sector])
                {
                    words.Append(u32Word.ToString("X8"));
                }
                text.AppendLine(string.Format("log.{0:X}={1}", u32Sector, words));
            }
            text.AppendLine("bad_log_sector=" + BadLogSector.ToString("X"));
            text.AppendLine("# flash pages of 256 16-bit words by word address, 4 hex digits a word; pages not listed are erased");
            keys = new List<uint>(mFlash.Keys);
            keys.Sort();
            foreach (uint u32Page in keys)
            {
                string szPage;
                if (!mFlashText.TryGetValue(u32Page, out szPage))
                {
                    StringBuilder words = new StringBuilder(FlashPageWords * 4);
                    foreach (ushort u16Word in mFlash[u32Page])
                    {
                        words.Append(u16Word.ToString("X4"));
                    }
                    szPage = string.Format("flash.{0:X6}={1}", u32Page * FlashPageWords, words);
                    mFlashText[u32Page] = szPage;
                }
                text.AppendLine(szPage);
            }
            SaveCalibration(text);
            SaveSurvey(text);
            File.WriteAllText(mszFile, text.ToString());
            mbChanged = false;
        }

        private static string ToHex(byte[] bytes, int nStart, int nCount)
        {
            return BitConverter.ToString(bytes, nStart, nCount).Replace("-", string.Empty);
        }

        private static byte[] FromHex(string szHex)
        {
            byte[] bytes = new byte[szHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(szHex.Substring(2 * i, 2), NumberStyles.HexNumber);
            }
            return bytes;
        }

        private static uint[] WordsFromHex(string szHex)
        {
            uint[] words = new uint[szHex.Length / 8];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = uint.Parse(szHex.Substring(8 * i, 8), NumberStyles.HexNumber);
            }
            return words;
        }
        #endregion
    }
}
