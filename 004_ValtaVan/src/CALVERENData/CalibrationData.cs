using CALVERENCommon.CALVERENCalibrationData;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // The result of the last factory calibration download or eCert validation,
    // which the calibration page adds to the history when its thread ends, and
    // FlashData: the connected unit's calibration certificate as the
    // identification read it
    //==============================================================================
    public class CalibrationData
    {
        private static CalibrationData sInstance;

        public bool Status;
        public UnitCalibrationData UnitCalibrationData;
        public UnitValidationData UnitValidationData;
        public readonly UnitFlashData FlashData = new UnitFlashData();

        private CalibrationData()
        {
            Clear();
        }

        public static CalibrationData Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new CalibrationData();
                }
                return sInstance;
            }
        }

        //===========================================================================
        // Start a fresh result (the unit's certificate stays as it is)
        //===========================================================================
        public void Clear()
        {
            Status = false;
            UnitCalibrationData = new UnitCalibrationData();
            UnitValidationData = new UnitValidationData();
        }

        //===========================================================================
        // The connected unit's certificate dates (ProductTypeInfo.CertData) and
        // serial number (ProductTypeInfo.UnitHeader)
        //===========================================================================
        public class UnitFlashData
        {
            public uint ExtendedCalExpiryDate
            {
                get { return ProductTypeInfo.Instance.CertData.ExtendedCalExpiryDate; }
                set { ProductTypeInfo.Instance.CertData.ExtendedCalExpiryDate = value; }
            }

            public uint EcertValidityPeriod
            {
                get { return ProductTypeInfo.Instance.CertData.EcertValidityPeriod; }
                set { ProductTypeInfo.Instance.CertData.EcertValidityPeriod = value; }
            }

            public string SerialNumber
            {
                get { return ProductTypeInfo.Instance.UnitHeader.SerialNumber; }
            }
        }
    }
}
