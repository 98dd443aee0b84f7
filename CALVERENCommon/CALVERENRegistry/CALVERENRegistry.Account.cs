namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The account page's settings: the signed-in user (read in
    // CALVERENRegistry.User.cs) and the delivery address of service requests
    //==============================================================================
    public partial class CALVERENRegistry
    {
        #region Account
        public bool SetUsername(string szValue) { return SetValue("UserName", szValue); }
        public bool SetPassword(string szValue) { return SetValue("Password", szValue); }
        public bool GetDeliveryAddress(ref string szValue) { return GetValue("DeliveryAddress", string.Empty, ref szValue); }
        public bool SetDeliveryAddress(string szValue) { return SetValue("DeliveryAddress", szValue); }
        #endregion
    }
}
