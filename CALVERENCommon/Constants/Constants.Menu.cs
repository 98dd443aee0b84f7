namespace CALVERENCommon.Constants
{
    //==============================================================================
    // The menu-option editor's mode pages: the pages of config.xml whose options
    // are the unit's mode flags (EEPROM 0x580 on), counted by
    // MenuConfiguration.Modes. They are pages the settings writer also takes as
    // mode pages (MenuEditorData.WriteLocatorSettings), so the identification
    // reads back as many flags as the writer writes.
    //==============================================================================
    public static partial class Constants
    {
        public const string MainMenuPage = "POWER";
        public const string TrackingMenuPage = "SANITARY";
        public const string OscillatorMenuPage = "WATER";
        public const string OtherMenuPage = "TELEPHONE";
    }
}
