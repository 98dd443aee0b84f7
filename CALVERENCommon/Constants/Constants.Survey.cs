namespace CALVERENCommon.Constants
{
    //==============================================================================
    // What the survey page shows: the mark of a date cell that adds days to a
    // date, the separator of a survey's name ("XX:NNNN") and the GPS state of a
    // point whose position is still pending (no fix)
    //==============================================================================
    public static partial class Constants
    {
        public const string Plus = "+";
        public const string Colon = ":";
        public const string Pending = "NoFix";
    }
}
