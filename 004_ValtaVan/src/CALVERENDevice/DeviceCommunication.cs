using ValtaVan.CALVERENMessage;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENDevice
{
    //==============================================================================
    // Whether data can be exchanged with the unit (it is plugged in)
    //==============================================================================
    public enum ECommsPortDataMode
    {
        NO_DATA_MODE,
        DATA_MODE
    }

    //==============================================================================
    // The link to the unit as the software page sees it: the firmware the
    // identification read from the unit (ExistingSoftware) and the one found in
    // the data folder (NewSoftware), the same objects as ProductTypeInfo's
    // Version and LatestVersion
    //==============================================================================
    public class DeviceCommunication
    {
        private static DeviceCommunication sInstance;

        private DeviceCommunication()
        {
        }

        public static DeviceCommunication Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new DeviceCommunication();
                }
                return sInstance;
            }
        }

        public ECommsPortDataMode CommsPortMode
        {
            get
            {
                return ConnectionStatusData.USBConnectionStatus == ConnectionStatus.Connected ? ECommsPortDataMode.DATA_MODE : ECommsPortDataMode.NO_DATA_MODE;
            }
        }

        public FirmwareVersion ExistingSoftware
        {
            get { return ProductTypeInfo.Instance.Version; }
        }

        public FirmwareVersion NewSoftware
        {
            get { return ProductTypeInfo.Instance.LatestVersion; }
        }
    }
}
