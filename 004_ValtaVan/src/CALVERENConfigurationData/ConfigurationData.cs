namespace ValtaVan.CALVERENConfigurationData
{
    //==============================================================================
    // The roles a user of the program can have; a networks unit manager may only
    // register a replacement for the unit they are connected to
    //==============================================================================
    public static class UserLevel
    {
        public enum UserLevelEnum
        {
            Standard,
            NetworksUnitManager
        }
    }

    //==============================================================================
    // The connected replay unit
    //==============================================================================
    public class ConnectReplayEmit
    {
        public string SerialNumber = string.Empty;
    }

    //==============================================================================
    // The session's configuration as the extended-warranty registration reads it:
    // the user's role (nothing in the program makes anyone a networks unit
    // manager) and the connected replay unit
    //==============================================================================
    public class ConfigurationData
    {
        private static ConfigurationData sInstance;
        private static readonly object sPadlock = new object();
        private readonly ConnectReplayEmit mConnectReplayEmit = new ConnectReplayEmit();

        private ConfigurationData()
        {
        }

        public static ConfigurationData Instance
        {
            get
            {
                lock (sPadlock)
                {
                    if (sInstance == null)
                    {
                        sInstance = new ConfigurationData();
                    }
                    return sInstance;
                }
            }
        }

        public UserLevel.UserLevelEnum CurrentUserLevel
        {
            get { return UserLevel.UserLevelEnum.Standard; }
        }

        public ConnectReplayEmit ConnectReplayEmit
        {
            get { return mConnectReplayEmit; }
        }
    }
}
