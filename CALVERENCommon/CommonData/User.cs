namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A user of the suite, as the web service and the registry hold it
    //==============================================================================
    public class User
    {
    }
}
