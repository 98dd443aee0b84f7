namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // How currents are shown: in milliamps, or in decibels of the milliamps
    // (20 log10 mA); the registry keeps the choice as "mA" or "dB"
    //==============================================================================
    public enum CurrentFormat
    {
        Milliamps,
        Decibel
    }

    public static class Current
    {
        public const string Milliamps = "mA";
        public const string Decibel = "dB";

        //===========================================================================
        // The format the registry text names; milliamps for any other text
        //===========================================================================
        public static CurrentFormat GetFormat(string szFormat)
        {
            return string.Compare(szFormat, Decibel, true) == 0 ? CurrentFormat.Decibel : CurrentFormat.Milliamps;
        }
    }
}
