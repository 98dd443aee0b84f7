namespace CALVERENCommon.Constants
{
    //==============================================================================
    // The data viewer's fields that can't be hidden (PREFIX + the ID is the
    // field's name): the record's unit, number, layout, date, local time and
    // description (the reference), which the viewer reads to find a record in
    // its logging file again
    //==============================================================================
    public static partial class Constants
    {
        public const string PREFIX = "";
        public const string PRODUCT_ID = "SerialNumber";
        public const string MULTIPLE_SAMPLE_ID = "Sequence";
        public const string HDWARE_UTIL_ID = "LogSchema";
        public const string ANALYSIS_ID = "Date";
        public const string TIMES_AND_ID = "TimeOffset";
        public const string CHROMI_UTIL_ID = "Time";
    }
}
