// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1:
// the commands. A command is w[0] = N, then N more words (w[N] is a checksum the unit does not
// check); w[1] is the length R of the reply, w[2] the command. A reply is R+1 words: R, status,
// command, payload from w[3] (zero-padded), and the sum of w[0..R-1]. Streaming commands send raw
// bytes instead. Each command is one entry of the table built in the constructor; later ones are
// added there.
using System;
using System.Collections.Generic;
using System.IO;

namespace Device
{
    public partial class Unit
    {
        #region Constants
        public const uint StatusOk = 0;
        public const uint StatusDone = 1;
        public const uint StatusUnknownCommand = 0x6f;
        public const uint Acknowledge = 5;
        public const int PacketBytes = 512;
        #endregion

        // a command that answers with a reply frame: fills reply[3..] and returns the status
        private delegate uint ReplyHandler(uint[] command, uint[] reply);
        // a command that answers with raw bytes; returns what to show for it
        private delegate string StreamHandler(uint[] command, Stream stream);

        private class Command
        {
            public string Name;
            public ReplyHandler Reply;
            public StreamHandler Stream;
        }

        private Dictionary<uint, Command> mCommands = new Dictionary<uint, Command>();
        private DeviceState mState;

        public Unit(DeviceState state)
        {
            mState = state;
            Add(51, "cancel", Cancel);
            Add(201, "read RTC", ReadRTC);
            Add(202, "battery", Battery);
            Add(301, "eMMC initialise", (c, r) => StatusOk);
            Add(304, "read eMMC", ReadEmmc);
            Add(305, "eMMC erase", EraseEmmc);
            Add(306, "eMMC erase poll", (c, r) => StatusOk);
            Add(404, "flash erase", EraseFlash);
            Add(405, "flash erase poll", (c, r) => StatusDone);
            Add(408, "read CFI", ReadCFI);
            Add(409, "read memory", ReadMemory);
            Add(412, "write memory", WriteMemory);
            Add(413, "memory CRC", MemoryCRC);
            Add(605, "read sector", ReadSector);
            Add(606, "write sector", WriteSector);
            Add(901, "EEPROM write", WriteEeprom);
            Add(902, "EEPROM read", (c, r) => ReadEeprom(mState.Eeprom, c, r));
            Add(905, "magnetometer EEPROM read", (c, r) => ReadEeprom(mState.MagnetometerEeprom, c, r));
            Add(1001, "codec control", CodecControl);
            AddLogCommands();
            AddCalibrationCommands();
            AddSurveyCommands();
        }

        // Each kind of transfer adds its commands in a file of its own (Unit.<Kind>.cs)
        partial void AddLogCommands();
        partial void AddCalibrationCommands();
        partial void AddSurveyCommands();

        private void Add(uint u32Id, string szName, ReplyHandler handler)
        {
            mCommands[u32Id] = new Command { Name = szName, Reply = handler };
        }

        private void Add(uint u32Id, string szName, StreamHandler handler)
        {
            mCommands[u32Id] = new Command { Name = szName, Stream = handler };
        }

        #region Link
        //===========================================================================
        // Answer one client's commands until it goes
        //===========================================================================
        public void Serve(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            try
            {
                while (true)
                {
                    uint u32Length = reader.ReadUInt32();
                    uint[] command = new uint[Math.Max(u32Length + 1, 8)];
                    command[0] = u32Length;
                    for (uint i = 1; i <= u32Length; i++)
                    {
                        command[i] = reader.ReadUInt32();
                    }
                    Execute(command, stream);
                }
            }
            catch (EndOfStreamException)
            {
                // the client has gone
            }
            catch (IOException)
            {
                // the client has gone
            }
        }

        private void Execute(uint[] command, Stream stream)
        {
            uint u32Id = command[2];
            Command entry;
            string szResult;
            if (!mCommands.TryGetValue(u32Id, out entry))
            {
                entry = new Command { Name = "unknown", Reply = (c, r) => StatusUnknownCommand };
            }
            if (entry.Stream != null)
            {
                szResult = entry.Stream(command, stream);
            }
            else
            {
                uint[] reply = new uint[Math.Max(command[1], 3) + 1];
                uint u32Status = entry.Reply(command, reply);
                if (mState.mbChanged)
                {
                    mState.Save();
                }
                reply[0] = (uint)reply.Length - 1;
                reply[1] = u32Status;
                reply[2] = u32Id;
                reply[reply.Length - 1] = Sum(reply, 0, reply.Length - 1);
                Send(stream, reply);
                szResult = "status " + u32Status;
            }
            Console.WriteLine("{0:HH:mm:ss} {1,5} {2,-25} {3}", DateTime.Now, u32Id, entry.Name, szResult);
        }

