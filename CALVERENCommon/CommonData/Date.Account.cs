namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // Date: what the message list needs of it
    //==============================================================================
    public partial class Date
    {
        // Two-digit hours, minutes and seconds in a "HH:mm:ss" text
        public const string TIME_FORMAT = "00";
    }
}
