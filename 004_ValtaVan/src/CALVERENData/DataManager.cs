using CALVERENCommon.CommonData;
using ValtaVan.CALVERENMessage;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // The devices the transfers work on: the identified unit, whose logs are
    // read and whose firmware is written
    //==============================================================================
    public class DataManager
    {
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
    }
}
