using CALVERENCommon.CommonData;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.CALVERENData;
using ValtaVan.ConnectionManager;

namespace ValtaVan
{
    //==============================================================================
    // How the program works: with the CALVEREN platform (the web service
    // answers) or on its own
    //==============================================================================
    public class ApplicationConfig
    {
        public enum ConfigStateEnum
        {
            CONFIG_STATE_STANDALONE,
            CONFIG_STATE_PLatform
        }
    }

    //==============================================================================
    // The main window: CommsMenu, the connection state and the connected unit
    // as the screens read them (ConnectionStatusData, ProductTypeInfo: the same
    // objects, no copies)
    //==============================================================================
    public partial class ValtaVanForm
    {
        public static readonly CommsMenuData CommsMenu = new CommsMenuData();

        public class CommsMenuData
        {
            public ConnectionStatus ConnectionStatus
            {
                get { return ConnectionStatusData.USBConnectionStatus; }
            }

            public ApplicationConfig.ConfigStateEnum ConfigState
            {
                get
                {
                    return WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.Connected ?
                        ApplicationConfig.ConfigStateEnum.CONFIG_STATE_PLatform : ApplicationConfig.ConfigStateEnum.CONFIG_STATE_STANDALONE;
                }
            }

            // the connected unit's factory header (its serial number)
            public UnitHeader CALVERENType
            {
                get { return ProductTypeInfo.Instance.UnitHeader; }
            }

            public TimeDate deviceDateTime
            {
                get { return ProductTypeInfo.Instance.RTC; }
                set { ProductTypeInfo.Instance.RTC = value; }
            }

            // the connected unit's calibration certificate
            public EcertData displayEcertData
            {
                get { return ProductTypeInfo.Instance.CertData; }
                set { ProductTypeInfo.Instance.CertData = value; }
            }
        }
    }
}
