namespace CALVERENCommon.Parameters
{
    //==============================================================================
    // The kinds of file written to the unit. A firmware's images are kept in the
    // data folder under the product they are for, <Data>700/700_PCMAPP_240.bin
    // and the rest (see FirmwareMessage.WriteFirmware), beside the version.txt
    // the identification reads their version from (product 700, the units whose
    // firmware version it reads).
    //==============================================================================
    public static class FileTypes
    {
        public const string FileTypeFirmware = "700";
    }
}
