namespace CALVERENCommon.CALVERENConfigData
{
    //==============================================================================
    // The records of config.xml (see ConfigFile). Each element of the file is one
    // record: its name is the record's class, its attributes the record's fields.
    //==============================================================================

    // A model the editor offers: Product is the start of the unit's serial
    // number (before '-'), RDMDisplay the name in the model list; LogMenu and
    // MMCSDHardware (1 = yes) whether the model has the log menu and the
    // memory card with its clock (the survey certificate import reads them)
    public class ConfigData
    {
        public int ID;
        public string Product = string.Empty;
        public string RDMDisplay = string.Empty;
        public int LogMenu;
        public int MMCSDHardware;
    }

    // A menu option of a model with its default value
    public class ConfigFeatureLinkData
    {
        public int ConfigID;
        public int MenuOptionID;
        public int Default;
    }

    // A marker of a model (a menu option too): enabled and available by default
    public class ConfigMarkerLinkData
    {
        public int ConfigID;
        public int MarkerID;
        public int Enabled;
        public int Available;
    }

    // A mode of a model and whether its frequency is enabled by default
    public class ConfigModeLinkData
    {
        public int ConfigID;
        public int ModeID;
        public int FrequencyEnabled;
    }

    // A mode and the menu option that shows it
    public class ConfigModeData
    {
        public int ID;
        public int MenuOptionID;
    }

    // A page of the menu: its key, heading and heading's language tag
    public class ConfigPageData
    {
        public int ID;
        public string Page = string.Empty;
        public string Name = string.Empty;
        public string LanguageTag = string.Empty;
    }

    // An option of the menu: its key, texts and their language tags; the
    // options text lists the choices separated by '|'
    public class ConfigOptionData
    {
        public int ID;
        public string Option = string.Empty;
        public string DefaultText = string.Empty;
        public string LanguageTag = string.Empty;
        public string DefaultOptionsText = string.Empty;
        public string OptionsLanguageTag = string.Empty;
        public string DefaultDisclaimerText = string.Empty;
        public string DisclaimerLanguageTag = string.Empty;
    }

    // A widget kind: Combobox, RadioButton, RadioButton3, Checkbox, Checkbox2,
    // CustomFrequencies
    public class ConfigWidgetData
    {
        public int ID;
        public string Widget = string.Empty;
    }
}
