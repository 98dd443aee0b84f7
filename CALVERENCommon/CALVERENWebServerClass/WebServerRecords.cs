namespace CALVERENCommon.CALVERENWebServerClass
{
    //==============================================================================
    // The web service's menu, marker and marker-mode records as config.xml keeps
    // them (see CALVERENConfigData.ConfigFile)
    //==============================================================================

    // A menu option (its ID is the menu-option ID the models link to): the page,
    // option and widget records it is made of
    public class MenuData
    {
        public int ID;
        public int PageID;
        public int OptionID;
        public int WidgetID;
    }

    public class MarkerData
    {
        public int ID;
        public string Marker = string.Empty;
        public int Value;
    }

    public class MarkerModeData
    {
        public int ID;
        public int ModeID;
        public int MarkerID;
        public int AdcSample;
        public int RepeatControl;
    }
}
