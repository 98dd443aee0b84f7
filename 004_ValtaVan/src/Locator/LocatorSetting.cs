using ValtaVan.CALVERENData;
using ValtaVan.ConnectionManager;

namespace ValtaVan.Classes.Hardware.Locator
{
    //==============================================================================
    // The locator settings of the connected unit: the object the identification
    // fills (ProductTypeInfo.ConfigureSettings), which the menu editor shows and
    // the settings writer writes back
    //==============================================================================
    public static class LocatorSetting
    {
        public static LocatorSettingData Instance
        {
            get { return ProductTypeInfo.Instance.ConfigureSettings; }
        }
    }
}
