/*
 * Shared text forms of true and false; TableName.StaticTrue reuses szTrue for the web service's
 * yes/no fields.
 */
namespace CALVERENCommon.Constants
{
    //==============================================================================
    // Values the suite's programs share
    //==============================================================================
    public static partial class Constants
    {
        public const string szTrue = "True";
        public const string szFalse = "False";
    }
}
