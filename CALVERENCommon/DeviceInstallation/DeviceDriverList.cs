/*
 * Wraps the Windows setup API so callers can list the devices of a device class. The constructor
 * opens a device information set, and EnumDeviceInfo walks it member by member, yielding each
 * member's class GUID. Dispose releases the set, so enumeration is only meaningful between
 * construction and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CALVERENCommon.DeviceInstallation
{
    //==============================================================================
    // Flags of SetupDiGetClassDevs
    //==============================================================================
    [Flags]
    public enum Digcf
    {
        Default = 0x01,
        Present = 0x02,
        AllClasses = 0x04,
        Profile = 0x08,
        DeviceInterface = 0x10
    }

    //==============================================================================
    // One device of a device information set
    //==============================================================================
    public class DeviceInfoData
    {
        public Guid SetupClass;
    }

    //==============================================================================
    // The devices Windows' setup API lists for a class (Windows only)
    //==============================================================================
    public class DeviceDriverList : IDisposable
    {
        /// <summary>
        /// Mirrors the native SP_DEVINFO_DATA layout field for field, in sequence, so it can be
        /// passed by ref; the IntPtr field keeps the size right in both 32-bit and 64-bit
        /// processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public int DevInst;
            public IntPtr Reserved;
        }

        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, string enumerator, IntPtr hwndParent, int flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, int memberIndex, ref SP_DEVINFO_DATA deviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        private IntPtr mDeviceInfoSet;

        public DeviceDriverList(Guid classGuid, string szEnumerator, IntPtr hwndParent, Digcf flags)
        {
            // The handle is stored as returned. A failed call gives INVALID_HANDLE_VALUE (-1),
            // which Dispose checks for.
            mDeviceInfoSet = SetupDiGetClassDevs(ref classGuid, szEnumerator, hwndParent, (int)flags);
        }

        public IEnumerable<DeviceInfoData> EnumDeviceInfo()
        {
            SP_DEVINFO_DATA data = new SP_DEVINFO_DATA();
            // The native call rejects the structure unless cbSize holds its marshalled size, so it
            // is set once before the loop.
            data.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
            // Indices run from 0 until the call returns false, which ends the sequence after the
            // last member. The same struct is reused for every call.
            for (int i = 0; SetupDiEnumDeviceInfo(mDeviceInfoSet, i, ref data); i++)
            {
                // Only the class GUID is copied out into a new object, so later calls that
                // overwrite the struct do not change what was yielded.
                yield return new DeviceInfoData { SetupClass = data.ClassGuid };
            }
        }

        public void Dispose()
        {
            // Zero and -1 both mean no set is open, so neither is passed to the destroy call.
            if (mDeviceInfoSet != IntPtr.Zero && mDeviceInfoSet != new IntPtr(-1))
            {
                SetupDiDestroyDeviceInfoList(mDeviceInfoSet);
            }
            // Zeroing the handle makes a second Dispose do nothing.
            mDeviceInfoSet = IntPtr.Zero;
        }
    }
}
