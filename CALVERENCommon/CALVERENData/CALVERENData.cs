namespace CALVERENCommon.CALVERENData
{
    //==============================================================================
    // Singleton over the suite's data files in the data folder: the
    // configuration, the saved settings, the calibration history, the surveys
    // and the logs. Each kind of file has its own part of this class.
    //==============================================================================
    public partial class CALVERENData
    {
        private static CALVERENData instance = null;
        private static readonly object padlock = new object();

        private CALVERENData()
        {
        }

        public static CALVERENData Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CALVERENData();
                    }
                    return instance;
                }
            }
        }

        //===========================================================================
        // The full path of a file in the data folder
        //===========================================================================
        private static string DataFile(string szFileName)
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            return szDataFolder + szFileName;
        }
    }
}
