namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The settings of the web service and of mail: where the web service (its
    // replacement, stubs/WebService) listens, the SMTP server as "host[:port]"
    // and the support address mail is sent from
    //==============================================================================
    public partial class CALVERENRegistry
    {
        #region Web service and mail
        public bool GetWebServiceURL(ref string szURL) { return GetValue("WebServiceURL", "http://127.0.0.1:8731/", ref szURL); }
        public bool GetMailServer(ref string szMailServer) { return GetValue("MailServer", "127.0.0.1:2525", ref szMailServer); }
        public bool GetSupportEmail(ref string szSupportEmail) { return GetValue("SupportEmail", "support@localhost", ref szSupportEmail); }
        #endregion
    }
}
