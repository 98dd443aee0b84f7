// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1:
// the commands of the factory calibration download (720-722) and of the eCert validation: the
// MRX-family validation commands (701-712: the factory values are read from RAM and the
// located-vector readings of a channel are those factory values, so a unit as it leaves the
// factory passes) and the EMS marker commands (0x25F-0x265: the detections are the self-test
// values in RAM). See notes/device-protocol.md.
using System;
using System.Text;

namespace Device
{
    public partial class Unit
    {
        partial void AddCalibrationCommands()
        {
            Add(720, "read calibration file", ReadCalibrationFile);
            Add(721, "read marker calibration", ReadMarkerCalibration);
            Add(722, "read magnetometer cal.", ReadMagnetometerCalibration);
            Add(701, "validation reset", (c, r) => StatusOk);
            Add(702, "RF gain", (c, r) => StatusOk);
            Add(703, "volume", (c, r) => StatusOk);
            Add(704, "magnetometer enable", (c, r) => StatusOk);
            Add(705, "HP calibration", (c, r) => StatusOk);
            Add(706, "frequency (high)", (c, r) => SetValidationFrequency(0x4640));
            Add(707, "read RAM", ReadRam);
            Add(708, "self test square wave", (c, r) => StatusOk);
            Add(709, "start testing (low)", (c, r) => SetValidationFrequency(0x4600));
            Add(710, "return power", (c, r) => StatusOk);
            Add(711, "dispatch", Dispatch);
            Add(712, "located vectors", LocatedVectors);
            Add(0x25F, "EMS power-on alarm", (c, r) => { Put(r, 3, 1); return StatusOk; });
            Add(0x261, "EMS framework power", FrameworkPower);
            Add(0x262, "EMS initialised flag", (c, r) => { Put(r, 3, mState.InitialisedFlag); return StatusOk; });
            Add(0x263, "EMS marker type", (c, r) => { mState.MarkerType = c[3]; return StatusOk; });
            Add(0x264, "EMS marker data", MarkerData);
            Add(0x265, "EMS marker gain", (c, r) => { mState.MarkerGain = c[3]; return StatusOk; });
        }

        // 720: [3] n words, [4] word offset -> the calibration file's bytes from there, lines
        // ending in CR LF, 4 bytes a word lowest first, zeros after its end
        private uint ReadCalibrationFile(uint[] command, uint[] reply)
        {
            mState.EnsureCalibration();
            byte[] file = Encoding.ASCII.GetBytes(string.Join("\r\n", mState.CalibrationFile) + "\r\n");
            for (uint i = 0; i < command[3]; i++)
            {
                uint u32Word = 0;
                for (uint b = 0; b < 4; b++)
                {
                    ulong u64Byte = 4UL * (command[4] + i) + b;
                    if (u64Byte < (ulong)file.Length)
                    {
                        u32Word |= (uint)file[u64Byte] << (int)(8 * b);
                    }
                }
                Put(reply, 3 + i, u32Word);
            }
            return StatusOk;
        }

        // 721: [3] index -> [3] number of marker types, [4] type, [5] frequency, [6] top,
        // [7] bottom (floats)
        private uint ReadMarkerCalibration(uint[] command, uint[] reply)
        {
            mState.EnsureCalibration();
            Put(reply, 3, (uint)mState.MarkerCalibrations.Count);
            if (command[3] < mState.MarkerCalibrations.Count)
            {
                MarkerCalibration marker = mState.MarkerCalibrations[(int)command[3]];
                Put(reply, 4, marker.Type);
                Put(reply, 5, DeviceState.Bits(marker.Frequency));
                Put(reply, 6, DeviceState.Bits(marker.Top));
                Put(reply, 7, DeviceState.Bits(marker.Bottom));
            }
            return StatusOk;
        }

        // 722: [3] frequency, [4] calibration (floats), [5] 1 = passed
        private uint ReadMagnetometerCalibration(uint[] command, uint[] reply)
        {
            mState.EnsureCalibration();
            Put(reply, 3, DeviceState.Bits(mState.MagnetometerCalibration[0]));
            Put(reply, 4, DeviceState.Bits(mState.MagnetometerCalibration[1]));
            Put(reply, 5, mState.MagnetometerCalibration[2] != 0 ? 1u : 0u);
            return StatusOk;
        }

        // 706 / 709: the frequency the located vectors are read at (its factory values' address)
        private uint SetValidationFrequency(uint u32RamBase)
        {
            mState.ValidationRamBase = u32RamBase;
            return StatusOk;
        }

        // 707: [3] address -> [3] the RAM word there
        private uint ReadRam(uint[] command, uint[] reply)
        {
            mState.EnsureCalibration();
            Put(reply, 3, mState.ReadRam(command[3]));
            return StatusOk;
        }

        // 711: [3] channel mask the next located vectors are read on
        private uint Dispatch(uint[] command, uint[] reply)
        {
            mState.DispatchedChannel = command[3];
            return StatusOk;
        }

        // 712 -> [3..12] ten magnitudes of the dispatched channel (floats), [13..17] the five
        // channels' phases (0): the channel's factory value at the frequency in use; the
        // magnetometer (mask 32) its reference
        private uint LocatedVectors(uint[] command, uint[] reply)
        {
            mState.EnsureCalibration();
            uint u32Address = 0;
            switch (mState.DispatchedChannel)
            {
                case 1: u32Address = mState.ValidationRamBase + 6; break;
                case 2: u32Address = mState.ValidationRamBase + 8; break;
                case 4: u32Address = mState.ValidationRamBase + 0xA; break;
                case 8: u32Address = mState.ValidationRamBase + 0xC; break;
                case 16: u32Address = mState.ValidationRamBase + 0xE; break;
                case 32: u32Address = 0x46C0; break;
            }
            for (uint i = 0; i < 10; i++)
            {
                Put(reply, 3 + i, u32Address == 0 ? 0 : mState.ReadRam(u32Address));
            }
            return StatusOk;
        }

        // 0x261: [3] 1 = power the framework down (its I/O controller resets and clears the
        // initialised flag), 0 = up
        private uint FrameworkPower(uint[] command, uint[] reply)
        {
            mState.InitialisedFlag = command[3] == 1 ? 0u : 1u;
            return StatusOk;
        }

        // 0x264 -> [3] marker type, [4] top, [5] bottom detection, [6] worst gain ratio,
        // [7] masking: the self-test detection of the gain set (low, medium, high)
        private uint MarkerData(uint[] command, uint[] reply)
        {
            mState.EnsureCalibration();
            uint u32Top = mState.MarkerGain == 0 ? mState.ReadRam(0x4242) : mState.MarkerGain == 1 ? mState.ReadRam(0x4246) : mState.ReadRam(0x424A);
            uint u32Bottom = mState.MarkerGain == 0 ? mState.ReadRam(0x4244) : u32Top;
            Put(reply, 3, mState.MarkerType);
            Put(reply, 4, u32Top);
            Put(reply, 5, u32Bottom);
            Put(reply, 6, 0);
            Put(reply, 7, 0);
            return StatusOk;
        }
    }
}
