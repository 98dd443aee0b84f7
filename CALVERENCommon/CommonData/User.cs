/*
 * Holds a user's account details as public string fields, each mirrored by a property that reads
 * and writes the same field. The usual order is ReadFromRegistry to load the stored name and
 * password, then GetUserRecord to fill the other fields from the web service using that pair.
 * WriteToRegistry in User.Account.cs stores the pair back. Both lookups write straight into the
 * fields by ref, so the object is changed in place rather than a new one being returned.
 */
namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A user of the suite, as the web service and the registry hold it. Each
    // property is its msz field under another name (callers use both).
    //==============================================================================
    public partial class User
    {
        /// <summary>
        /// Every field but mszEcertCount starts as an empty string rather than null.
        /// </summary>
        public string mszUserName = string.Empty;
        public string mszPassword = string.Empty;
        public string mszRealName = string.Empty;
        public string mszAccess = string.Empty;
        public string mszCompany = string.Empty;
        public string mszAddressLine1 = string.Empty;
        public string mszAddressLine2 = string.Empty;
        public string mszPostCode = string.Empty;
        public string mszCounty = string.Empty;
        public string mszCountry = string.Empty;
        public string mszTelephone = string.Empty;
        public string mszMobile = string.Empty;
        /// <summary>
        /// Starts at "0" rather than empty, so a user whose record has not been fetched reads as a
        /// count of zero. It is kept as a string even though it holds a number.
        /// </summary>
        public string mszEcertCount = "0";
        public string mszPrivilege = string.Empty;
        public string mszNotification = string.Empty;
        public string mszMarketingNotification = string.Empty;

        public User()
        {
        }

        /// <summary>
        /// These properties add no checks or conversion; setting UserName and setting mszUserName
        /// have the same effect.
        /// </summary>
        public string UserName { get { return mszUserName; } set { mszUserName = value; } }
        public string Password { get { return mszPassword; } set { mszPassword = value; } }
        public string RealName { get { return mszRealName; } set { mszRealName = value; } }
        public string Access { get { return mszAccess; } set { mszAccess = value; } }
        public string Company { get { return mszCompany; } set { mszCompany = value; } }
        public string AddressLine1 { get { return mszAddressLine1; } set { mszAddressLine1 = value; } }
        public string AddressLine2 { get { return mszAddressLine2; } set { mszAddressLine2 = value; } }
        public string PostCode { get { return mszPostCode; } set { mszPostCode = value; } }
        public string County { get { return mszCounty; } set { mszCounty = value; } }
        public string Country { get { return mszCountry; } set { mszCountry = value; } }
        public string Telephone { get { return mszTelephone; } set { mszTelephone = value; } }
        public string Mobile { get { return mszMobile; } set { mszMobile = value; } }
        public string EcertCount { get { return mszEcertCount; } set { mszEcertCount = value; } }
        public string Privilege { get { return mszPrivilege; } set { mszPrivilege = value; } }
        public string Notification { get { return mszNotification; } set { mszNotification = value; } }
        public string MarketingNotification { get { return mszMarketingNotification; } set { mszMarketingNotification = value; } }

        //===========================================================================
        // The signed-in user's name and password from the registry; false if
        // nobody has signed in here
        //===========================================================================
        public bool ReadFromRegistry()
        {
            // The result of the password read is discarded, so only the username read decides what
            // the method returns.
            CALVERENRegistry.CALVERENRegistry.Instance.GetPassword(ref mszPassword);
            return CALVERENRegistry.CALVERENRegistry.Instance.GetUsername(ref mszUserName);
        }

        //===========================================================================
        // The rest of the user's details from the web service; false if it
        // doesn't know the name and password
        //===========================================================================
        public bool GetUserRecord()
        {
            // The service reports its error text into szError, which this method drops; callers
            // learn only whether the lookup succeeded.
            string szError = string.Empty;
            // A return of -1 is the failure case, and any other value counts as success.
            // mszUserName and mszPassword must already be set, normally by ReadFromRegistry.
            return WebServiceInterface.WebServiceInterface.Instance.GetUserRecord(mszUserName, mszPassword, ref mszRealName, ref mszAccess,
                ref mszCompany, ref mszAddressLine1, ref mszAddressLine2, ref mszPostCode, ref mszCounty, ref mszCountry, ref mszTelephone,
                ref mszMobile, ref mszEcertCount, ref mszPrivilege, ref mszNotification, ref mszMarketingNotification, ref szError) != -1;
        }
    }
}
