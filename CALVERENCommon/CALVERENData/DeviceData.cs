using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENData
{
    //==============================================================================
    // The unit as the certificate import sees it: whether it is plugged in
    // (ConnectionState 0) and its factory header as the identification read it
    // (HardwareData, the same object as CALVERENData.UnitData)
    //==============================================================================
    public class DeviceData
    {
        private static DeviceData instance = null;
        private static readonly object padlock = new object();

        private DeviceData()
        {
        }

        public static DeviceData Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new DeviceData();
                    }
                    return instance;
                }
            }
        }

        public int ConnectionState
        {
            get { return USBInterface.USBInterface.GetConnected() ? 0 : 1; }
        }

        public UnitHeader HardwareData
        {
            get { return CALVERENData.Instance.UnitData; }
        }
    }
}
