namespace CALVERENCommon
{
    //==============================================================================
    // Texts and formats the data viewer shows when it decodes the logging
    // files' records
    //==============================================================================
    public static class Globals
    {
        // the antenna mode "the arrows decide": arrows disabled, allowed, neither
        public const string GUI_FFARROW_PIPE_VERTICAL = "Pipe Vertical";
        public const string GUI_FFARROW_AUTOMATIC = "Automatic";
        public const string GUI_FFARROW_PIPE_HORIZONTAL = "Pipe Horizontal";
        // a compass angle the unit did not measure, a temperature it did not log
        public const string NO_CHANGE_VALUE = "---";
        public const string MISSING_VALUE = "N/A";
        public const string GUI_DATA_AUTOMATIC_GAIN = "Auto";
        // the warning when the viewer stops at 200,000 records
        public const string GUI_CAPTION_WARNING = "Warning";
        public const string GUI_MESSAGES_LOGMAX = "Only the first 200,000 records are shown.";
        // the please-wait text: {0} unit, {1} file of {2}, {3} record of {4}
        public const string STATUS_MRX_READ_LOG_FILE = "{0}: file {1} of {2}";
        public const string STATUS_MRX_READ_LOG_RECORDS = "{0}: file {1} of {2}, record {3} of {4}";
        // the separator of a PCM record's session description
        public const char cSEPARATOR = ':';
    }

    //==============================================================================
    // The text put between the parts of a serial number taken from a logging
    // file's name (LOG<serial number>.log): none, so the parts join back into
    // the serial number
    //==============================================================================
    public static class cCustomCharEncoding
    {
        public const string Unit = "";
    }

    //==============================================================================
    // Where the data viewer's exceptions are logged from
    //==============================================================================
    public static class cException
    {
        public const string Exception_MRXDataForm_PopulateDataGrid = "CALVERENDataForm.PopulateDataGrid";
    }

    //==============================================================================
    // The log labels the data window writes by key
    //==============================================================================
    public static class StringUtil
    {
        public enum StringKey
        {
            STRING_DATAFORM_ERROR_MESSAGE_INITIALIZECOMPONENT
        }

        public static string RetrieveString(StringKey key)
        {
            switch (key)
            {
                case StringKey.STRING_DATAFORM_ERROR_MESSAGE_INITIALIZECOMPONENT:
                    return "CALVERENDataForm.CALVERENDataForm";
                default:
                    return key.ToString();
            }
        }
    }
}
