namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The data viewer's settings: how the locate current and the PCM's 4 Hz
    // current are shown ("mA" or "dB", see CommonData.Current), and the setters
    // of the display formats its options dialog changes
    //==============================================================================
    public partial class CALVERENRegistry
    {
        #region Viewer
        public bool GetLocateCurrent(out string szValue)
        {
            szValue = string.Empty;
            return GetValue("LocateCurrent", CommonData.Current.Milliamps, ref szValue);
        }

        public bool SetLocateCurrent(string szValue) { return SetValue("LocateCurrent", szValue); }
        public bool GetPcmCurrent(ref string szValue) { return GetValue("PcmCurrent", CommonData.Current.Milliamps, ref szValue); }
        public bool SetPcmCurrent(string szValue) { return SetValue("PcmCurrent", szValue); }
        public bool SetDateFormat(string szValue) { return SetValue("DateFormat", szValue); }
        public bool SetDepthFormat(string szValue) { return SetValue("DepthFormat", szValue); }
        public bool SetTimeZone(string szValue) { return SetValue("TimeZone", szValue); }
        #endregion
    }
}
