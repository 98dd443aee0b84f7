namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // One record of a unit's data log
    //==============================================================================
    public class UnitLoggingData
    {
    }
}
