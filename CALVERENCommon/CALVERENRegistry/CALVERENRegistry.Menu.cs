namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The menu-option editor's settings: whether config.xml is to be fetched from
    // the web service at the next start ("True"/"False"), and the operator
    // details the eCert disclaimer asks for
    //==============================================================================
    public partial class CALVERENRegistry
    {
        #region Menu editor
        public bool GetConfigurationUpgrade(ref string szValue) { return GetValue("ConfigurationUpgrade", Constants.Constants.szFalse, ref szValue); }
        public bool SetConfigurationUpgrade(string szValue) { return SetValue("ConfigurationUpgrade", szValue); }
        #endregion

        #region Operator
        public bool GetOperatorName(ref string szValue) { return GetValue("OperatorName", string.Empty, ref szValue); }
        public bool SetOperatorName(string szValue) { return SetValue("OperatorName", szValue); }
        public bool GetOperatorTitle(ref string szValue) { return GetValue("OperatorTitle", string.Empty, ref szValue); }
        public bool SetOperatorTitle(string szValue) { return SetValue("OperatorTitle", szValue); }
        public bool GetOperatorID(ref string szValue) { return GetValue("OperatorID", string.Empty, ref szValue); }
        public bool SetOperatorID(string szValue) { return SetValue("OperatorID", szValue); }
        #endregion
    }
}