        private static void Send(Stream stream, uint[] words)
        {
            byte[] bytes = new byte[words.Length * 4];
            Buffer.BlockCopy(words, 0, bytes, 0, bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static uint Sum(uint[] words, int nStart, int nCount)
        {
            uint u32Sum = 0;
            for (int i = nStart; i < nStart + nCount; i++)
            {
                u32Sum += words[i];
            }
            return u32Sum;
        }

        // put a payload word in the reply, if the reply is long enough for it
        private static void Put(uint[] reply, long nIndex, uint u32Value)
        {
            if (nIndex < reply.Length - 1)
            {
                reply[nIndex] = u32Value;
            }
        }
        #endregion

        #region Unit
        // 51, raw: stop what runs and acknowledge with one packet: 3, 5, 51, their sum
        private string Cancel(uint[] command, Stream stream)
        {
            uint[] packet = new uint[PacketBytes / 4];
            packet[0] = 3;
            packet[1] = Acknowledge;
            packet[2] = 51;
            packet[3] = Sum(packet, 0, 3);
            Send(stream, packet);
            return "acknowledged";
        }

        // 201: [3] year, [4] month, [5] day, [6] hour, [7] minute, [8] second
        private uint ReadRTC(uint[] command, uint[] reply)
        {
            DateTime clock = mState.Clock();
            Put(reply, 3, (uint)clock.Year);
            Put(reply, 4, (uint)clock.Month);
            Put(reply, 5, (uint)clock.Day);
            Put(reply, 6, (uint)clock.Hour);
            Put(reply, 7, (uint)clock.Minute);
            Put(reply, 8, (uint)clock.Second);
            return StatusOk;
        }

        // 202: [3] 1 = under load, 0 = without; the battery's millivolts in [3]
        private uint Battery(uint[] command, uint[] reply)
        {
            Put(reply, 3, mState.BatteryMillivolts);
            return StatusOk;
        }

        // 1001: [3] codec control value (0 restart, 1 application, 2 self test)
        private uint CodecControl(uint[] command, uint[] reply)
        {
            mState.Codec = command[3];
            mState.mbChanged = true;
            return StatusOk;
        }
        #endregion

        #region eMMC
        // 304, raw: [3] address (sector), [4] sectors; streams sectors-1 sectors of the eMMC, then
        // one whose first word is the sum of the words before it. At a marker address they hold
        // the markers kept there, 32 bytes each; elsewhere the log records kept by sector (zeros
        // where there is none). The state's bad log sector goes out with a word changed after
        // the sum is taken.
        private string ReadEmmc(uint[] command, Stream stream)
        {
            uint u32Address = command[3];
            uint u32Sectors = command[4];
            if (u32Sectors == 0)
            {
                return "0 bytes";
            }
            uint[] words = new uint[u32Sectors * PacketBytes / 4];
            int nMarkerWords = (int)(u32Sectors - 1) * PacketBytes / 4;
            int nIndex = 0;
            foreach (LogMarker marker in mState.Markers)
            {
                if (marker.Address == u32Address && nIndex + 8 <= nMarkerWords)
                {
                    marker.ToWords().CopyTo(words, nIndex);
                    nIndex += 8;
                }
            }
            int nRecords = 0;
            for (uint i = 0; nIndex == 0 && i + 1 < u32Sectors; i++)
            {
                uint[] record;
                if (mState.LogSectors.TryGetValue(u32Address + i, out record))
                {
                    record.CopyTo(words, i * PacketBytes / 4);
                    nRecords++;
                }
            }
            words[nMarkerWords] = Sum(words, 0, nMarkerWords);
            string szDamaged = string.Empty;
            if (mState.BadLogSector != 0 && mState.BadLogSector >= u32Address && mState.BadLogSector - u32Address + 1 < u32Sectors)
            {
                words[(mState.BadLogSector - u32Address) * PacketBytes / 4 + 15] ^= 0x10;
                szDamaged = string.Format(", sector 0x{0:X} damaged", mState.BadLogSector);
            }
            Send(stream, words);
            if (nIndex > 0)
            {
                return string.Format("{0} markers at 0x{1:X}, {2} bytes", nIndex / 8, u32Address, words.Length * 4);
            }
            return string.Format("{0} log records from 0x{1:X}, {2} bytes{3}", nRecords, u32Address, words.Length * 4, szDamaged);
        }

        // 305: [3] start sector, [4] count; erases at once (the markers and log records kept in
        // those sectors)
        private uint EraseEmmc(uint[] command, uint[] reply)
        {
            ulong u64End = (ulong)command[3] + command[4];
            if (mState.Markers.RemoveAll(m => m.Address >= command[3] && m.Address < u64End) > 0)
            {
                mState.mbChanged = true;
            }
            foreach (uint u32Sector in new List<uint>(mState.LogSectors.Keys))
            {
                if (u32Sector >= command[3] && u32Sector < u64End)
                {
                    mState.LogSectors.Remove(u32Sector);
                    mState.mbChanged = true;
                }
            }
            return StatusOk;
        }
        #endregion

        #region Flash
        // 404: [3] address; erases its 0x8000-word sector at once
        private uint EraseFlash(uint[] command, uint[] reply)
        {
            mState.EraseFlashSector(command[3]);
            return StatusDone;
        }

        // 408: the 8 CFI bytes, two in the low 16 bits of each of [3..6]
        private uint ReadCFI(uint[] command, uint[] reply)
        {
            for (int i = 0; i < 4; i++)
            {
                Put(reply, 3 + i, mState.CFI[2 * i] | ((uint)mState.CFI[2 * i + 1] << 8));
            }
            return StatusOk;
        }

        // 409: [3] n words, [4] 16-bit word address -> [3..3+n-1], two flash words in each
        private uint ReadMemory(uint[] command, uint[] reply)
        {
            for (uint i = 0; i < command[3] && 3 + i < reply.Length - 1; i++)
            {
                reply[3 + i] = mState.ReadFlashWord(command[4] + 2 * i);
            }
            return StatusOk;
        }

        // 412: [3] n words, [4] base, [5] offset in 16-bit words, [6..] data
        private uint WriteMemory(uint[] command, uint[] reply)
        {
            for (uint i = 0; i < command[3] && 6 + i < command[0]; i++)
            {
                mState.WriteFlashWord(command[4] + command[5] + 2 * i, command[6 + i]);
            }
            return StatusOk;
        }

        // 413: [3] start, [4] number of 16-bit words -> [3] their CRC, as the program computes it
        private uint MemoryCRC(uint[] command, uint[] reply)
        {
            uint u32CRC = 65535;
            for (uint i = 0; i < command[4]; i++)
            {
                u32CRC = CalculateChecksum(mState.ReadFlash(command[3] + i), u32CRC);
            }
            Put(reply, 3, u32CRC);
            return StatusOk;
        }

        // CRC-CCITT step over the low byte of a word; the sum is not masked to 16 bits
        private static uint CalculateChecksum(uint u32Data, uint u32CurrentSum)
        {
            const uint POLY = 0x1021;
            u32Data <<= 8;
            for (int j = 0; j < 8; j++)
            {
                if (((u32Data ^ u32CurrentSum) & 0x8000) != 0)
                {
                    u32CurrentSum = (u32CurrentSum << 1) ^ POLY;
                }
                else
                {
                    u32CurrentSum = u32CurrentSum << 1;
                }
                u32Data <<= 1;
            }
            return u32CurrentSum;
        }

        // 605: [3] sector, [4] address -> [3..50] the 48 words last written to that sector
        private uint ReadSector(uint[] command, uint[] reply)
        {
            uint[] sector;
            if (!mState.Sectors.TryGetValue(command[3], out sector))
            {
                sector = new uint[DeviceState.SectorWords];
                for (int i = 0; i < sector.Length; i++)
                {
                    sector[i] = 0xFFFFFFFF;
                }
            }
            for (int i = 0; i < sector.Length; i++)
            {
                Put(reply, 3 + i, sector[i]);
            }
            return StatusOk;
        }

        // 606: [3] sector, [4] 0, [5..52] 48 words, kept as they came (the unit never decrypts)
        private uint WriteSector(uint[] command, uint[] reply)
        {
            uint[] sector = new uint[DeviceState.SectorWords];
            Array.Copy(command, 5, sector, 0, Math.Min(sector.Length, command.Length - 5));
            mState.Sectors[command[3]] = sector;
            mState.mbChanged = true;
            return StatusOk;
        }
        #endregion

        #region EEPROM
        // 901: [3] = 2: one byte, [4] address, [5] byte; else [3] bytes (a multiple of 4),
        // [4] address, [5..] the bytes packed 4 a word, lowest byte first
        private uint WriteEeprom(uint[] command, uint[] reply)
        {
            uint u32Address = command[4];
            if (command[3] == 2)
            {
                PutByte(u32Address, (byte)command[5]);
            }
            else
            {
                for (uint i = 0; i < command[3] && 5 + i / 4 < command.Length; i++)
                {
                    PutByte(u32Address + i, (byte)(command[5 + i / 4] >> (int)(8 * (i % 4))));
                }
            }
            return StatusOk;
        }

        private void PutByte(uint u32Address, byte u8Value)
        {
            if (u32Address < mState.Eeprom.Length)
            {
                mState.Eeprom[u32Address] = u8Value;
                mState.mbChanged = true;
            }
        }

        // 902/905: [3] 1 = a byte, 4 = a word (little-endian), [4] address -> [5]
        private static uint ReadEeprom(byte[] eeprom, uint[] command, uint[] reply)
        {
            uint u32Value = 0;
            uint u32Bytes = command[3] == 4 ? 4u : 1u;
            for (uint i = 0; i < u32Bytes; i++)
            {
                uint u32Address = command[4] + i;
                uint u32Byte = u32Address < eeprom.Length ? eeprom[u32Address] : 0xFFu;
                u32Value |= u32Byte << (int)(8 * i);
            }
            Put(reply, 3, command[3]);
            Put(reply, 4, command[4]);
            Put(reply, 5, u32Value);
            return StatusOk;
        }
        #endregion
    }
}
