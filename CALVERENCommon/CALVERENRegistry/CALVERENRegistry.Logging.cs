namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The data-log transfer's setting: with SessionIdentify "True" each
    // transferred record's description tells its day and how many gaps of over
    // a second came before it in that day's log
    //==============================================================================
    public partial class CALVERENRegistry
    {
        #region Data log
        public bool GetSessionIdentify(ref string szValue) { return GetValue("SessionIdentify", Constants.Constants.szFalse, ref szValue); }
        #endregion
    }
}
