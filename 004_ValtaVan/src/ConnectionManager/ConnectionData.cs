/*
 * Keeps one process-wide copy of the device connection state: connection type, internet and USB
 * status, firmware versions, logging control lists, locator settings, unit header, time/date and
 * Ecert data. The single instance is created lazily on the first read of Instance.
 * InternetConnectionThread reads and writes InternetConnection from its worker thread, while other
 * code shares the same object. ClearData empties the held objects in place and leaves the
 * connection type and the two statuses unchanged.
 */
using System;
using System.Collections.Generic;

using ValtaVan.CALVERENMessage;
using ValtaVan.CALVERENData;
using CALVERENCommon.CommonData;
using CALVERENCommon.CALVERENLoggingData;

namespace ValtaVan.ConnectionManager
{
    class ConnectionData
    {
        #region Private Data Members

        /// <summary>
        /// Null until Instance is first read. After that it is never replaced, so every caller
        /// shares the same object.
        /// </summary>
        private static ConnectionData _instance;

        /// <summary>
        /// The statuses are enums whose default value is 0, which means Bluetooth or Connected. The
        /// constructor therefore sets them explicitly instead of relying on field defaults.
        /// </summary>
        private ConnectionType connectionType;
        private ChangeStatus internetConnection;
        private DeviceStatus usbConnection;
        private FirmwareVersion deviceFirmwareVersion;
        private FirmwareVersion availableFirmwareVersion;
        private List<MRXLoggingControlData> loggingControlData;
        private List<MRXLoggingControlData> defaultLoggingControlData;
        private LocatorSettingData locatorSettings;
        private UnitHeader unitHeader;
        private TimeDate timeDate;
        private EcertData ecertData;
        #endregion

        #region Public Properties

        public ConnectionType CurrentConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        public ChangeStatus InternetConnection
        {
            get { return internetConnection; }
            set { internetConnection = value; }
        }

        public DeviceStatus USBConnection
        {
            get { return usbConnection; }
            set { usbConnection = value; }
        }

        public UnitHeader UnitHeader
        {
            get { return unitHeader; }
            set { unitHeader = value; }
        }

        public TimeDate TimeDate
        {
            get { return timeDate; }
            set { timeDate = value; }
        }

        public EcertData EcertData
        {
            get { return ecertData; }
            set { ecertData = value; }
        }

        public FirmwareVersion DeviceFirmwareVersion
        {
            get { return deviceFirmwareVersion; }
            set { deviceFirmwareVersion = value; }
        }

        public FirmwareVersion AvailableFirmwareVersion
        {
            get { return availableFirmwareVersion; }
            set { availableFirmwareVersion = value; }
        }

        /// <summary>
        /// The setter can swap in a different list, so a caller may still hold the old list.
        /// ClearData clears whatever list is current.
        /// </summary>
        public List<MRXLoggingControlData> LoggingControlData
        {
            get { return loggingControlData; }
            set { loggingControlData = value; }
        }

        public List<MRXLoggingControlData> DefaultLoggingControlData
        {
            get { return defaultLoggingControlData; }
            set { defaultLoggingControlData = value; }
        }

        public LocatorSettingData LocatorSettings
        {
            get { return locatorSettings; }
            set { locatorSettings = value; }
        }

        /// <summary>
        /// The first read creates the instance through the private constructor. Every later read
        /// returns that same object.
        /// </summary>
        public static ConnectionData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConnectionData();
                }

                return _instance;
            }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Allocates every held object and list, so all properties are non-null until a setter
        /// assigns null. Starting values: USB transport, internet and USB both NotConnected.
        /// </summary>
        private ConnectionData()
        {
            unitHeader = new UnitHeader();
            timeDate = new TimeDate();
            ecertData = new EcertData();
            deviceFirmwareVersion = new FirmwareVersion();
            availableFirmwareVersion = new FirmwareVersion();
            loggingControlData = new List<MRXLoggingControlData>();
            defaultLoggingControlData = new List<MRXLoggingControlData>();
            locatorSettings = new LocatorSettingData();
            connectionType = ConnectionType.USB;
            internetConnection = ChangeStatus.NotConnected;
            usbConnection = DeviceStatus.NotConnected;
        }

        /// <summary>
        /// Clears the contents rather than assigning new objects, so references taken earlier
        /// through the properties see the emptied data. The statuses and connection type are not
        /// reset.
        /// </summary>
        public void ClearData()
        {
            try
            {
                // If a setter has stored null in any of these, the call throws. The catch then
                // logs it, and the items after that point stay uncleared.
                UnitHeader.Clear();
                timeDate.Clear();
                ecertData.Clear();
                availableFirmwareVersion.Clear();
                deviceFirmwareVersion.Clear();
                loggingControlData.Clear();
                defaultLoggingControlData.Clear();
                locatorSettings.Clear();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Clear Data: ", ex);
            }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Values are explicit, and 0 (Bluetooth) is the enum default. This is why the constructor
        /// picks USB explicitly.
        /// </summary>
        public enum ConnectionType
        {
            Bluetooth = 0,
            USB = 1,
        }

        public enum TransferDirection
        {
            Upload = 0,
            Download = 1,
        }

        /// <summary>
        /// ChangeStatus and DeviceStatus have the same values but are separate types, so one cannot
        /// be assigned to the other without a cast.
        /// </summary>
        public enum ChangeStatus
        {
            Connected = 0,
            NotConnected = 1,
        }

        public enum DeviceStatus
        {
            Connected = 0,
            NotConnected = 1,
        }

        #endregion
    }
}
