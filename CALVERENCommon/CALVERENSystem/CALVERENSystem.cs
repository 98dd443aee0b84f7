namespace CALVERENCommon
{
    //==============================================================================
    // Keys of the web service's system records
    //==============================================================================
    public static class CALVERENSystem
    {
        // The address extended-warranty registrations are sent from
        public const string SERIAL_NUMBER_SENDER = "SerialNumberSender";
    }
}
