/*
 * Holds what is known about the unit on the USB connection in one lazily created, lock-guarded
 * instance. The unit header and both logging-marker lists are not stored here but forwarded to
 * CALVERENData's instance. Clearing or replacing them here therefore changes the data the data-log
 * page reads from CALVERENData. InitConnectedState resets everything and marks the unit as a PCM
 * when the shared connection status says Connected. The calibration state is worked out on every
 * read from the certificate's valid-to date.
 */
using System;
using System.Collections.Generic;
using CALVERENCommon.CommonData;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.LanguageData;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;

namespace ValtaVan.ConnectionManager
{
    //==============================================================================
    // Kinds of unit the program talks to
    //==============================================================================
    public class ProductType
    {
        public enum eProductType
        {
            None,
            PCM
        }
    }

    //==============================================================================
    // The state of a unit's calibration certificate
    //==============================================================================
    public class CalibrationValidity
    {
        public enum eCalibrationValidity
        {
            None,
            Valid,
            Expired
        }
    }

    //==============================================================================
    // What the identification found out about the connected unit
    //==============================================================================
    public class ProductTypeInfo
    {
        private static ProductTypeInfo instance = null;
        private static readonly object padlock = new object();

        /// <summary>
        /// Inside this class the name ProductType means this field, which is why the enum is always
        /// reached through ConnectionManager.ProductType.
        /// </summary>
        public ProductType.eProductType ProductType;
        public TimeDate RTC;
        public EcertData CertData;
        public FirmwareVersion Version;
        public FirmwareVersion LatestVersion;
        public LocatorSettingData ConfigureSettings;

        //===========================================================================
        // The unit and its logging markers are the ones the data files work on
        //===========================================================================
        public UnitHeader UnitHeader
        {
            get { return CALVERENCommon.CALVERENData.CALVERENData.Instance.UnitData; }
            set { CALVERENCommon.CALVERENData.CALVERENData.Instance.UnitData = value; }
        }

        public List<MRXLoggingControlData> LoggingMarker
        {
            get { return CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlData; }
            set { CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlData = value; }
        }

        /// <summary>
        /// The PCM marker list; the data-log page reads it in place of LoggingMarker when its IsPcm
        /// is true.
        /// </summary>
        public List<MRXLoggingControlData> LoggingMarkerAdd
        {
            get { return CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlDataPcm; }
            set { CALVERENCommon.CALVERENData.CALVERENData.Instance.LoggingControlDataPcm = value; }
        }

        private ProductTypeInfo()
        {
            Clear();
        }

        /// <summary>
        /// The lock makes the null check and the creation one step, so two threads cannot each
        /// create an instance.
        /// </summary>
        public static ProductTypeInfo Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new ProductTypeInfo();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Replaces every member with a new empty object, including the ones forwarded to
        /// CALVERENData. References taken earlier keep the old objects.
        /// </summary>
        private void Clear()
        {
            ProductType = ConnectionManager.ProductType.eProductType.None;
            UnitHeader = new UnitHeader();
            RTC = new TimeDate();
            CertData = new EcertData();
            Version = new FirmwareVersion();
            LatestVersion = new FirmwareVersion();
            LoggingMarker = new List<MRXLoggingControlData>();
            LoggingMarkerAdd = new List<MRXLoggingControlData>();
            ConfigureSettings = new LocatorSettingData();
        }

        //===========================================================================
        // Forget the last unit and note whether one is plugged in now
        //===========================================================================
        public void InitConnectedState()
        {
            Clear();
            if (ConnectionStatusData.USBConnectionStatus == ConnectionStatus.Connected)
            {
                // Connected is the only check made, and PCM is the only type set here.
                ProductType = ConnectionManager.ProductType.eProductType.PCM;
            }
        }

        //===========================================================================
        // The calibration certificate's state, from its valid-to date
        //===========================================================================
        public CalibrationValidity.eCalibrationValidity CalibrationTypes
        {
            get
            {
                // A valid-to value of zero means the certificate has no date.
                if (CertData.CalibrationValidToDate == 0)
                {
                    return CalibrationValidity.eCalibrationValidity.None;
                }
                // The value is seconds since 1970-01-01 UTC, so 86400 gives 1970-01-02. Only the
                // day parts are compared: the certificate stays Valid through its whole last UTC
                // day and becomes Expired on the next.
                DateTime validTo = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(CertData.CalibrationValidToDate);
                return validTo.Date >= DateTime.UtcNow.Date ? CalibrationValidity.eCalibrationValidity.Valid : CalibrationValidity.eCalibrationValidity.Expired;
            }
        }

        public override string ToString()
        {
            // With no unit it returns the localized not-connected text. Otherwise it returns the
            // type name, a space and the unit's serial number.
            if (ProductType == ConnectionManager.ProductType.eProductType.None)
            {
                return LanguageData.Instance.GetTagFromName("NO_PCM_CONNECTED", "No PCM connected");
            }
            return ProductType + " " + UnitHeader.SerialNumber;
        }
    }
}
