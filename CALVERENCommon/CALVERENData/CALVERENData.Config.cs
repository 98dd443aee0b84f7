/*
 * Exposes the editor's configuration and saved-options files as objects created together with each
 * CALVERENData instance. Creating them reads nothing, so ReadConfigFile and ReadOptionFile must be
 * called to load them, and each returns that file's Read result.
 */
using CALVERENCommon.CALVERENConfigData;
using CALVERENCommon.CALVERENOptionData;

namespace CALVERENCommon.CALVERENData
{
    //==============================================================================
    // The agency whose rules the menu-option editor follows
    //==============================================================================
    public enum AgencyEnum
    {
        Catex
    }

    //==============================================================================
    // The menu-option editor's files: the configuration (config.xml) and the
    // saved settings (options.xml)
    //==============================================================================
    public partial class CALVERENData
    {
        public const string szConfigFileName = "config.xml";
        public const string szOptionFileName = "options.xml";

        /// <summary>
        /// A field initializer can't use instance members, so DataFile must be static here, and
        /// each path is fixed when the instance is built.
        /// </summary>
        private readonly ConfigFile mConfigData = new ConfigFile(DataFile(szConfigFileName));
        private readonly OptionFile mOptionData = new OptionFile(DataFile(szOptionFileName));

        public ConfigFile ConfigData
        {
            get { return mConfigData; }
        }

        public OptionFile OptionData
        {
            get { return mOptionData; }
        }

        public bool ReadConfigFile()
        {
            return mConfigData.Read();
        }

        public bool ReadOptionFile()
        {
            return mOptionData.Read();
        }
    }
}
