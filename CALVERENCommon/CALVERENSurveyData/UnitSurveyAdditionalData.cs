namespace CALVERENCommon.CALVERENSurveyData
{
    //==============================================================================
    // The locator's settings that a survey point packs into one word
    // (LocatorData.AdditionalData), as a log record does:
    //   bits 0-8 compass angle (degrees; 511 = no compass), bits 9-11 antenna
    //   mode, bits 12-13 left/right arrows, bits 14-16 accessory type, bit 17
    //   sonde or line, bits 18-19 battery, bits 20-21 volume, bit 22 overload,
    //   bits 24-31 protocol ID
    //==============================================================================
    public class UnitSurveyAdditionalData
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
        public void ConvertToStructure(uint uAdditionalData)
        {
            CompassAngle = uAdditionalData & 0x1FF;
            AntennaMode = (uAdditionalData >> 9) & 0x7;
            LeftRightArrows = (uAdditionalData >> 12) & 0x3;
            AccessoryType = (uAdditionalData >> 14) & 0x7;
            SondeLine = (uAdditionalData >> 17) & 0x1;
            Battery = (uAdditionalData >> 18) & 0x3;
            Volume = (uAdditionalData >> 20) & 0x3;
            OverloadFlag = (uAdditionalData >> 22) & 0x1;
            ProtocolId = (uAdditionalData >> 24) & 0xFF;
        }

        //===========================================================================
        // Pack the fields into one word
        //===========================================================================
        public uint ConvertFromStructure()
        {
            return (CompassAngle & 0x1FF) | ((AntennaMode & 0x7) << 9) | ((LeftRightArrows & 0x3) << 12) |
                   ((AccessoryType & 0x7) << 14) | ((SondeLine & 0x1) << 17) | ((Battery & 0x3) << 18) |
                   ((Volume & 0x3) << 20) | ((OverloadFlag & 0x1) << 22) | ((ProtocolId & 0xFF) << 24);
        }
    }
}
