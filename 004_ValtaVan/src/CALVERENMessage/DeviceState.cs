using ValtaVan.CALVERENData;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENMessage
{
    //==============================================================================
    // The connected unit as the identification read it (ProductTypeInfo): which
    // board it is, from the product type of its factory configuration, and its
    // calibration certificate
    //==============================================================================
    public static class DeviceState
    {
        public enum BoardStateEnum
        {
            Unknown,
            PcmBoard,
            MainUnit
        }

        // product types of the factory configuration
        public const uint ProductTypePcm = 1;
        public const uint ProductTypeMainUnit = 2;

        public static class Unit
        {
            public static BoardStateEnum BoardState
            {
                get
                {
                    switch (ProductTypeInfo.Instance.UnitHeader.ProductType)
                    {
                        case ProductTypePcm:
                            return BoardStateEnum.PcmBoard;
                        case ProductTypeMainUnit:
                            return BoardStateEnum.MainUnit;
                        default:
                            return BoardStateEnum.Unknown;
                    }
                }
            }

            public static EcertData FlashCalibrationData
            {
                get { return ProductTypeInfo.Instance.CertData; }
            }
        }
    }
}
