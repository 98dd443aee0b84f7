using CALVERENCommon.CALVERENLoggingData;

namespace CALVERENCommon.CALVERENSurveyData
{
    //==============================================================================
    // The locator's settings that a survey point packs into one word
    // (LocatorData.AdditionalData), packed as a log record packs them
    // (UnitLoggingAdditionalData)
    //==============================================================================
    public class UnitSurveyAdditionalData : UnitLoggingAdditionalData
    {
        //===========================================================================
        // Unpack the fields from the packed word
        //===========================================================================
        public void ConvertToStructure(uint uAdditionalData)
        {
            Convert(uAdditionalData);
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
