namespace CALVERENCommon.DatabaseInterface
{
    //==============================================================================
    // Values the web service's tables hold
    //==============================================================================
    public static class TableName
    {
        // A yes/no field that is set (as UserDetailsForm writes it)
        public const string StaticTrue = Constants.Constants.szTrue;
    }
}
