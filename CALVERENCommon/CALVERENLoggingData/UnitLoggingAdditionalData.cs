namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // The locator's settings that a log record packs into one word
    // (LocatorData.AdditionalData):
    //   bits 0-8 compass angle (degrees; 511 = no compass), bits 9-11 antenna
    //   mode, bits 12-13 left/right arrows, bits 14-16 accessory type, bit 17
    //   sonde or line, bits 18-19 battery, bits 20-21 volume, bit 22 overload,
    //   bits 24-31 protocol ID
    //==============================================================================
    public class UnitLoggingAdditionalData
    {
        public uint CompassAngle;
        public uint AntennaMode;
        public uint LeftRightArrows;
        public uint AccessoryType;
        public uint SondeLine;
        public uint Battery;
        public uint Volume;
        public uint OverloadFlag;
        public uint ProtocolId;

        //===========================================================================
        // Unpack the fields from the packed word
        //===========================================================================
        public void Convert(uint additionalData)
        {
            CompassAngle = additionalData & 0x1FF;
            AntennaMode = (additionalData >> 9) & 0x7;
            LeftRightArrows = (additionalData >> 12) & 0x3;
            AccessoryType = (additionalData >> 14) & 0x7;
            SondeLine = (additionalData >> 17) & 0x1;
            Battery = (additionalData >> 18) & 0x3;
            Volume = (additionalData >> 20) & 0x3;
            OverloadFlag = (additionalData >> 22) & 0x1;
            ProtocolId = (additionalData >> 24) & 0xFF;
        }
    }
}
