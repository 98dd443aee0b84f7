using System.Runtime.InteropServices;
using System;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.Utilities;

namespace ValtaVan.CALVERENData
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]

    public class EcertData
    {
        #region Constants

        /// <summary>
        /// ECERT configuration data size in number of UINT32 values
        /// </summary>
        public const int ECERT_CFG_SIZE_U32 = 24;

        /// <summary>
        /// Dispatch date
        /// </summary>
        public const int DISPATCH_DATE = 0;

        /// <summary>
        /// Cal Safe date
        /// </summary>
        public const int CALSAFE_DATE = 1;
    
        /// <summary>
        /// Calibration Valid TO date
        /// </summary>
        public const int CALIBRATION_VALIDTO_DATE = 2;

        /// <summary>
        /// Extended Cal Expiry date
        /// </summary>
        public const int EXTENDED_CAL_EXPIRY_DATE = 3;

        /// <summary>
        /// ECert WEB Generation date
        /// </summary>
        public const int ECERT_DATE = 4;

        /// <summary>
        /// ECert validity period
        /// </summary>
        public const int ECERT_VALIDITY_PERIOD = 5;

        /// <summary>
        /// Original calibration validity period
        /// </summary>
        public const int ORIGINAL_CALIBRATION_VALIDITY_PERIOD = 6;

        /// <summary>
        /// CalSafe Enabled Flag
        /// </summary>
        public const int CAL_SAFE_ENABLED = 7;

        /// <summary>
        /// Spare1
        /// </summary>
        public const int SPARE_1_INDEX = 8;

        /// <summary>
        /// Spare2
        /// </summary>
        public const int SPARE_2_INDEX = 9;

        /// <summary>
        /// Spare3
        /// </summary>
        public const int SPARE_3_INDEX = 10;

        /// <summary>
        /// Spare4
        /// </summary>
        public const int SPARE_4_INDEX = 11;
    
        /// <summary>
        /// Spare5
        /// </summary>
        public const int SPARE_5_INDEX = 12;

        /// <summary>
        /// Spare6
        /// </summary>
        public const int SPARE_6_INDEX = 13;

        /// <summary>
        /// Spare7
        /// </summary>
        public const int SPARE_7_INDEX = 14;

        /// <summary>
        /// Spare8
        /// </summary>
        public const int SPARE_8_INDEX = 15;

        /// <summary>
        /// Spare9
        /// </summary>
        public const int SPARE_9_INDEX = 16;

        /// <summary>
        /// Spare10
        /// </summary>
        public const int SPARE_10_INDEX = 17;

        /// <summary>
        /// Spare 11
        /// </summary>
        public const int SPARE_11_INDEX = 18;

        /// <summary>
        /// Spare12
        /// </summary>
        public const int SPARE_12_INDEX = 19;

        /// <summary>
        /// Spare13
        /// </summary>
        public const int SPARE_13_INDEX = 20;

        /// <summary>
        /// Spare14
        /// </summary>
        public const int SPARE_14_INDEX = 21;

        /// <summary>
        /// Spare15
        /// </summary>
        public const int SPARE_15_INDEX = 22;

        /// <summary>
        /// ECERT configuration checksum
        /// </summary>
        public const int ECERT_CFG_CHECKSUM_INDEX = 23;

        /// <summary>
        /// Random Data
        /// </summary>
        public const int RANDOM_DATA_INDEX = 24;

        /// <summary>
        /// Size of the marshalled EcertData in bytes
        /// </summary>
        private const int SizeOfEcertData = 192;

        #endregion

        #region Constructors
        /// <summary>
        /// Instance constructor
        /// </summary>
        public EcertData()
        {
            additionalInformation = new byte[96];
            spare = new UInt32[SPARE_8_INDEX];
            Clear();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ed"></param>
        public EcertData(EcertData ed)
        {
            additionalInformation = new byte[96];
            spare = new UInt32[SPARE_8_INDEX];

            dispatchDate = ed.DispatchDate;
            calSafeDate = ed.CalSafeDate;
            calibrationValidToDate = ed.CalibrationValidToDate;
            extendedCalExpiryDate = ed.ExtendedCalExpiryDate;
            ecertDate = ed.EcertDate;
            ecertValidityPeriod = ed.EcertValidityPeriod;
            originalCalibrationValidityPeriod = ed.OriginalCalibrationValidityPeriod;
            calSafeEnabled = ed.CalSafeEnabled;
            checksum = ed.Checksum;
            additionalInformation = ed.AdditionalInformation == null ? null : (byte[])ed.AdditionalInformation.Clone();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Clear the data in the object
        /// </summary>
        public void Clear()
        {
            dispatchDate = 0;
            calSafeDate = 0;
            calibrationValidToDate = 0;
            extendedCalExpiryDate = 0;
            ecertDate = 0;
            ecertValidityPeriod = 366;
            originalCalibrationValidityPeriod = 366;
            calSafeEnabled = 0;
            checksum = 0;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Dispatch date
        /// </summary>
        public UInt32 DispatchDate
        {
            get { return dispatchDate; }
            set { dispatchDate = value; }
        }

        /// <summary>
        /// Cal Safe Date
        /// </summary>
        public UInt32 CalSafeDate
        {
            get { return calSafeDate; }
            set { calSafeDate = value; }
        }

        /// <summary>
        /// Calibration Valid To Date
        /// </summary>
        public UInt32 CalibrationValidToDate
        {
            get { return calibrationValidToDate; }
            set { calibrationValidToDate = value; }
        }

        /// <summary>
        /// Extended Cal Expiry Date
        /// </summary>
        public UInt32 ExtendedCalExpiryDate
        {
            get { return extendedCalExpiryDate; }
            set { extendedCalExpiryDate = value; }
        }

        /// <summary>
        /// ECert web generation date
        /// </summary>
        public UInt32 EcertDate
        {
            get { return ecertDate; }
            set { ecertDate = value; }
        }

        /// <summary>
        /// ECert validity period
        /// </summary>
        public UInt32 EcertValidityPeriod
        {
            get { return ecertValidityPeriod; }
            set { ecertValidityPeriod = value; }
        }
        
        /// <summary>
        /// Original Calibration Validity Period
        /// </summary>
        public UInt32 OriginalCalibrationValidityPeriod
        {
            get { return originalCalibrationValidityPeriod; }
            set { originalCalibrationValidityPeriod = value; }
        }        
        
        /// <summary>
        /// Cal Safe Enabled FLag
        /// </summary>
        public UInt32 CalSafeEnabled
        {
            get { return calSafeEnabled; }
            set { calSafeEnabled = value; }
        }

        /// <summary>
        /// ECERT Configuration Checksum
        /// </summary>
        public UInt32 Checksum
        {
            get { return checksum; }
            set { checksum = value; }
        }

        /// <summary>
        /// Additional Inforamtion (Random Data)
        /// </summary>
        public byte[] AdditionalInformation
        {
            get { return additionalInformation; }
            set { additionalInformation = value; }
        }
        
        /// <summary>
        /// Retruns the size of EcertData struct
        /// </summary>
        public static int Length
        {
            get{ return SizeOfEcertData;}
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Convert uint array to EcertData
        /// </summary>
        /// <param name="uintArray"></param>
        /// <param name="ecertData"></param>
        /// <returns></returns>
        public static int ConvertToRecord(UInt32[] uintArray, ref EcertData ecertData)
        {
            try
            {
                // Convert to byte array
                byte[] byteArray = Utilities.ConvertFromUintArray(uintArray);

                // Resize the data
                Array.Resize(ref byteArray, EcertData.SizeOfEcertData);

                // Copy the array to unmanaged memory
                int size = EcertData.SizeOfEcertData;
                IntPtr intPtr = Marshal.AllocHGlobal(size);
                Marshal.Copy(byteArray, 0, intPtr, size);

                // Convert the pointer into struct
                ecertData = (EcertData)Marshal.PtrToStructure(intPtr, typeof(EcertData));
                Marshal.FreeHGlobal(intPtr);
                return 0;
            }
            catch (Exception exc)
            {
                ExceptionLog.Instance.Write("Exception in EcertData.ConvertToRecord", exc);
                return 55;
            }
              
        }

        /// <summary>
        /// Convert from ecetData to uintarrary
        /// </summary>
        /// <param name="ecertData"></param>
        /// <param name="uintArray"></param>
        public static int ConvertToArray(EcertData ecertData, ref UInt32[] uintArray)
        {  
            try
            {
                // Init the buffer
                int rawsize = EcertData.SizeOfEcertData;
                byte[] rawarray = new byte[rawsize];

                // Get the pointer to the array
                IntPtr ptr = Marshal.AllocHGlobal(rawsize);

                // Marshal the ECERT to the buffer
                Marshal.StructureToPtr(ecertData, ptr, false);
                Marshal.Copy(ptr, rawarray, 0, rawsize); 
                Marshal.FreeHGlobal(ptr);
      
                // Convert the byte array to uint array
                uintArray = Utilities.ConvertFromByteArray(rawarray);
                return 0;
            }
            catch (Exception exc)
            {
                ExceptionLog.Instance.Write("Exception in EcertData.ConvertToArray", exc);
                return 55;
            }
            
        }
        #endregion

        #region Private Instance Data
        private UInt32 dispatchDate;            //****< Dispatch Date

        private UInt32 calSafeDate;             //****< Cal Safe Date

        private UInt32 calibrationValidToDate;  //****< Calibration Valid To Date

        private UInt32 extendedCalExpiryDate;   //****< Extended Cal Expiry Date

        private UInt32 ecertDate;               //****< ECert Web Generation Date

        private UInt32 ecertValidityPeriod;     //****< ECert Validity Period

        private UInt32 originalCalibrationValidityPeriod;   //****< Orginal Calibration Validity Period

        private UInt32 calSafeEnabled;          //_____< CalSafe enabled flag

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        UInt32[] spare; //_____< Not Used, spare 1 to 15

        UInt32 checksum;						//*Private checksum

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96)]
        byte[] additionalInformation;			//Randome Data
        #endregion

    }
}
