/*
 * Holds one device configuration record as a fixed binary layout and converts it to and from the
 * word array that carries it. The sequential, one-byte-packed field order is the wire format:
 * ConvertToRecord copies the words into unmanaged memory and lets the marshaller build a new
 * instance, and ConvertToArray runs the same path in reverse. The constructors create the three
 * embedded arrays at their declared lengths before anything else. Clear zeroes values without
 * reallocating, so the arrays keep matching the sizes the marshaller expects. The copy constructor
 * gives the new record its own array copies, so changes to one record's arrays do not reach the
 * other.
 */
using System;
using System.Runtime.InteropServices;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.Utilities;

namespace ValtaVan.CALVERENData
{
    /// <summary>
    /// Sequential layout with Pack = 1 places each field directly after the previous one with no
    /// padding, so the declaration order below is the byte order of the record; every field is four
    /// bytes, so each starts at a multiple of four.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ConfigurationMode
    {
        /// <summary>
        /// Fixed length of the embedded antenna mode array; it sets the marshalled size as well as
        /// the allocation, so changing it shifts every later field and changes Length.
        /// </summary>
        private const int AntennaModeMaximum = 5;
        /// <summary>
        /// Fixed length of both gradient method visibility arrays, which together add 2 × 9 × 4 =
        /// 72 bytes to the record.
        /// </summary>
        private const int GradientMethodMaximum = 9;
        /// <summary>
        /// Return codes of the conversion methods: zero on success, 55 after an exception has been
        /// logged.
        /// </summary>
        private const int ReturnOk = 0;
        private const int ReturnUnexpectedException = 55;

        /// <summary>
        /// Field order is the record layout; inserting, removing or reordering fields moves every
        /// later offset and must be matched by the other side of the exchange and by Length. The
        /// first six words occupy bytes 0 to 23.
        /// </summary>
        private UInt32 dspFunction;
        private UInt32 passiveFunction;
        private UInt32 modeIcons;
        private UInt32 calibrationFrequencyIndex;
        private UInt32 signalUnits;
        private UInt32 gradientMethod;
        /// <summary>
        /// The three gradient coefficients are four-byte floats at bytes 24 to 35, copied bit for
        /// bit by the marshaller.
        /// </summary>
        private float gradientK1;
        private float gradientK2;
        private float gradientK3;
        /// <summary>
        /// Marshalled inline as five words at bytes 36 to 55, not as a pointer; the managed array
        /// should keep its five elements so it matches the declared length when converted back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = AntennaModeMaximum)]
        private UInt32[] antennaModes;
        /// <summary>
        /// Count of antenna modes kept separately from the array; nothing in this class checks it
        /// against the five slots.
        /// </summary>
        private UInt32 numberOfAntennaModes;
        private UInt32 powerSwitch;
        private UInt32 depthSwitch;
        private float frequency;
        private UInt32 frequencyEnabled;
        private UInt32 faultFindEnabled;
        private UInt32 cdEnabled;
        private float cdRatio;
        private UInt32 decimation;
        private UInt32 sincOrder;
        private UInt32 firBandwidth;
        private UInt32 compassEnabled;
        private UInt32 loTracking;
        private UInt32 compassVisibilityMask;
        private UInt32 compassDiffA;
        private UInt32 compassDiffB;
        private UInt32 compassGrid;
        private UInt32 compassUpdate;
        private UInt32 signalGraphTime;
        private UInt32 signalGraphA;
        private UInt32 signalGraphB;
        private UInt32 signalGraphC;
        /// <summary>
        /// The two nine-word visibility arrays fill bytes 144 to 215, so the record ends at 216
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GradientMethodMaximum)]
        private UInt32[] gradientMethodVisibilityMask;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GradientMethodMaximum)]
        private UInt32[] gradientMethodVisibilityMaskReset;

        /// <summary>
        /// Arrays are created before Clear runs, because Clear passes them to Array.Clear, which
        /// would throw on null.
        /// </summary>
        public ConfigurationMode()
        {
            antennaModes = new UInt32[AntennaModeMaximum];
            gradientMethodVisibilityMask = new UInt32[GradientMethodMaximum];
            gradientMethodVisibilityMaskReset = new UInt32[GradientMethodMaximum];
            Clear();
        }

        /// <summary>
        /// The three fresh arrays are replaced by clones of the source's arrays, so the copy owns
        /// separate storage; a null source throws before any field is set. Private members of the
        /// source are readable because it is the same class.
        /// </summary>
        public ConfigurationMode(ConfigurationMode mode)
        {
            antennaModes = new UInt32[AntennaModeMaximum];
            gradientMethodVisibilityMask = new UInt32[GradientMethodMaximum];
            gradientMethodVisibilityMaskReset = new UInt32[GradientMethodMaximum];

            dspFunction = mode.DspFunction;
            passiveFunction = mode.PassiveFunction;
            modeIcons = mode.ModeIcons;
            calibrationFrequencyIndex = mode.CalibrationFrequencyIndex;
            signalUnits = mode.SignalUnits;
            gradientMethod = mode.GradientMethod;
            gradientK1 = mode.K1;
            gradientK2 = mode.K2;
            gradientK3 = mode.K3;
            antennaModes = (UInt32[])mode.AntennaModes.Clone();
            numberOfAntennaModes = mode.NumberOfAntennaModes;
            powerSwitch = mode.PowerSwitch;
            depthSwitch = mode.DepthSwitch;
            frequency = mode.Frequency;
            frequencyEnabled = mode.FrequencyEnabled;
            faultFindEnabled = mode.FaultFindEnabled;
            cdEnabled = mode.CdEnabled;
            cdRatio = mode.cdRatio;
            decimation = mode.Decimation;
            sincOrder = mode.SincOrder;
            firBandwidth = mode.FirBandwidth;
            compassEnabled = mode.CompassEnabled;
            loTracking = mode.LoTracking;
            compassVisibilityMask = mode.compassVisibilityMask;
            compassDiffA = mode.CompassDiffA;
            compassDiffB = mode.CompassDiffB;
            compassGrid = mode.CompassGrid;
            compassUpdate = mode.CompassUpdate;
            signalGraphTime = mode.signalGraphTime;
            signalGraphA = mode.SignalGraphA;
            signalGraphB = mode.SignalGraphB;
            signalGraphC = mode.SignalGraphC;
            gradientMethodVisibilityMask = (UInt32[])mode.GradientMethodVisibilityMask.Clone();
            gradientMethodVisibilityMaskReset = (UInt32[])mode.GradientMethodVisibilityMaskReset.Clone();

        }

        /// <summary>
        /// Returns every value to zero while keeping the arrays and their lengths, so a cleared
        /// record still marshals to the full 216 bytes.
        /// </summary>
        public void Clear()
        {
            dspFunction = 0;
            passiveFunction = 0;
            modeIcons = 0;
            calibrationFrequencyIndex = 0;
            signalUnits = 0;
            gradientMethod = 0;
            gradientK1 = 0;
            gradientK2 = 0;
            gradientK3 = 0;
            Array.Clear(antennaModes, 0, antennaModes.Length);
            numberOfAntennaModes = 0;
            powerSwitch = 0;
            depthSwitch = 0;
            frequency = 0;
            frequencyEnabled = 0;
            faultFindEnabled = 0;
            cdEnabled = 0;
            cdRatio = 0;
            decimation = 0;
            sincOrder = 0;
            firBandwidth = 0;
            compassEnabled = 0;
            loTracking = 0;
            compassVisibilityMask = 0;
            compassDiffA = 0;
            compassDiffB = 0;
            compassGrid = 0;
            compassUpdate = 0;
            signalGraphTime = 0;
            signalGraphA = 0;
            signalGraphB = 0;
            signalGraphC = 0;
            Array.Clear(gradientMethodVisibilityMask, 0, gradientMethodVisibilityMask.Length);
            Array.Clear(gradientMethodVisibilityMaskReset, 0, gradientMethodVisibilityMaskReset.Length);
        }

    #region Properties
        // This is the operational mode - ie: MAIN, AFA, DSP, SIGNAL GRAPH, CURSORS
        // We can only be in one of these modes at once
        public UInt32 DspFunction
        {
            get { return dspFunction; }
            set { dspFunction = value; }
        }

        // This is the operational mode - ie: FAULT ADC, SIGNAL ADC, COMPASS, PULSE CAPTURE, FDTD, VSWR
        // We can be in one of MAIN, AFA, DSP, SIGNAL GRAPH, CURSORS, and in addition, FAULT ADC or SIGNAL ADC or COMPASS or PULSE CAPTURE or FDTD or VSWR
        public UInt32 PassiveFunction
        {
            get { return passiveFunction; }
            set { passiveFunction = value; }
        }

        // These are the enabled and disabled mode icons at the top of the display depending on which functional mode
        // we are currently in
        public UInt32 ModeIcons
        {
            get { return modeIcons; }
            set { modeIcons = value; }
        }

        public UInt32 CalibrationFrequencyIndex
        {
            get { return calibrationFrequencyIndex; }
            set { calibrationFrequencyIndex = value; }
        }

        public UInt32 SignalUnits
        {
            get { return signalUnits; }
            set { signalUnits = value; }
        }

        public UInt32 GradientMethod
        {
            get { return gradientMethod; }
            set { gradientMethod = value; }
        }

        public float K1
        {
            get { return gradientK1; }
            set { gradientK1 = value; }
        }

        public float K2
        {
            get { return gradientK2; }
            set { gradientK2 = value; }
        }

        public float K3
        {
            get { return gradientK3; }
            set { gradientK3 = value; }
        }

        /// <summary>
        /// The getter returns the live array, so writes through it change this record; the setter
        /// stores any array reference as given, with no length check.
        /// </summary>
        public UInt32[] AntennaModes
        {
            get { return antennaModes; }
            set { antennaModes = value; }
        }

        public UInt32 NumberOfAntennaModes
        {
            get { return numberOfAntennaModes; }
            set { numberOfAntennaModes = value; }
        }

        public UInt32 PowerSwitch
        {
            get { return powerSwitch; }
            set { powerSwitch = value; }
        }

        public UInt32 DepthSwitch
        {
            get { return depthSwitch; }
            set { depthSwitch = value; }
        }

        public float Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public UInt32 FrequencyEnabled
        {
            get { return frequencyEnabled; }
            set { frequencyEnabled = value; }
        }

        public UInt32 FaultFindEnabled
        {
            get { return faultFindEnabled; }
            set { faultFindEnabled = value; }
        }

        public UInt32 CdEnabled
        {
            get { return cdEnabled; }
            set { cdEnabled = value; }
        }

        public float CdRatio
        {
            get { return cdRatio; }
            set { cdRatio = value; }
        }

        public UInt32 Decimation
        {
            get { return decimation; }
            set { decimation = value; }
        }

        public UInt32 SincOrder
        {
            get { return sincOrder; }
            set { sincOrder = value; }
        }

        public UInt32 FirBandwidth
        {
            get { return firBandwidth; }
            set { firBandwidth = value; }
        }

        public UInt32 CompassEnabled
        {
            get { return compassEnabled; }
            set { compassEnabled = value; }
        }

        public UInt32 LoTracking
        {
            get { return loTracking; }
            set { loTracking = value; }
        }

        private UInt32 CompassVisibilityMask
        {
            get { return compassVisibilityMask; }
            set { compassVisibilityMask = value; }
        }

        private UInt32 CompassDiffA
        {
            get { return compassDiffA; }
            set { compassDiffA = value; }
        }

        private UInt32 CompassDiffB
        {
            get { return compassDiffB; }
            set { compassDiffB = value; }
        }

        private UInt32 CompassGrid
        {
            get { return compassGrid; }
            set { compassGrid = value; }
        }

        private UInt32 CompassUpdate
        {
            get { return compassUpdate; }
            set { compassUpdate = value; }
        }

        private UInt32 SignalGraphA
        {
            get { return signalGraphA; }
            set { signalGraphA = value; }
        }

        private UInt32 SignalGraphB
        {
            get { return signalGraphB; }
            set { signalGraphB = value; }
        }

        private UInt32 SignalGraphC
        {
            get { return signalGraphC; }
            set { signalGraphC = value; }
        }

        private UInt32[] GradientMethodVisibilityMask
        {
            get { return gradientMethodVisibilityMask; }
            set { gradientMethodVisibilityMask = value; }
        }

        private UInt32[] GradientMethodVisibilityMaskReset
        {
            get { return gradientMethodVisibilityMaskReset; }
            set { gradientMethodVisibilityMaskReset = value; }
        }
        #endregion

        /// <summary>
        /// Total marshalled size: 31 four-byte scalar fields plus 5 + 9 + 9 array words make 54
        /// words, and 54 × 4 = 216 bytes.
        /// </summary>
        public static int Length { get { return 216; } }

        /// <summary>
        /// This converts from an array of unsigned integers to this structure
        /// </summary>
        public static int ConvertToRecord(uint[] uintArray, ref ConfigurationMode configurationMode)
        {
            try
            {
                int length = ConfigurationMode.Length;
                // A shared helper turns the words into bytes. The resize then pads a short input
                // with zero bytes or drops bytes past 216, so the marshaller always reads exactly
                // one record.
                Byte[] bytes = Utilities.ConvertFromUintArray(uintArray);
                Array.Resize(ref bytes, length);
                IntPtr intPtr = Marshal.AllocHGlobal(length);
                Marshal.Copy(bytes, 0, intPtr, length);
                // PtrToStructure builds a new instance rather than filling the caller's, so the
                // ref argument is replaced; if an exception occurs it is left as it was.
                configurationMode = (ConfigurationMode)Marshal.PtrToStructure(intPtr, typeof(ConfigurationMode));
                Marshal.FreeHGlobal(intPtr);

                return ReturnOk;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as 55 instead of being rethrown, so callers
                // must check the return value.
                ExceptionLog.Instance.Write("ConfigurationMode.ConvertToRecord(uint[] uintArray, ref ConfigurationMode configurationMode)", ex);
                return ReturnUnexpectedException;
            }
        }

        /// <summary>
        /// This converts from this structure to an array of unsigned integers
        /// </summary>
        public static int ConvertToArray(ConfigurationMode configurationMode, ref uint[] uintArray)
        {
            try
            {
                int length = ConfigurationMode.Length;
                Byte[] bytes = new Byte[length];
                IntPtr intPtr = Marshal.AllocHGlobal(length);
                try
                {
                    // Writes the record into unmanaged memory; false means no old contents are
                    // freed first, since the block is newly allocated.
                    Marshal.StructureToPtr(configurationMode, intPtr, false);
                    Marshal.Copy(intPtr, bytes, 0, length);
                }
                finally
                {
                    // Freed in finally so the block is released even if marshalling throws.
                    Marshal.FreeHGlobal(intPtr);
                }
                // The shared helper turns the 216 bytes into the word array; the caller's array
                // reference is replaced only when every step has succeeded.
                uintArray = Utilities.ConvertFromByteArray(bytes);

                return ReturnOk;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ConfigurationMode.ConvertToArray(ConfigurationMode configurationMode, ref uint[] uintArray)", ex);
                return ReturnUnexpectedException;
            }
        }
    }
}
