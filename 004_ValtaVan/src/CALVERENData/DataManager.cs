using CALVERENCommon.CommonData;
using ValtaVan.CALVERENMessage;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // The devices the transfers work on: the identified unit, whose logs are
    // read and whose firmware is written, and the firmware in the data folder
    // that is written to it (ProductTypeInfo's LatestVersion)
    //==============================================================================
    public class DataManager
    {
        public enum DeviceTypes
        {
            Unknown,
            PCM
        }

        private static DataManager instance = null;

        private DataManager()
        {
        }

        public static DataManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DataManager();
                }
                return instance;
            }
        }

        public UnitHeader LoggingDevice
        {
            get { return ProductTypeInfo.Instance.UnitHeader; }
        }

        public FirmwareVersion MRXDevice
        {
            get { return ProductTypeInfo.Instance.Version; }
        }

        public DeviceTypes DeviceType
        {
            get { return ProductTypeInfo.Instance.ProductType == ProductType.eProductType.PCM ? DeviceTypes.PCM : DeviceTypes.Unknown; }
        }

        public FirmwareVersion SoftwareFile
        {
            get { return ProductTypeInfo.Instance.LatestVersion; }
        }
    }
}
