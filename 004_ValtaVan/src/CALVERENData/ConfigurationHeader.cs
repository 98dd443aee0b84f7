/*
 * Maps the 100-byte header of the factory configuration sector onto a packed sequential class.
 * ConvertToRecord turns the words read from the unit into a header by copying the bytes to
 * unmanaged memory and marshalling them back. ConvertToUnitHeader then turns the raw fields into
 * the serial text and true/false flags. ConfigurationData pairs one header with its list of modes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.Utilities;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // The header of the unit's factory configuration sector: product type,
    // serial number, the RTC and log-menu flags and the number of modes that
    // follow it (25 words)
    //==============================================================================
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ConfigurationHeader
    {
        /// <summary>
        /// Field order and sizes must match the sector byte for byte. With Pack = 1 the offsets
        /// are: productType 0, serialNumber 4 to 19, the RTC flag 20, the log-menu flag 24,
        /// numberOfModes 28, and reserved 32 to 99, which makes the 100 bytes of Length.
        /// </summary>
        private const int SerialNumberLength = 16;
        private const int ReservedWords = 17;
        /// <summary>
        /// ConvertToRecord's return codes: 0 for success, 55 when any exception was caught.
        /// </summary>
        private const int ReturnOk = 0;
        private const int ReturnUnexpectedException = 55;

        private UInt32 productType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SerialNumberLength)]
        private byte[] serialNumber;
        private UInt32 mmcsdRtcEnabled;
        private UInt32 logMenuEnabled;
        private UInt32 numberOfModes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedWords)]
        private UInt32[] reserved;

        /// <summary>
        /// Sizing both arrays here lets a header made with new go through ConvertToUnitHeader,
        /// giving an empty serial number.
        /// </summary>
        public ConfigurationHeader()
        {
            serialNumber = new byte[SerialNumberLength];
            reserved = new UInt32[ReservedWords];
        }

        public static int Length { get { return 100; } }

        public uint NumberOfModes
        {
            get { return numberOfModes; }
        }

        //===========================================================================
        // The unit's details that the program shows and checks
        //===========================================================================
        public UnitHeader ConvertToUnitHeader()
        {
            UnitHeader unitHeader = new UnitHeader();
            unitHeader.ProductType = productType;
            // Trailing NULs and spaces are removed, e.g. "AB1234" followed by ten zero bytes gives
            // "AB1234"; a NUL in the middle stays in the string.
            unitHeader.SerialNumber = Encoding.ASCII.GetString(serialNumber).TrimEnd('\0', ' ');
            // Any non-zero word counts as enabled, not only 1.
            unitHeader.MmcsdRtcEnabled = mmcsdRtcEnabled != 0;
            unitHeader.LogMenuEnabled = logMenuEnabled != 0;
            return unitHeader;
        }

        //===========================================================================
        // This converts from an array of unsigned integers to this structure
        //===========================================================================
        public static int ConvertToRecord(uint[] uintArray, ref ConfigurationHeader configurationHeader)
        {
            try
            {
                int length = ConfigurationHeader.Length;
                Byte[] bytes = Utilities.ConvertFromUintArray(uintArray);
                // The bytes are cut or zero-padded to exactly 100, so a short array yields zeros
                // in the later fields, such as numberOfModes 0, rather than an error.
                Array.Resize(ref bytes, length);
                IntPtr intPtr = Marshal.AllocHGlobal(length);
                Marshal.Copy(bytes, 0, intPtr, length);
                // If an exception is thrown before this assignment, the caller's header is left as
                // it was.
                configurationHeader = (ConfigurationHeader)Marshal.PtrToStructure(intPtr, typeof(ConfigurationHeader));
                Marshal.FreeHGlobal(intPtr);

                return ReturnOk;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ConfigurationHeader.ConvertToRecord(uint[] uintArray, ref ConfigurationHeader configurationHeader)", ex);
                return ReturnUnexpectedException;
            }
        }
    }

    //==============================================================================
    // The unit's factory configuration: the header and its modes
    //==============================================================================
    public class ConfigurationData
    {
        /// <summary>
        /// Starts as an all-zero header with no modes until the caller fills them.
        /// </summary>
        public ConfigurationHeader Header = new ConfigurationHeader();
        public List<ConfigurationMode> Mode = new List<ConfigurationMode>();
    }
}
