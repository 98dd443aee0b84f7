namespace CALVERENCommon.CALVERENOptionData
{
    //==============================================================================
    // One custom-frequency channel of a saved setting. The frequency word
    // carries the unit's flags: bits 30-31 sonde, bit 29 CD
    //==============================================================================
    public class CustomFrequency
    {
        public bool enabled;
        public bool sonde_line;
        public uint frequency;
    }
}
