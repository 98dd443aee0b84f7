using CALVERENCommon.CALVERENSurveyData;
using ValtaVan.ConnectionManager;

namespace ValtaVan.CALVERENData
{
    //==============================================================================
    // The connected unit as the survey page names it: UnitID.SerialNumber is the
    // identified unit's serial number as the survey list shows it ("XX:NNNN",
    // see CALVERENSurveyData.SurveyName); empty when no unit is identified
    //==============================================================================
    public class UnitInfoData
    {
        private static UnitInfoData instance = null;
        private static readonly object padlock = new object();
        private readonly UnitIdentity mUnitID = new UnitIdentity();

        private UnitInfoData()
        {
        }

        public static UnitInfoData Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new UnitInfoData();
                    }
                    return instance;
                }
            }
        }

        public UnitIdentity UnitID
        {
            get { return mUnitID; }
        }

        public class UnitIdentity
        {
            public string SerialNumber
            {
                get { return CALVERENSurveyData.SurveyName(ProductTypeInfo.Instance.UnitHeader.SerialNumber); }
            }
        }
    }

    //==============================================================================
    // The kinds of operating system a program build runs on
    //==============================================================================
    public class EnumUtility
    {
        public enum OSType
        {
            Windows,
            Other
        }
    }

    //==============================================================================
    // The program and the connected PCM as the survey page reads them: OSType is
    // the system this build of the program is made for (the .NET Framework
    // Windows Forms build: Windows; mono runs it in Windows' place), PCMInfo the
    // connected unit (its serial number as the survey list shows it)
    //==============================================================================
    public class CProductData
    {
        private static CProductData instance = null;
        private static readonly object padlock = new object();

        public readonly EnumUtility.OSType OSType = EnumUtility.OSType.Windows;
        public readonly UnitInfoData.UnitIdentity PCMInfo = UnitInfoData.Instance.UnitID;

        private CProductData()
        {
        }

        public static CProductData Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CProductData();
                    }
                    return instance;
                }
            }
        }
    }
}
