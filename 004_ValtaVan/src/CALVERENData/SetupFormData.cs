using CALVERENCommon.CALVERENData;
using CALVERENCommon.CommonData;
using ValtaVan.Classes.Hardware.Locator;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // What the menu editor's host knows: the agency, the connected unit's header
    // (its serial number) and the current locator settings, whose custom
    // frequencies the custom-frequency control shows and edits
    //==============================================================================
    public class SetupFormData
    {
        private static SetupFormData instance = null;
        private static readonly object padlock = new object();

        public AgencyEnum Agency = AgencyEnum.Catex;

        private SetupFormData()
        {
        }

        public static SetupFormData Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new SetupFormData();
                    }
                    return instance;
                }
            }
        }

        public UnitHeader mConnectionDataObj
        {
            get { return ProductTypeInfo.Instance.UnitHeader; }
        }

        public LocatorSettingData mCustomFrequenciesSection
        {
            get { return LocatorSetting.Instance; }
        }
    }
}
